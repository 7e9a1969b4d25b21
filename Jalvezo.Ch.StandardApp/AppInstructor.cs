using System;
using System.Runtime.Serialization;

namespace Jalvezo.Ch.StandardApp
{
	/// <summary>
	/// Informations sur les instructeur de SC
	/// </summary>
	[DataContract]
	public class AppInstructor : BaseObject
	{
		/// <summary>
		/// Version stays null here; the versioned subclass sets it.
		/// </summary>
		public AppInstructor()
		{
		}
		//** Les propriétes **//

		[DataMember]
		public string Version { get; set; }	// Version of serialized object

	}
}
