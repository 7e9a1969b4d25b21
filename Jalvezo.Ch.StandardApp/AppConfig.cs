using System;
using System.Runtime.Serialization;

namespace Jalvezo.Ch.StandardApp
{
	/// <summary>
	/// Summary description for AppConfig.
	/// </summary>
	[DataContract]
	public class AppConfig : BaseObject
	{
		/// <summary>
		/// Version stays null here; the versioned subclass sets it.
		/// </summary>
		public AppConfig()
		{
		}
		//** Les propriétes **//

		[DataMember]
		public string Version { get; set; }	// Version of serialized object
	}
}
