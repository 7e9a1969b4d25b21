/*
 * Holds an instructor's identifiers, name, phone, qualification, competences and languages, and
 * converts them to and from a delimited string in a fixed order. Qualification and competences
 * share one item built and parsed by AppCompetence. Languages are packed into one item joined by
 * SEPARATOR_ARRAY.
 */
using System;
using System.Collections.Generic;

namespace Jalvezo.Ch.StandardApp
{
	/// <summary>
	/// Informations sur les instructeur de SC
	/// </summary>
	public class AppInstructor10 : AppInstructor
	{

		//--- MEMBERs ---
		public const string TrueVersion = "1.0";

		//** Les propriétes **//

		public int Id { get; set; }
		public int Flag { get; set; }
		public string Name { get; set; }
		public string Firstname { get; set; }
		public string Phone { get; set; }
        public AppCompetence Qualification { get; set; }
        public List<AppCompetence> Competences{ get; set; }
        public List<string> Languages { get; set; }

		//---- PUBLIC --------------------------------------------

        //---Constructor---
        
        public AppInstructor10()
		{
            Version = TrueVersion;
		}

        public override void PrepareForSerialization()
        {
            base.PrepareForSerialization();

            AddSerialisationItem(Id);
            AddSerialisationItem(Flag);
            AddSerialisationItem(Name);
            AddSerialisationItem(Firstname);
            AddSerialisationItem(Phone);

            // Qualification and competences go out as one item, for example I.S1P-B3R, which is
            // null when both are empty.
            AddSerialisationItem(AppCompetence.SetQualifcationAndCompetences(Qualification, Competences));

            // The languages item is written only when there is at least one language. Because it
            // is the last item, leaving it out shifts no other field. For fr and de it is fr, then
            // SEPARATOR_ARRAY, then de.
            if (Languages!=null && Languages.Count>0)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                foreach (string a in Languages) 
                {
                    if (sb.Length>0)
                        sb.Append(SEPARATOR_ARRAY);
                    sb.Append(a);
                }

                AddSerialisationItem(sb.ToString());
            }

        }

        protected override void FillFromSerialization(string svalue, int firstIndexInParts)
        {
            if (firstIndexInParts>0)
                base.FillFromSerialization(svalue, 0);

            string [] parts = svalue.Split(CONFIG_SEPARATOR);

            Id= GetItemInteger(parts, ref firstIndexInParts);
            Flag = GetItemInteger(parts, ref firstIndexInParts);
            Name = GetItemString(parts, ref firstIndexInParts);
            Firstname = GetItemString(parts, ref firstIndexInParts);
            Phone = GetItemString(parts, ref firstIndexInParts);
            string sQualifAndCompetence = GetItemString(parts, ref firstIndexInParts);
            // The same item is parsed twice, once for the qualification and once for the
            // competence list, and the second parse throws on an unknown three-character code.
            Qualification = AppCompetence.GetQualifcation(sQualifAndCompetence);
            Competences = AppCompetence.GetAllCompetences(sQualifAndCompetence);

            string sLanguages = GetItemString(parts, ref firstIndexInParts);
            // When the item is empty, Languages keeps its current value, which is null for a new
            // object; otherwise empty entries between separators are dropped.
            if (!string.IsNullOrEmpty(sLanguages)) 
            {
                Languages = new List<string>();
                string [] lang = sLanguages.Split(SEPARATOR_ARRAY);
                foreach ( string a in lang)
                { 
                    if (a!=string.Empty)
                        Languages.Add(a);
                }
            }
        }
	

	}
}
