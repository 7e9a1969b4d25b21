/*
 * Carries the version 1.0 app configuration: a background image and colour strings for the screen
 * and list items, plus barcode scanner switches and delays. PrepareForSerialization appends the
 * base items and then every property in declaration order. FillFromSerialization splits the text
 * on CONFIG_SEPARATOR and reads the properties back in that same order through a shared ref index.
 * Strings, booleans and integers are each read with the matching GetItem method, so a property's
 * type and position must agree on both sides.
 */
using System;
namespace Jalvezo.Ch.StandardApp
{
	/// <summary>
	/// Objet AppConfig pour Version 1.0
	/// </summary>
	public class AppConfig10 : AppConfig
	{
        // Images
        public string Background { get; set; }
        // Couleurs de fond
        public string BgColor { get; set; }
        /// <summary>
        /// Colours are kept as plain strings, and nothing here checks their format.
        /// </summary>
        public string Color { get; set; }
        public string ColorWarning { get; set; }
        public string ColorSuccess { get; set; }
        public string ColorReadOnly { get; set; }
        // Couleurs des ListItem
        public string BgColorListItem { get; set; }
        public string ColorListItem { get; set; }
        public string ColorListItem2 { get; set; }
        public string ColorListItem3 { get; set; }
        public string ColorListItem4 { get; set; }
        // Paramètres diverses
        public bool ScanUseFrontCamera { get; set; }    // Scan utilise la camera frontale
        public bool ScanAutoRotate { get; set; }        // Scan auto-rotation
        public bool ScanTryHarder { get; set; }         // Scan reste plus longtemps pour scanner l'objet
        public bool ScanTryInverted { get; set; }       // Scan essaier en inversion l'image ??
        public int ScanDelayMilliseconds { get; set; }  // Scan delai entre chaque scan
        public int ScanAutoFocusMilliseconds { get; set; }  // Scan delai entre chaque re-focus


		//--- MEMBER --------------------------------------------

		public const string TrueVersion = "1.0";


		//--- PUBLIC --------------------------------------------

		//** Constructor **//

		public AppConfig10()
		{
			// Sets Version to TrueVersion so the serialized object records this layout.
			Version = TrueVersion;
		}

		//** Prepare pour la serialization **//

		public override void PrepareForSerialization()
		{
			// Base items come before these seventeen properties in the serialized string.
			base.PrepareForSerialization();
			
			AddSerialisationItem(Background);
            AddSerialisationItem(BgColor);
            AddSerialisationItem(Color);
            AddSerialisationItem(ColorWarning);
            AddSerialisationItem(ColorSuccess);
            AddSerialisationItem(ColorReadOnly);
            AddSerialisationItem(BgColorListItem);
            AddSerialisationItem(ColorListItem);
            AddSerialisationItem(ColorListItem2);
            AddSerialisationItem(ColorListItem3);
            AddSerialisationItem(ColorListItem4);
            // The four scan flags follow the eleven strings and are read back with GetItemBoolean
            // at the same positions.
            AddSerialisationItem(ScanUseFrontCamera);
            AddSerialisationItem(ScanAutoRotate);
            AddSerialisationItem(ScanTryHarder);
            AddSerialisationItem(ScanTryInverted);
            // The two delays come last and are read with GetItemInteger; a property appended after
            // them leaves every earlier position unchanged.
            AddSerialisationItem(ScanDelayMilliseconds);
            AddSerialisationItem(ScanAutoFocusMilliseconds);
        }

		//** Initialise depuis la serialisation **//

		protected override void FillFromSerialization(string svalue, int firstIndexInParts)
		{
			// When firstIndexInParts is positive, the base first fills itself from index 0 of the
			// same text, and then the properties below are read.
			if (firstIndexInParts>0)
				base.FillFromSerialization(svalue, 0);

			// Values are split on CONFIG_SEPARATOR, so a colour or image text containing that character
			// would shift every later field.
			string [] parts = svalue.Split(CONFIG_SEPARATOR);

            Background = GetItemString(parts, ref firstIndexInParts);
            BgColor = GetItemString(parts, ref firstIndexInParts);
            Color = GetItemString(parts, ref firstIndexInParts);
            ColorWarning = GetItemString(parts, ref firstIndexInParts);
            ColorSuccess = GetItemString(parts, ref firstIndexInParts);
            ColorReadOnly = GetItemString(parts, ref firstIndexInParts);
            BgColorListItem = GetItemString(parts, ref firstIndexInParts);
            ColorListItem = GetItemString(parts, ref firstIndexInParts);
            ColorListItem2 = GetItemString(parts, ref firstIndexInParts);
            ColorListItem3 = GetItemString(parts, ref firstIndexInParts);
            ColorListItem4 = GetItemString(parts, ref firstIndexInParts);
            ScanUseFrontCamera = GetItemBoolean(parts, ref firstIndexInParts);
            ScanAutoRotate = GetItemBoolean(parts, ref firstIndexInParts);
            ScanTryHarder = GetItemBoolean(parts, ref firstIndexInParts);
            ScanTryInverted = GetItemBoolean(parts, ref firstIndexInParts);
            ScanDelayMilliseconds = GetItemInteger(parts, ref firstIndexInParts);
            ScanAutoFocusMilliseconds = GetItemInteger(parts, ref firstIndexInParts);
        }
	}
}
