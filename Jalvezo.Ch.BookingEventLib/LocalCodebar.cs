/*
 * Holds one stored ticket, saved as a row of an XML-backed table, plus a barcode PNG on disk named
 * after DemandeId. LoadAndSave downloads the barcode image, sized to the screen, and stores the
 * record only after the image is written. The static helpers filter tickets by half-open time
 * ranges; DisplayTickets uses them to build its window. GetAll drops records whose GrpId is below
 * 1 and sorts the rest by date, place and ID. The time flags pick the colour used to show each
 * ticket.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using Jalvezo.Ch.AppBase;
using Jalvezo.Ch.StandardApp;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Jalvezo.Ch.BookingEventLib
{
	public class LocalCodebar : BaseXmlObject
	{
		private const string VERSION = "1.0";
		private const string TABLE_NAME = "eve_codes.xml";
		private const string PREFIX_PNG = "cb_";
		private const int MAX_DAY_CACHE = 365;
		private const int MAX_LENGTH_BODY = 2000;
        private const int MINIMAL_HEIGHT_BARCODE = 30;
		/// <summary>
		/// Shared with DisplayTickets, whose window starts this many hours back, and used by
		/// IsInPast.
		/// </summary>
		public const double NB_HOUR_BACK = 2;
		public const double NB_DAY_DISPLAY = 1;
        public const int MAX_MONTH_PAST = 6;

		public LocalCodebar() : base(VERSION, BookingEventTool.Compatibility)
		{ }
		public LocalCodebar(ICompatibility aCompatibility) : base(VERSION, aCompatibility)
		{ }
		public override string TableName { get { return TABLE_NAME; } }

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

		[XmlIgnore]
		public string Url
		{
			get
			{
				return "https://www.tickets.example/cmsscripts/barcode.aspx" + 
                    Tool.MakeParameterFirst("porid", "9876") +
                    Tool.MakeParameter("code", WebUtility.UrlEncode(this.CodebarDyna)) + 
					Tool.MakeParameter("height", HeightCodebar().ToString()) + 
					Tool.MakeParameter("width", this.MultiplyWidth().ToString());
			}
		}

		private int MultiplyWidth()
        {
			// Screen width divided by 200, kept between 1 and 4. Example: 720 gives 3, 1080 gives
			// 5 and is capped to 4, 150 gives 0 and is raised to 1.
			int division = BookingEventTool.MyApp.WidthPixels / 200;
			if (division < 1)
				return 1;
			if (division > 4)
				return 4;
			return division;

		}

		[XmlIgnore]
		public string FileName
		{
			get
			{
				// Example: DemandeId 42 gives "cb_42.png", which matches the pattern DropTable
				// deletes.
				return  $"{PREFIX_PNG}{DemandeId}.png";
			}
		}

		[XmlIgnore]
		public string FullFileName
		{
			get
			{
				return Path.Combine(Compatibiliy.PathDB(), FileName);
			}
		}

		[XmlIgnore]
		public ImageSource BarcodeSourceWeb
		{
			get
			{
				return new UriImageSource
				{
					Uri = new Uri(this.Url),
					CachingEnabled = true,
					CacheValidity = new TimeSpan(MAX_DAY_CACHE, 0, 0, 0)
				};
			}
		}

		[XmlIgnore]
		public ImageSource BarcodeSourceFile
		{
			get
			{
				return ImageSource.FromFile(this.FullFileName);
			}
		}

		[XmlIgnore]
		public string DateTimeAndFullText
		{
			get
			{
				return $"{LibraryTool.FormatDateTimeShort(this.DateAndTime)} {this.FullText}";
			}
		}

		[XmlIgnore]
		public string DateTimeAndPlaceGate
		{
			get
			{
				return $"{LibraryTool.FormatDateTimeShort(this.DateAndTime)}, {this.PlaceGate}";
			}
		}

		[XmlIgnore]
        public string DateTimeAndPlaceGateAndID
        {
            get
			{
				// With a culture whose group separator is a comma, 1234567 becomes "1,234,567" and
				// then "1 234 567".
				return $"{DateTimeAndPlaceGate} (ID: {DemandeId.ToString("##,#").Replace(',', ' ')})";
			}
		}

		[XmlIgnore]
		public string FullText
		{
			get
            {
                return this.SpectacleText + ", " +this.PlaceGate;
			}
        }

		[XmlIgnore]
        public string PlaceGate
        {
			get
			{
                // The gate is appended only when it is non-empty, so a missing gate leaves no
                // trailing space.
                string ret = this.Place;
                if (!String.IsNullOrEmpty(this.Gate))
                {
                    ret += " " + this.Gate;
                }
                return ret;
			}
		}

		[XmlIgnore]
		public Color TextColor
		{
			get
			{
				return this.GetTextColor((AppConfig10)BookingEventTool.BasePage.Config);
			}
		}

		[XmlIgnore]
		public bool IsInPast
		{
			get
			{
				// True from two hours before the event onward. Example: a 20:00 event counts as
				// past from 18:00, even though DisplayTickets still lists it.
				return this.DateAndTime.AddHours(-NB_HOUR_BACK) < DateTime.Now;
			}
		}

		[XmlIgnore]
		public bool IsInFuture
		{
			get
			{
				// True only for events more than one day ahead.
				return DateTime.Now.AddDays(NB_DAY_DISPLAY) < this.DateAndTime;
			}
		}

		public Color GetTextColor(AppConfig10 config)
		{
			// The past check comes first, so a ticket never gets the future colour.
			if (this.IsInPast)
				return BookingEventTool.GetColor(config.ColorListItem3);

			if (this.IsInFuture)
				return BookingEventTool.GetColor(config.ColorListItem4);

			return BookingEventTool.GetColor(config.ColorListItem);
		}

		private static int HeightCodebar()
		{
			// An eighteenth of the screen height, never under 30 pixels. Example: 1920 pixels
			// gives 106.
			return Math.Max(BookingEventTool.MyApp.HeightPixels / 18, MINIMAL_HEIGHT_BARCODE);
		}

		public void FillFromAppCodebar(AppCodebar10 codebar)
		{
			this.DemandeId = codebar.DemandeId;
			this.CodebarCrypted = codebar.CodebarCrypted;
			this.CodebarDyna = codebar.CodebarDyna;
			this.GrpId = codebar.GrpId;
			this.RepriseCode = codebar.RepriseCode;
			this.SpectacleId = codebar.SpectacleId;
			this.SpectacleText = codebar.SpectacleText;
			this.DateAndTime = codebar.DateAndTime;
			this.Place = codebar.Place;
			this.Gate = codebar.Gate;
			this.Hall = codebar.Hall;
		}

		/// <summary>
		/// Keeps tickets with from &lt;= DateAndTime &lt; to, in input order. An empty list gives
		/// an empty result.
		/// </summary>
		internal static List<LocalCodebar> Filter(List<LocalCodebar> list, DateTime from, DateTime to)
		{
			List<LocalCodebar> ret = new List<LocalCodebar>();

			foreach (var codebar in list)
			{
				if (from <= codebar.DateAndTime && codebar.DateAndTime < to)
					ret.Add(codebar);
			}

			return ret;
		}

		internal static bool ExistBefore(List<LocalCodebar> list, DateTime aDatetime)
		{
			return LocalCodebar.Filter(list, DateTime.MinValue, aDatetime).Count > 0;
		}
		internal static bool ExistAfter(List<LocalCodebar> list, DateTime aDatetime)
		{
			// Includes tickets at exactly aDatetime, since Filter's lower bound is inclusive.
			return LocalCodebar.Filter(list, aDatetime, DateTime.MaxValue).Count > 0;
		}

		internal bool CreateTable()
		{
			return this.CreateTableX<LocalCodebar>();
		}

		internal bool DropTable()
		{
			// The barcode PNG files are removed only when the table drop succeeded.
			if (this.DropTable<LocalCodebar>())
			{
				this.Compatibiliy.DeleteAllLocalFiles($"{PREFIX_PNG}*.png");
				return true;
			}
			return false;
		}

		internal static List<LocalCodebar> GetAll()
		{
			List<LocalCodebar> all = new LocalCodebar().GetAll<LocalCodebar>();
			// Walking backward lets RemoveAt delete items without skipping the next one.
			for (int i = all.Count-1; i >=0; i--)
			{
				if (all[i].GrpId < 1)
					all.RemoveAt(i);
			}
			if (all.Count > 1)
			{
				all.Sort(new LocalCodebarComparer());
			}

			return all;
		}

		internal void Save()
		{
			this.Id = 0;
			this.Save<LocalCodebar>();
		}

		internal bool LoadAndSave()
		{
			// The record is saved only when a response stream was written to disk. Exceptions from
			// the request are not caught here and reach the caller.
			if(this.GetBitmap(this.Url))
			{
				this.Save();
				return true;
			}
			return false;
		}

		private bool GetBitmap(string url)
		{
			HttpWebResponse response = null;
			Stream stream = null;
			try
			{
				HttpWebRequest myReq =
					(HttpWebRequest)WebRequest.Create(url);
				myReq.AllowWriteStreamBuffering = true;

				// GetResponse is synchronous and blocks the calling thread until the server
				// answers.
				response = (HttpWebResponse)myReq.GetResponse();
				stream = response.GetResponseStream();
				if (stream != null)
				{
					this.Compatibiliy.SaveBitmap(this.FullFileName, stream);
					return true;
				}
			}
			finally
			{
				// The finally block closes the stream and the response on every path, including
				// exceptions.
				if (stream != null)
					stream.Close();
				if (response != null)
					response.Close();
			}
			return false;
		}

		internal bool Delete()
		{
			// The image file is removed before the record, whatever the record deletion returns.
			this.Compatibiliy.DeleteLocalFile(this.FileName);

			return this.Delete<LocalCodebar>();
		}

		public static int DeleteOlderThan(DateTime timstp)
		{
			int nb = 0;
			foreach (var item in LocalCodebar.GetAll())
			{
				// Only tickets strictly older than timstp are deleted. The count includes every
				// Delete call, whether or not it reported success.
				if (item.DateAndTime < timstp)
				{
					item.Delete();
					nb++;
				}
			}
			return nb;
		}
	}

	public class LocalCodebarComparer : IComparer<LocalCodebar>
	{
		public int Compare(LocalCodebar o1, LocalCodebar o2)
		{
			// Ties on date fall back to Place and then to DemandeId.
			int resp = o1.DateAndTime.CompareTo(o2.DateAndTime);
			if (resp == 0)
			{
				resp = o1.Place.CompareTo(o2.Place);
				if (resp == 0)
				{
					resp = o1.DemandeId.CompareTo(o2.DemandeId);
				}
			}
			return resp;
		}
	}
}
