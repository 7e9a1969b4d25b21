/*
 * Checks the AppBase toolkit through its public calls: texts and bound messages in every
 * authorized language, parsing and formatting of dates, times and numbers, the Date and Time
 * values, IP addresses and ranges, name and e-mail checks, the linked Queue, business object lists
 * and XML tables. Several tests set the static Tool.CurrentLanguage first, since the English
 * messages they compare depend on it, and the assembly attribute below turns off parallel test
 * runs, so no test changes that language while another reads it. The nested Row class is a table
 * row of a program that uses the toolkit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using BookingEvent.Droid;
using Jalvezo.Ch.AppBase;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BookingEvent.Tests
{
    public class AppBaseTests
    {
        [Fact]
        public void TextsExistInFiveLanguagesForEveryIdTheCodeAsks()
        {
            // The language is static and shared by all tests, so each test that compares English
            // text sets it first.
            Tool.CurrentLanguage = Tool.ENGLISH;
            // Every text looked up in this loop is asked in the loop's language, not the current
            // one.
            foreach (string language in Tool.AuthorizedLanguages)
            {
                // A plain text, and one filled with two arguments: an id and a type name.
                var texts = new List<string> { Tool.Text("BadValue", language), Tool.Text("CannotFindObj", language, 7, "Client") };
                foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
                {
                    texts.Add(LibraryTool.DayText(day, language));
                    texts.Add(LibraryTool.DayTextShort(day, language));
                }
                for (int month = 1; month <= 12; month++)
                {
                    texts.Add(LibraryTool.MonthText(month, language));
                }
                // Numbers 1 to 5 of the predefined messages, each built both without and with a
                // field name.
                for (short number = 1; number <= 5; number++)
                {
                    texts.Add(new BadValuePredefinedException(language, number).ShortMessageLanguage(language));
                    texts.Add(new BadValuePredefinedException(language, number, "Qty").ShortMessageLanguage(language));
                }
                // A missing translation is taken to show up as text containing 'not found', so
                // none may appear.
                Assert.All(texts, text => Assert.DoesNotContain("not found", text));
            }
            // Spot checks that the lookup really switches language and puts the argument into the
            // placeholder.
            Assert.Equal("Mars", LibraryTool.MonthText(3, "fr"));
            Assert.Equal("Dienstag", LibraryTool.DayText(DayOfWeek.Tuesday, "de"));
            Assert.Equal("La data per 'Data' non è valida.", Tool.Text("InvalidDateFor", "it", "Data"));
            Assert.Equal("The date for 'Data' is invalid.", Tool.Text("InvalidDateFor", "en", "Data"));
        }

        [Fact]
        public void BoundMessagesAreFilledInTheAskedLanguage()
        {
            Tool.CurrentLanguage = Tool.ENGLISH;
            // Two ints give a range message, and the language passed to ShortMessageLanguage wins
            // over the English current language.
            Assert.Equal("Wert muss zwischen 5 und 10 sein.", new BadValuePredefinedException(5, 10).ShortMessageLanguage("de"));
            // The cast to object picks the overload with a single bound; the second argument is
            // the field name quoted in the message.
            Assert.Equal("Wert für 'Menge' muss grösser oder gleich als 5 sein.", new BadValuePredefinedException((object)5, "Menge").ShortMessageLanguage("de"));
            // ShortMessage, given no language, yields the English text here, matching the current
            // language set above.
            Assert.Equal("Value must be greater or equal than 5.", new BadValuePredefinedException((object)5).ShortMessage);
        }

        [Fact]
        public void ValuesAreParsedCheckedAndFormatted()
        {
            Tool.CurrentLanguage = Tool.ENGLISH;
            // 31 February does not exist, so parsing throws rather than rolling over into March.
            var invalid = Assert.Throws<BadValuePredefinedException>(() => LibraryTool.DateFromString("31.02.2020"));
            Assert.Equal("The date is invalid.", invalid.ShortMessage);
            Assert.Equal(new Date(2024, 3, 5), LibraryTool.DateFromString("05.03.2024"));
            // A two-digit year: '35' is read as 2035.
            Assert.Equal(new Date(2035, 2, 1), LibraryTool.DateFromString("01.02.35"));
            Assert.Equal("Value must be numeric.", Assert.Throws<BadValuePredefinedException>(() => LibraryTool.IntegerFromString("12a")).ShortMessage);
            // With a default given, bad input returns that default instead of throwing.
            Assert.Equal(-1, LibraryTool.IntegerFromString("12a", -1));
            // A dot is accepted between hour and minute, and the hour needs no leading zero.
            Assert.Equal(new Time(8, 30, 0), LibraryTool.TimeFromString("8.30"));
            Assert.Equal("The time is invalid.", Assert.Throws<BadValuePredefinedException>(() => LibraryTool.TimeFromString("25:00")).ShortMessage);
            Assert.Equal("05.03.2024", LibraryTool.FormatDate(new Date(2024, 3, 5)));
            // Thousands are grouped with an apostrophe: 1234567 becomes 1'234'567.
            Assert.Equal("1'234'567", LibraryTool.FormatGroupSeparator(1234567));
        }

        [Fact]
        public void DatesDropTheTimeOfDay()
        {
            // A Date built from ticks keeps only the day, so 10:00 on 5 March equals that day's
            // midnight.
            var ticks = new Date(new DateTime(2024, 3, 5, 10, 0, 0).Ticks);
            Assert.Equal(new Date(2024, 3, 5), ticks);
            // 5 to 6 March counts as one day; the dropped hours play no part.
            Assert.Equal(1, ticks.DifferenceInDays(new Date(2024, 3, 6)));
            // Setting Ticks after construction truncates the same way, even at 23:59.
            var set = new Date { Ticks = new DateTime(2024, 3, 5, 23, 59, 0).Ticks };
            Assert.Equal(new Date(2024, 3, 5), set);

            // Setting Ticks on a variable taken from Date.MinValue must leave MinValue itself at 1
            // January of year 1.
            Date shared = Date.MinValue;
            shared.Ticks = set.Ticks;
            Assert.Equal(new Date(1, 1, 1), Date.MinValue);
            // A variable taken from Date.Null stops being null once ticks are set on it.
            Date none = Date.Null;
            none.Ticks = set.Ticks;
            Assert.False(none.IsNull);
        }

        [Fact]
        public void TimesWrapRoundMidnight()
        {
            // Adding past midnight wraps: 23:00 plus two hours is 01:00.
            Assert.Equal(new Time(1, 0, 0), new Time(23, 0, 0).Add(TimeSpan.FromHours(2)));
            Assert.Equal(new Time(23, 30, 0), new Time(0, 30, 0).Subtract(TimeSpan.FromHours(1)));
            Assert.Equal(new Time(23, 0, 0), Time.Midnight.Subtract(TimeSpan.FromHours(1)));
            // A negative span passed to Add behaves like Subtract: 00:15 minus 30 minutes is
            // 23:45.
            Assert.Equal(new Time(23, 45, 0), new Time(0, 15, 0).Add(TimeSpan.FromMinutes(-30)));

            // As with Date, setting ticks on variables taken from Time.Midnight or Time.Null must
            // leave those static values unchanged.
            Time shared = Time.Midnight;
            shared.Ticks = new Time(8, 0, 0).Ticks;
            Assert.False(shared.IsMidnight);
            Assert.Equal(0, Time.Midnight.Hour);
            Time none = Time.Null;
            none.Ticks = shared.Ticks;
            Assert.False(none.IsNull);
            Assert.True(Time.Null.IsNull);
        }

        [Fact]
        public void IpAddressesCompareAndRangesIncludeTheirBounds()
        {
            var low = new IpAddress("10.0.0.1");
            var high = new IpAddress("10.0.0.200");
            // Little and Greater compare whole addresses, and both are strict: an address is not
            // greater than itself.
            Assert.True(low.Little(high));
            Assert.False(high.Little(low));
            Assert.True(high.Greater(low));
            Assert.False(low.Greater(low));
            var range = new IpRange("10.0.0.1|10.0.0.200");
            Assert.True(range.IsInrange(low));
            Assert.True(range.IsInrange(new IpAddress(10, 0, 0, 100)));
            Assert.False(range.IsInrange(new IpAddress("10.0.1.1")));
            // An octet above 255 throws the base Exception type, which Assert.Throws matches
            // exactly.
            Assert.Throws<Exception>(() => new IpAddress("10.0.0.256"));
        }

        [Fact]
        public void NamesAndEmailsAreChecked()
        {
            // Accents are reduced to the base letter; Standardize also drops the space and
            // upper-cases.
            Assert.Equal("Elise", Tool.PurgeAccent("Élise"));
            Assert.Equal("ELISEMUELLER", Tool.Standardize("Élise Müller", 0));
            // Each part after a hyphen or apostrophe is capitalized and the rest lower-cased.
            Assert.Equal("Jean-Paul O'Neil", Tool.StandardizeName("jean-paul O'NEIL"));
            Assert.True(Tool.IsValidEmail("anna.meier@example.ch"));
            // A dot right before '@' and a non-ASCII letter in the domain are both refused.
            Assert.False(Tool.IsValidEmail("anna.@example.ch"));
            Assert.False(Tool.IsValidEmail("anna@exämple.ch"));
        }

        [Fact]
        public void QueuesKeepTheirOrder()
        {
            // The head already holds 'b' and 'c'; AddBegin puts 'a' in front, so First.Next is
            // 'b'.
            Queue head = Queue.CreateHead(new object[] { "b", "c" });
            head.AddBegin("a");
            Queue middle = head.First.Next;
            Assert.Equal("b", middle.Obj);
            // Removing the middle node relinks its neighbours: the count drops to two and 'a' is
            // followed by 'c'.
            middle.Remove();
            Assert.Equal(2, head.Count);
            Assert.Equal("c", head.First.Next.Obj);
            Assert.Null(head.Last.Next);
            // A null element fails with NullReferenceException in both the array and the list
            // overload.
            Assert.Throws<NullReferenceException>(() => Queue.CreateHead(new object[] { "a", null, "b" }));
            Assert.Throws<NullReferenceException>(() => Queue.CreateHead(new List<object> { "a", null, "b" }));
        }

        [Fact]
        public void BusinessObjectsAreFoundByTypeAndId()
        {
            Tool.CurrentLanguage = Tool.ENGLISH;
            // The list is keyed by Id: a second row with Id 2 is refused, while a fresh instance
            // with Id 2 is found.
            var list = new BusinessObjectListDictionary { new Row { Id = 1 }, new Row { Id = 2 } };
            Assert.Throws<ArgumentException>(() => list.Add(new Row { Id = 2 }));
            Assert.True(list.Contains(new Row { Id = 2 }));
            // IndexOf takes an Id and returns its position, here 1 for the second row.
            Assert.Equal(1, list.IndexOf(2));
            Assert.Equal("Cannot find the object Row with ID 3.", Assert.Throws<NotFoundException>(() => list.GetOrThrow(3, "Row")).ShortMessage);
            // RemoveAt works by position, so index 0 removes the row with Id 1.
            list.RemoveAt(0);
            Assert.False(list.Exists(1));

            var rows = new List<BusinessXmlObject>(list);
            Assert.Same(rows[0], BusinessXmlObject.SearchObjInList(rows, new Row { Id = 2 }));
            // == also compares by Id, so a new row equals the stored one.
            Assert.True(new Row { Id = 2 } == rows[0]);
            Assert.Null(BusinessXmlObject.SearchInList(rows, 5));

            // Changing the clone's Id leaves the original at 2, and Clone(false) also yields a new
            // instance.
            var copy = (Row)rows[0].Clone();
            copy.Id = 9;
            Assert.Equal(2, rows[0].Id);
            Assert.NotSame(rows[0], rows[0].Clone(false));

            // DbException passes through DataContractSerializer with its message intact.
            var serializer = new DataContractSerializer(typeof(DbException));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, new DbException("Table locked"));
            stream.Position = 0;
            Assert.Equal("Table locked", ((DbException)serializer.ReadObject(stream)).Message);
        }

        [Fact]
        public void XmlTablesAreReadAndDroppedButNotSaved()
        {
            // A fresh temporary documents folder, deleted at the end, so the table file starts
            // from nothing on every run.
            string home = Directory.CreateTempSubdirectory("table").FullName;
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", home);
            var compatibility = new Compatibility();
            string file = Path.Combine(compatibility.PathDB(), "rows.xml");
            // The table file is written before any Row exists; id and version are attributes, Name
            // a child element.
            File.WriteAllText(file, "<ArrayOfRow><Row id=\"4\" version=\"1.0\"><Name>Anna</Name></Row></ArrayOfRow>");

            var table = new Row(compatibility);
            Row stored = Assert.Single(table.All());
            Assert.Equal(4, stored.Id);
            Assert.Equal("Anna", stored.Name);
            Assert.Equal("1.0", stored.Version);
            // Reading and dropping work, but saving is refused with this message.
            Assert.Equal("You are not authorized to use AppBase", Assert.Throws<Exception>(() => table.Store()).Message);
            Assert.True(table.Drop());
            Assert.False(File.Exists(file));
            Directory.Delete(home, true);
        }

        /// <summary>
        /// A table row of a program that uses AppBase.
        /// </summary>
        public class Row : BaseXmlObject
        {
            /// <summary>
            /// Compatibility used by rows built without arguments; only the other constructor sets
            /// it, so it is null until one Row(compatibility) exists.
            /// </summary>
            private static ICompatibility tableCompatibility;

            /// <summary>
            /// Reuses the compatibility saved by the last Row(compatibility) call.
            /// </summary>
            public Row() : base("1.0", tableCompatibility)
            {
            }

            public Row(ICompatibility compatibility) : base("1.0", compatibility)
            {
                tableCompatibility = compatibility;
            }

            public override string TableName => "rows.xml";

            public string Name { get; set; }

            /// <summary>
            /// All, Store and Drop only pass Row as type argument to the base class calls.
            /// </summary>
            public List<Row> All() => this.GetAll<Row>();

            public int Store() => this.Save<Row>();

            public bool Drop() => this.DropTable<Row>();
        }
    }
}
