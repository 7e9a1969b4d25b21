/*
 * Checks whether a typed code has the shape of a reprise code, and carries the serialized Version
 * member that versioned subclasses set; the check is static and needs no instance.
 */
using System;
using System.Runtime.Serialization;

namespace Jalvezo.Ch.StandardApp
{
	/// <summary>
	/// AppCodebar version 1.0
	/// </summary>
	[DataContract]
	public class AppCodebar : BaseObject
	{
		//--- MEMBER --------------------------------------------

		//** Constants **//

		public const string AUTO_RETURN = "#";
		private const int SIZE_REPRISE_CODE = 8;

		//** Les propriétes **//

		[DataMember]
		public string Version { get; set; }	// Version of serialized object

		//--- PUBLIC --------------------------------------------

		//** Constructor **//

		public AppCodebar()
		{
		}

		public static bool IsValidRepriseCode(string code, out bool withAutoReturn)
		{
			// A ten-character code with a dot at index four and AUTO_RETURN last, such as
			// 1234.5678#, passes with withAutoReturn set; code must not be null.
			if (code.Length==10 && code.IndexOf('.')==4 && code.Substring(9,1)==AUTO_RETURN)
			{
				withAutoReturn = true;
				return true;
			}
			else
			{
				// Only the first separator kind found is removed, so 1234-5678 becomes 12345678
				// and passes, while 12.34-5678 keeps its dash and has nine characters.
				string codeClean;

				// Le replace supprime aussi le caractère avec zéro occurence
				if (code.IndexOf('.')>=0)
					codeClean = code.Replace(".","");
				else
					if (code.IndexOf('-')>=0)
						codeClean = code.Replace("-","");
					else
						if (code.IndexOf(',')>=0)
							codeClean = code.Replace(",","");
						else
							if (code.IndexOf(' ')>=0)
								codeClean = code.Replace(" ","");
							else
								codeClean = code;

				withAutoReturn = false;
				return codeClean.Length==SIZE_REPRISE_CODE;
			}
		}
	}
}
