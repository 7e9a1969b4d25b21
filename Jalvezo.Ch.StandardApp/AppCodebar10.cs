/*
 * Holds the version 1.0 barcode record, with demande, group and spectacle identifiers, encrypted
 * and dynamic barcode text, reprise code, date, and place, gate and hall text, and converts it to
 * and from a delimited string. PrepareForSerialization appends the base items and then each field
 * in a fixed order. FillFromSerialization splits the string on CONFIG_SEPARATOR and reads the
 * fields back in that same order through a shared ref index, so the two methods must be changed
 * together.
 */
using System;

namespace Jalvezo.Ch.StandardApp
{
	/// <summary>
	/// Objet Codebar pour l'app version 1.0
	/// </summary>
	public class AppCodebar10 : AppCodebar
	{
		//--- MEMBER --------------------------------------------

		public const string TrueVersion = "1.0";

		public int DemandeId { get; set; }
		public string CodebarCrypted { get; set; }
		public string CodebarDyna { get; set; }
		public int GrpId { get; set; }
		public string RepriseCode { get; set; }
		public int SpectacleId { get; set; }
		public string SpectacleText { get; set; }
		public DateTime DateAndTime { get; set; }
		public string Place { get; set; }
		public string Gate { get; set; }
		public string Hall { get; set; }

        //--- PUBLIC --------------------------------------------
 
		//** Constructor **//

        public AppCodebar10()
        {
            // Sets Version to TrueVersion so the serialized object names this field layout.
            Version = TrueVersion;
        }

        public override void PrepareForSerialization()
        {
            // Base items come first, so these fields follow them in the serialized string.
            base.PrepareForSerialization();

            AddSerialisationItem(DemandeId);
            AddSerialisationItem(CodebarCrypted);
            AddSerialisationItem(CodebarDyna);
            AddSerialisationItem(GrpId);
            AddSerialisationItem(RepriseCode);
            AddSerialisationItem(SpectacleId);
            AddSerialisationItem(SpectacleText);
            AddSerialisationItem(DateAndTime);
            AddSerialisationItem(Place);
            AddSerialisationItem(Gate);
            AddSerialisationItem(Hall);
        }

        protected override void FillFromSerialization(string svalue, int firstIndexInParts)
        {
   			// A positive start index means base items lead the string, so the base is filled from
   			// index 0 of the same text before this class reads from firstIndexInParts.
   			if (firstIndexInParts>0)
				base.FillFromSerialization(svalue, 0);

			string[] parts = svalue.Split(CONFIG_SEPARATOR);

			DemandeId = GetItemInteger(parts, ref firstIndexInParts);
			CodebarCrypted = GetItemString(parts, ref firstIndexInParts);
			CodebarDyna = GetItemString(parts, ref firstIndexInParts);
			GrpId = GetItemInteger(parts, ref firstIndexInParts);
			RepriseCode = GetItemString(parts, ref firstIndexInParts);
			SpectacleId = GetItemInteger(parts, ref firstIndexInParts);
			SpectacleText = GetItemString(parts, ref firstIndexInParts);
			DateAndTime = GetItemDateAndTime(parts, ref firstIndexInParts);
			Place = GetItemString(parts, ref firstIndexInParts);
			Gate = GetItemString(parts, ref firstIndexInParts);
			Hall = GetItemString(parts, ref firstIndexInParts);
			
       }

	}
}
