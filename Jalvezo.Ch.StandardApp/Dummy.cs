/*
 * A minimal DataContract type with one string and one integer member, each backed by a private
 * field, for trying out JSON serialization.
 */
using System.Runtime.Serialization;

namespace Jalvezo.Ch.StandardApp
{
	/// <summary>
	/// Petit dummy pour tester les serializations json
	/// </summary>
	[DataContract]
    public class Dummy
    {
		//----- MEMBER -----

        public const string DEF_TEXT = "Hello";
        public const int DEF_NUMBER = 89;

		private string _text;
        private int _number;

		//** Les propriétés **//

		[DataMember]
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

		[DataMember]
        public int Number
        {
            get { return _number; }
            set { _number = value; }
        }
    }
}
