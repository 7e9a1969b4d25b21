/*
 * Stores the user's name, address and last-use time as a single record. Save deletes every
 * existing row before writing, so at most one row stays. FillDefault sets each text field to "?".
 */
using System;
using System.Collections.Generic;
using Jalvezo.Ch.AppBase;

namespace Jalvezo.Ch.BookingEventLib
{
	public class LocalSettings : BaseXmlObject
	{
		private const string VERSION = "1.0";
		private const string TABLE_NAME = "eve_settings.xml";

		public LocalSettings() : base(VERSION, BookingEventTool.Compatibility)
		{ }
		public LocalSettings(ICompatibility aCompatibility) : base(VERSION, aCompatibility)
		{ }
		public override string TableName { get { return TABLE_NAME; } }

		public string Name { get; set; }
		public string Firstname { get; set; }
		public string Address { get; set; }
		public string Zip { get; set; }
		public string Town { get; set; }
		public DateTime LastUseTimstp { get; set; }

		internal bool CreateTable()
		{
			return this.CreateTableX<LocalSettings>();
		}

		internal bool DropTable()
		{
			return this.DropTable<LocalSettings>();
		}

		internal void FillDefault()
		{
			this.Name = this.Firstname = this.Address = this.Zip = this.Town = "?";
		}

		internal LocalSettings Get()
		{
			// Reads the record under key 0.
			return this.Get<LocalSettings>(0);
		}

		internal static List<LocalSettings> GetAll()
		{
			return new LocalSettings().GetAll<LocalSettings>();
		}

		internal void Save()
		{
			this.DeleteAll<LocalSettings>();
			this.Id = 0;
			this.Save<LocalSettings>();
		}
	}
}
