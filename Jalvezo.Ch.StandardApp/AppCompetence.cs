/*
 * Encodes an instructor's qualification and competences in one string such as I.S1P-B3R, and
 * decodes it back. The part before the first dot is the qualification. The part after it holds
 * three-character competences joined by dashes, each made of an activity, a level and a field
 * code. GetQualifcation and GetAllCompetences both read the same string and
 * SetQualifcationAndCompetences writes it, so the separators and character positions must stay in
 * step across the three.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Jalvezo.Ch.StandardApp
{
    /// <summary>
    /// Informations sur les qualifications et les compétences de l'instructeur
    /// </summary>
    public class AppCompetence
    {
		//----- MEMBER -----

		public const string QUALIF_OTHER = "";
		/// <summary>
		/// The qualification is stored as read; parsing does not check it against these codes.
		/// </summary>
		public const string QUALIF_BREVET = "B";
		public const string QUALIF_INSTRUCTOR = "I";
		public const string QUALIF_ASPIRANT = "A";
		public const string QUALIF_KID_INSCTRUCTOR = "K";

		public const char ACTIVITY_SKI = 'S';
		public const char ACTIVITY_SNOWBOARD = 'B';
		public const char ACTIVITY_TELEMARK = 'T';
		public const char ACTIVITY_SKI_DE_FOND = 'F';
		public const char ACTIVITY_MOUNTAIN_GUIDE = 'G';

		public const char LEVEL_BEGINNER = '1';
		public const char LEVEL_INTERMEDIATE = '3';
		public const char LEVEL_ADVANCED = '5';

		public const char FIELD_SLOPE = 'P';
		public const char FIELD_FREERIDE = 'R';
		/// <summary>
		/// FIELD_FREESTYLE shares its character with ACTIVITY_SKI, which causes no clash because
		/// the activity is always the first character of a competence and the field the third.
		/// </summary>
		public const char FIELD_FREESTYLE = 'S';

		private const char SEPARATOR = '.';
		private const char SEPARATOR_COMPETENCE = '-';

		private string _qualification;
		private char _activity; 
		private char _level; 
		private char _field; 

		//** Les propriétés **//

		public string Qualification
		{
			get { return _qualification; }
			set { _qualification= value; }
		}
		public char Activity
		{
			get { return _activity; }
			set { _activity= value; }
		}
		public char Level
		{
			get { return _level; }
			set { _level= value; }
		}
		public char Field
		{
			get { return _field; }
			set { _field= value; }
		}

		//---- STATIC -----

		/// <summary>
		/// Renseigner les qualifications depuis le serialize
		/// </summary>
		/// <param name="serialized"></param>
		/// <returns></returns>
		public static AppCompetence GetQualifcation(string serialized)
		{
			AppCompetence compet = new AppCompetence();

			// A null or empty string yields QUALIF_OTHER rather than null, so a new object is
			// returned in every case.
			if (string.IsNullOrEmpty(serialized))
			{
				compet.Qualification = QUALIF_OTHER;
			}
			else
			{
				string [] qualifAndCompetences = serialized.Split(SEPARATOR);
				// Only the text before the first dot is kept; for I.S1P-B3R the qualification is
				// I.
				compet.Qualification = qualifAndCompetences[0];
			}

			return compet;
		}

		/// <summary>
		/// Retourner la list des competences depuis le serialAze
		/// </summary>
		/// <param name="serialized"></param>
		/// <returns></returns>
		public static List<AppCompetence> GetAllCompetences(string serialized)
		{
			List<AppCompetence> allCompetence = new List<AppCompetence>();

			if (!string.IsNullOrEmpty(serialized)) 
			{
				string [] qualifAndCompetences = serialized.Split(SEPARATOR);
				// Without a dot there are no competences, and the list comes back empty, never
				// null.
				if (qualifAndCompetences.Length>1)
				{
					// Only the second dot-separated part is read; anything after a further dot is
					// ignored.
					string [] allcomp = qualifAndCompetences[1].Split(SEPARATOR_COMPETENCE);
					foreach (string s in allcomp)
					{
						// Entries that are not exactly three characters are skipped silently,
						// while a three-character entry with an unknown code throws; for S1P the
						// activity is S, the level 1 and the field P.
						if (s.Length==3)
						{
							AppCompetence compet = new AppCompetence();
							char [] comp = s.ToCharArray();
							switch(comp[0]) 
							{
								case ACTIVITY_SKI:
								case ACTIVITY_SNOWBOARD:
								case ACTIVITY_TELEMARK:
								case ACTIVITY_SKI_DE_FOND:
								case ACTIVITY_MOUNTAIN_GUIDE:
									compet.Activity = comp[0];
									break;
								default:
									throw new Exception(string.Format("Bad Sc activity: '{0}'", comp[0]));
							}
							switch(comp[1]) 
							{
								case LEVEL_BEGINNER:
								case LEVEL_INTERMEDIATE:
								case LEVEL_ADVANCED:
									compet.Level = comp[1];
									break;
								default:
									throw new Exception(string.Format("Bad Sc level: '{0}'", comp[1]));
							}
							switch(comp[2]) 
							{
								case FIELD_SLOPE:
								case FIELD_FREERIDE:
								case FIELD_FREESTYLE:
									compet.Field = comp[2];
									break;
								default:
									throw new Exception(string.Format("Bad Sc field: '{0}'", comp[2]));
							}
							allCompetence.Add(compet);
						}
					}
				}
			}

			return allCompetence;
		}

		/// <summary>
		/// Est-ce que la competence existe
		/// </summary>
		/// <param name="competences"></param>
		/// <param name="activity"></param>
		/// <param name="level"></param>
		/// <param name="field"></param>
		/// <returns></returns>
		public static bool HasCompetence(List<AppCompetence> competences, char activity, char level, char field)
		{
			// Linear scan for an entry matching all three codes; competences must not be null.
			foreach (AppCompetence s in competences)
			{
				if (s.Activity==activity && s.Level==level && s.Field==field)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Construire la string de serialisation 
		/// </summary>
		/// <param name="qualification"></param>
		/// <param name="competences"></param>
		/// <returns></returns>
		public static string SetQualifcationAndCompetences(AppCompetence qualification, List<AppCompetence> competences)
		{
			string serialQualification = (qualification==null) ? string.Empty : qualification.Qualification;

			string serialCompetences = string.Empty;

			if (competences!=null && competences.Count>0) 
			{
				StringBuilder bld = new StringBuilder();

				foreach (AppCompetence comp in competences)
				{
					// The dash goes before every entry except the first, giving S1P-B3R for two
					// competences.
					if (bld.Length!=0)
						bld.Append(SEPARATOR_COMPETENCE);

					bld.AppendFormat("{0}{1}{2}", comp.Activity, comp.Level, comp.Field);
				}

				serialCompetences = bld.ToString();
			}

			if (serialQualification==string.Empty && serialCompetences==string.Empty)
				return null;
			else
				if (serialCompetences==string.Empty)
					return serialQualification;
				else
					return string.Format("{0}{1}{2}", serialQualification, SEPARATOR, serialCompetences);
		}
	}
}
