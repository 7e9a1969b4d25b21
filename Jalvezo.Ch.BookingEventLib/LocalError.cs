/*
 * Stores error reports, each with a subject, a body and a timestamp, as rows of an XML table run
 * by the base class. The CreateTable, DropTable, GetAll, Save and Delete wrappers pass this type
 * to the base class, and the Body setter trims long text before it is stored.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Jalvezo.Ch.AppBase;

namespace Jalvezo.Ch.BookingEventLib
{
	/// <summary>
	/// One stored error report in eve_errors.xml.
	/// </summary>
	public class LocalError : BaseXmlObject
	{
		private const string VERSION = "1.0";
		private const string TABLE_NAME = "eve_errors.xml";
		/// <summary>
		/// Read only by the Body setter, whose 1997-character cut plus three dots adds up to this
		/// limit.
		/// </summary>
		private const int MAX_LENGTH_BODY = 2000;
		private string _body;

		public LocalError() : base(VERSION, BookingEventTool.Compatibility)
		{ }
		public LocalError(ICompatibility aCompatibility) : base(VERSION, aCompatibility)
		{ }
		public override string TableName { get { return TABLE_NAME; } }

		public string Subject { get; set; }

		public string Body
		{
			get
			{
				return this._body;
			}
			set
			{
				// Bodies over 2000 characters keep the first 1997 plus "...", exactly 2000 in
				// total; null and empty are stored as given.
				if (!String.IsNullOrEmpty(value) && value.Length > MAX_LENGTH_BODY)
					this._body = value.Substring(0, 1997) + "...";
				else
					this._body = value;
			}
		}

		public DateTime Timstp { get; set; }

		internal bool CreateTable()
		{
			return this.CreateTableX<LocalError>();
		}

		internal bool DropTable()
		{
			return this.DropTable<LocalError>();
		}

		internal static List<LocalError> GetAll()
		{
			return new LocalError().GetAll<LocalError>();
		}

		internal void Save()
		{
			// Id is set to zero before each save, as the other tables' Save methods also do.
			this.Id = 0;
			this.Save<LocalError>();
		}

		internal bool Delete()
		{
			return this.Delete<LocalError>();
		}
	}
}
