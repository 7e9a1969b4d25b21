using System;
using System.Globalization;
using System.Collections;
using System.Text.RegularExpressions;

namespace Jalvezo.Ch.AppBase
{
	//	<summary>
	//	Allow creation of handy values and convertion to String values.
	//	</summary>
	//
	public sealed class LibraryTool
	{
		#region Constructors

		//	<summary>
		//	Creates a new instance of LibraryTool.
		//	</summary>
		//
		private LibraryTool()  {}

		#endregion


		//	<summary>
		//	The constant of null.
		//	</summary>
		//
		private const string NULL = "null";

		//	<summary>
		//	The constant maximal DateTime for small dates.
		//	</summary>
		//
		public static DateTime MaxSmallValue
		{
			get { return maxSmallValue; }
		}

		//	<summary>
		//	The minimum date for DB.
		//	</summary>
		//
		public static DateTime MinDateTimeDB
		{
			get { return Date.MinDateDB.DateTime; }
		}

		//	<summary>
		//	The maximum small date for DB.
		//	</summary>
		//
		public static DateTime MaxSmallDateTimeDB
		{
			get { return Date.MaxSmallDateDB.DateTime; }
		}


		#region Provider properties

		//	<summary>
		//	The NumberGroupSeparator property of integerProvider and the CurrencyGroupSeparator property of integerProvider Property.
		//	</summary>
		//
		public static string IntegerGroupSeparator
		{
			get { return integerProvider.NumberGroupSeparator; }
			set { integerProvider.NumberGroupSeparator = integerProvider.CurrencyGroupSeparator = value; }
		}

		//	<summary>
		//	The NumberGroupSeparator property of decimalProvider and the CurrencyGroupSeparator property of decimalProvider Property.
		//	</summary>
		//
		public static string DecimalGroupSeparator
		{
			get { return decimalProvider.NumberGroupSeparator; }
			set { decimalProvider.NumberGroupSeparator = decimalProvider.CurrencyGroupSeparator = value; }
		}

		//	<summary>
		//	The NumberDecimalSeparator property of decimalProvider and The CurrencyDecimalSeparator property of decimalProvider Property.
		//	</summary>
		//
		public static string DecimalSeparator
		{
			get { return decimalProvider.NumberDecimalSeparator; }
			set { decimalProvider.NumberDecimalSeparator = decimalProvider.CurrencyDecimalSeparator = value; }
		}

		//	<summary>
		//	The LongDatePattern property of dateTimeProvider.
		//	</summary>
		//
		public static string LongDatePattern
		{
			get { return dateTimeProvider.LongDatePattern; }
			set { dateTimeProvider.LongDatePattern = value; }
		}

		//	<summary>
		//	The ShortDatePattern property of dateTimeProvider.
		//	</summary>
		//
		public static string ShortDatePattern
		{
			get { return dateTimeProvider.ShortDatePattern; }
			set { dateTimeProvider.ShortDatePattern = value; }
		}

		//	<summary>
		//	The VeryShortDatePattern property.
		//	</summary>
		//
		public static string VeryShortDatePattern
		{
			get { return veryShortDatePattern; }
			set { veryShortDatePattern = value; }
		}

		//	<summary>
		//	The LongTimePattern property of dateTimeProvider.
		//	</summary>
		//
		public static string LongTimePattern
		{
			get { return dateTimeProvider.LongTimePattern; }
			set { dateTimeProvider.LongTimePattern = value; }
		}

		//	<summary>
		//	The ShortTimePattern property of dateTimeProvider.
		//	</summary>
		//
		public static string ShortTimePattern
		{
			get { return dateTimeProvider.ShortTimePattern; }
			set { dateTimeProvider.ShortTimePattern = value; }
		}

		//	<summary>
		//	The separator between date and time.
		//	</summary>
		//
		public static string DateTimeSeparator
		{
			get { return dateTimeSeparator; }
			set { dateTimeSeparator = value; }
		}

		#endregion Provider properties


		#region From String to value

		#region DateTime

		//	<summary>
		//	Converts Date and Time to DateTime.
		//	</summary>
		//
		public static DateTime DateTimeFrom(Date date, Time time)
		{
			return new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second, time.Millisecond);
		}

		#endregion DateTime


		#region Date

		//	<summary>
		//	Converts a date String to a value of Date.
		//	</summary>
		//
		public static Date DateFromString(String s)
		{
			try
			{
				// The date separator is read from the current culture's short date pattern by
				// stripping its d, M and y letters and keeping the first remaining character. For
				// example, "dd.MM.yyyy" gives "." and "M/d/yyyy" gives "/". A pattern made only of
				// those letters leaves an empty string, so Substring throws and the caller gets
				// BAD_VALUE_DATE.
				string separator = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("d", string.Empty).Replace("M", string.Empty).Replace("y", string.Empty).Substring(0, 1);
				// Input is normalized to "." because dateTimeProvider parses with the "dd.MM.yyyy"
				// pattern set in the static constructor. "/" is also accepted when the culture
				// uses "." or the culture separator is absent from the input.
				if (separator != "." && s.Contains(separator))
				{
					s = s.Replace(separator, ".");
				}
				else if (s.Contains("/"))
				{
					s = s.Replace("/", ".");
				}

				Date date = Date.Parse(s, dateTimeProvider);

				// A two-digit year in this range is moved forward one century. For example,
				// "01.02.35" parses as 1935 and becomes 2035. A four-digit "01.02.1935" keeps its
				// year because more than two characters follow the last ".".
				if (date.Year >= 1930 && date.Year <= 1950)
				{
					// Trailing and inner spaces are removed first so that "01.02. 35" still counts
					// as a two-digit year.
					s = s.TrimEnd().Replace(" ", String.Empty);
					int idxpoint = s.LastIndexOf('.');
					if (idxpoint > 0 && s.Length - idxpoint - 1 <= 2)
					{
						date = date.AddYears(100);
					}
				}
				return date;
			}
			catch {}
			throw new BadValuePredefinedException(Error.BAD_VALUE_DATE);
		}

		//	<summary>
		//	Converts a date String to a value of Date.
		//		If can't convert return defaultValue.
		//	</summary>
		//
		public static Date DateFromString(String s, Date defaultValue)
		{
			try
			{
				return DateFromString(s);
			}
			catch {}
			return defaultValue;
		}

		//	<summary>
		//	Converts a date String to a value of Date from 01.01.2000 untill 31.12.2050
		//	</summary>
		//
		public static Date DateWithCheck(String valDate)
		{
			Date date = DateFromString(valDate);
			// Only years 2000 to 2050 are accepted. Date.MaxValue is the one exception and is
			// returned unchanged.
			if (date.Year < 2000 || date.Year > 2050)
			{
				if (date != Date.MaxValue)
				{
					throw new BadValueException();
				}
			}
			return date;
		}
		//	<summary>
		//	Converts a date String to a value of Date from 01.01.2000 untill 31.12.2050
		//	</summary>
		//
		public static Date DateSmallWithCheck(String valDate)
		{
			Date date = DateFromString(valDate);
			if (date.Year < 2000 || date.Year > 2050)
			{
				// Date.MaxValue is mapped to Date.MaxSmallValue here rather than passed through,
				// unlike DateWithCheck.
				if (date == Date.MaxValue)
				{
					return Date.MaxSmallValue;
				}
				throw new BadValueException();
			}
			return date;
		}
		//	<summary>
		//	Converts a date String to a value of Date from 01.01.2000 untill 31.12.2050
		//		If can't convert oder not reviewed return defaultValue.
		//	</summary>
		//
		public static Date DateWithCheck(String valDate, Date defaultValue)
		{
			try
			{
				return DateWithCheck(valDate);
			}
			catch {}
			return defaultValue;
		}

		#endregion


		#region Time

		//	<summary>
		//	Converts a time String to a value of Time.
		//	</summary>
		//
		public static Time TimeFromString(String s)
		{
			try
			{
				// The time separator comes from the current culture's short time pattern with H
				// and m removed. For example, "HH:mm" gives ":". A pattern using "h" or "tt"
				// leaves a different first character.
				string separator = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern.Replace("H", string.Empty).Replace("m", string.Empty).Substring(0, 1);
				if (separator != ":" && s.Contains(separator))
				{
					s = s.Replace(separator, ":");
				}

				// A dot is taken as the time separator only when no colon is present, so "8.30"
				// becomes "8:30". A bare hour such as "8" becomes "8:00".
				if (s.Contains(".") && !s.Contains(":"))
				{
					s = s.Replace(".", ":");
				}
				else if (s.IndexOf(':') < 0)
				{
					s += ":00";
				}
				return Time.Parse(s, dateTimeProvider);
			}
			catch
			{
				// Fallback for end-of-day input. Only "24:00" or "24:00:00" map to Time.Midnight;
				// anything else, including null s, ends in BAD_VALUE_TIME.
				try
				{
					string[] stimes = s.Split(':');
					int h = int.Parse(stimes[0]);
					int m = int.Parse(stimes[1]);
					int ss = 0;
					if (stimes.Length > 2)
					{
						ss = int.Parse(stimes[2]);
					}
					if (h == 24 && m == 0 && ss == 0)
					{
						return Time.Midnight;
					}
				}
				catch {}
				throw new BadValuePredefinedException(Error.BAD_VALUE_TIME);
			}
		}

		//	<summary>
		//	Converts a time String to a value of Time.
		//		If can't convert return defaultValue.
		//	</summary>
		//
		public static Time TimeFromString(String s, Time defaultValue)
		{
			try
			{
				return TimeFromString(s);
			}
			catch {}
			return defaultValue;
		}

		//	<summary>
		//	Converts a time String in the format HHmmss to a value of Time.
		//	</summary>
		//
		public static Time TimeFromCompactString(String s)
		{
			try
			{
				// Exactly the first six characters are read as HH, mm and ss. Extra characters are
				// ignored, and fewer than six throw, which ends as BAD_VALUE_TIME.
				return new Time
					(int.Parse(s.Substring(0, 2)), int.Parse(s.Substring(2, 2)), int.Parse(s.Substring(4, 2)));
			}
			catch
			{
				throw new BadValuePredefinedException(Error.BAD_VALUE_TIME);
			}
		}

		//	<summary>
		//	Converts a time String in the format HHmmss to a value of Time.
		//		If can't convert return defaultValue.
		//	</summary>
		//
		public static Time TimeFromCompactString(String s, Time defaultValue)
		{
			try
			{
				return TimeFromCompactString(s);
			}
			catch {}
			return defaultValue;
		}

		//	<summary>
		//	Converts a time String in the format HHmm to a value of Time.
		//	</summary>
		//
		public static Time TimeFromCompactShortString(String s)
		{
			try
			{
				// Only the first four characters are read as HH and mm, and seconds are always 0.
				return new Time(int.Parse(s.Substring(0, 2)), int.Parse(s.Substring(2, 2)), 0);
			}
			catch
			{
				throw new BadValuePredefinedException(Error.BAD_VALUE_TIME);
			}
		}

		//	<summary>
		//	Converts a time String in the format HHmm to a value of Time.
		//		If can't convert return defaultValue.
		//	</summary>
		//
		public static Time TimeFromCompactShortString(String s, Time defaultValue)
		{
			try
			{
				return TimeFromCompactShortString(s);
			}
			catch {}
			return defaultValue;
		}

		#endregion


		#region DateTime

		//	<summary>
		//	Converts a timestamp String to a value of DateTime.
		//	</summary>
		//
		public static DateTime DateTimeFromString(String s)
		{
			try
			{
				// The same culture separator rewrite as in DateFromString is applied to the date
				// part, then the same rewrite as in TimeFromString to the time part. Both rewrites
				// work on the whole string.
				string separator = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("d", string.Empty).Replace("M", string.Empty).Replace("y", string.Empty).Substring(0, 1);
				if (separator != "." && s.Contains(separator))
				{
					s = s.Replace(separator, ".");
				}
				else if (s.Contains("/"))
				{
					s = s.Replace("/", ".");
				}

				separator = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern.Replace("H", string.Empty).Replace("m", string.Empty).Substring(0, 1);
				if (separator != ":" && s.Contains(separator))
				{
					s = s.Replace(separator, ":");
				}

				// A single parse with dateTimeProvider is tried first.
				return DateTime.Parse(s, dateTimeProvider);
			}
			catch
			{
				try
				{
					// If the combined parse fails, the text is split at the first space, and each
					// half goes through the lenient date and time parsers. This lets "1.2.35
					// 24:00" and two-digit-year handling work for timestamps too. Input without a
					// space, or starting with one, fails.
					int i = s.IndexOf(' ');
					if (i > 0)
					{
						Date date = DateFromString(s.Substring(0, i));
						Time time = TimeFromString(s.Substring(i + 1));
						return DateTimeFrom(date, time);
					}
				}
				catch {}
				throw new BadValuePredefinedException(Error.BAD_VALUE_TIMSTP);
			}
		}

		//	<summary>
		//	Converts a timestamp String to a value of DateTime.
		//		If can't convert return defaultValue.
		//	</summary>
		//
		public static DateTime DateTimeFromString(String s, DateTime defaultValue)
		{
			try
			{
				return DateTimeFromString(s);
			}
			catch {}
			return defaultValue;
		}

		//	<summary>
		//	Converts a timestamp String in the format yyyyMMddHHmmss to a value of Timstp.
		//	</summary>
		//
		public static DateTime DateTimeFromCompactString(String s)
		{
			try
			{
				// A short input is right-padded with zeros to 14 characters, so "20240315" reads
				// as that day at 00:00:00 and "2024031508" as 08:00:00.
				if (s.Length < 14)
				{
					s += new string('0', 14 - s.Length);
				}
				// The date uses characters 0 to 7 and the time uses characters 8 to 13.
				return DateTimeFrom(DateFromCompactString(s), TimeFromCompactString(s.Substring(8)));
			}
			catch
			{
				throw new BadValuePredefinedException(Error.BAD_VALUE_TIMSTP);
			}
		}

		//	<summary>
		//	Converts a timestamp String in the format yyyyMMddHHmmss to a value of Timstp.
		//		If can't convert return defaultValue.
		//	</summary>
		//
		public static DateTime DateTimeFromCompactString(String s, DateTime defaultValue)
		{
			try
			{
				return DateTimeFromCompactString(s);
			}
			catch {}
			return defaultValue;
		}

		//	<summary>
		//	Converts a timestamp String in the format yyMMddHHmm to a value of Timstp.
		//	</summary>
		//
		public static DateTime DateTimeFromCompactShortString(String s)
		{
			try
			{
				// Padded to 10 characters the same way, so "240315" means 00:00 on that day.
				if (s.Length < 10)
				{
					s += new string('0', 10 - s.Length);
				}
				// The date uses characters 0 to 5 (yyMMdd) and the time uses characters 6 to 9
				// (HHmm).
				return DateTimeFrom(DateFromCompactShortString(s), TimeFromCompactShortString(s.Substring(6)));
			}
			catch
			{
				throw new BadValuePredefinedException(Error.BAD_VALUE_TIMSTP);
			}
		}

		//	<summary>
		//	Converts a timestamp String in the format yyMMddHHmm to a value of Timstp.
		//		If can't convert return defaultValue.
		//	</summary>
		//
		public static DateTime DateTimeFromCompactShortString(String s, DateTime defaultValue)
		{
			try
			{
				return DateTimeFromCompactShortString(s);
			}
			catch {}
			return defaultValue;
		}

		#endregion DateTime

		#region Compact date

		//	<summary>
		//	Converts a String in the format yyyyMMdd to date.
		//	</summary>
		//
		public static Date DateFromCompactString(String s)
		{
			try
			{
				return new Date(int.Parse(s.Substring(0, 4)), int.Parse(s.Substring(4, 2)), int.Parse(s.Substring(6, 2)));
			}
			catch
			{
				throw new BadValuePredefinedException(Error.BAD_VALUE_DATE);
			}
		}

		//	<summary>
		//	Converts a String in the format yyyyMMdd to date.
		//		If can't convert return defaultValue.
		//	</summary>
		//
		public static Date DateFromCompactString(String s, Date defaultValue)
		{
			try
			{
				return DateFromCompactString(s);
			}
			catch {}
			return defaultValue;
		}

		//	<summary>
		//	Converts a String in the format yyMMdd to date.
		//	</summary>
		//
		public static Date DateFromCompactShortString(String s)
		{
			try
			{
				// The two-digit year is always placed in 2000 to 2099. For example, "991231"
				// becomes 2099-12-31, never 1999.
				return new Date(2000 + int.Parse(s.Substring(0, 2)), int.Parse(s.Substring(2, 2)), int.Parse(s.Substring(4, 2)));
			}
			catch
			{
				throw new BadValuePredefinedException(Error.BAD_VALUE_DATE);
			}
		}

		//	<summary>
		//	Converts a String in the format yyMMdd to date.
		//		If can't convert return defaultValue.
		//	</summary>
		//
		public static Date DateFromCompactShortString(String s, Date defaultValue)
		{
			try
			{
				return DateFromCompactShortString(s);
			}
			catch {}
			return defaultValue;
		}

		#endregion Compact date


		#region Numbers

		//	<summary>
		//	Converts a String to a short value.
		//	</summary>
		//
		public static Int16 ShortFromString(String s)
		{
			try
			{
				// Parsed with the current culture and default integer style. Overflow, null and
				// empty input all become BAD_VALUE_NUMBER.
				return Int16.Parse(s);
			}
			catch
			{
				throw new BadValuePredefinedException(Error.BAD_VALUE_NUMBER);
			}
		}

		//	<summary>
		//	Converts a String to a short value.
		//		If can't convert return defaultValue.
		//	</summary>
		//
		public static Int16 ShortFromString(String s, Int16 defaultValue)
		{
			try
			{
				// Any failure, including overflow or null, returns defaultValue.
				return Int16.Parse(s);
			}
			catch {}
			return defaultValue;
		}

		//	<summary>
		//	Converts a String to an integer value.
		//	</summary>
		//
		public static Int32 IntegerFromString(String s)
		{
			try
			{
				return Int32.Parse(s);
			}
			catch
			{
				throw new BadValuePredefinedException(Error.BAD_VALUE_NUMBER);
			}
		}

		//	<summary>
		//	Converts a String to an integer value.
		//		If can't convert return defaultValue.
		//	</summary>
		//
		public static Int32 IntegerFromString(String s, Int32 defaultValue)
		{
			try
			{
				return Int32.Parse(s);
			}
			catch {}
			return defaultValue;
		}

		//	<summary>
		//	Converts a String to a long value.
		//	</summary>
		//
		public static Int64 LongFromString(String s)
		{
			try
			{
				return Int64.Parse(s);
			}
			catch
			{
				throw new BadValuePredefinedException(Error.BAD_VALUE_NUMBER);
			}
		}

		//	<summary>
		//	Converts a String to a long value.
		//		If can't convert return defaultValue.
		//	</summary>
		//
		public static Int64 LongFromString(String s, Int64 defaultValue)
		{
			try
			{
				return Int64.Parse(s);
			}
			catch {}
			return defaultValue;
		}

		//	<summary>
		//	Converts a String to a float value.
		//	</summary>
		//
		public static float FloatFromString(String s)
		{
			// The value is narrowed from double. A double outside the float range becomes infinity
			// rather than failing.
			return (float)DoubleFromString(s);
		}

		//	<summary>
		//	Converts a String to a float value.
		//		If can't convert return defaultValue.
		//	</summary>
		//
		public static float FloatFromString(String s, float defaultValue)
		{
			return (float)DoubleFromString(s, defaultValue);
		}

		//	<summary>
		//	Converts a String to a double value.
		//	</summary>
		//
		public static double DoubleFromString(String s)
		{
			try
			{
				// Only one of the two rewrites runs. In a culture whose decimal separator is ",",
				// every "." becomes ",". In a "." culture, every "," becomes ".". For example,
				// "1.234,5" in a "," culture becomes "1,234,5", which then fails to parse.
				if (System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator != "."
					&& s.Contains(".")) {
					s = s.Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
				}
				else if (System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator != ","
					&& s.Contains(",")) {
					s = s.Replace(",", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
				}
				// The apostrophe is removed as the Swiss group separator, so "1'234.50" reads as
				// 1234.5 in a "." culture.
				if (s.Contains("'"))
				{
					s = s.Replace("'", String.Empty);
				}
				// double.Parse uses the current culture, which is why the separator was rewritten
				// to that culture's form above.
				return double.Parse(s);
			}
			catch
			{
				throw new BadValuePredefinedException(Error.BAD_VALUE_NUMBER);
			}
		}

		//	<summary>
		//	Converts a String to a double value.
		//		If can't convert return defaultValue.
		//	</summary>
		//
		public static double DoubleFromString(String s, double defaultValue)
		{
			try
			{
				return DoubleFromString(s);
			}
			catch {}
			return defaultValue;
		}

		//	<summary>
		//	Converts a String to a decimal value.
		//	</summary>
		//
		public static decimal DecimalFromString(String s)
		{
			try
			{
				// Same separator rewriting as DoubleFromString. The two must stay in step so that
				// float, double and decimal accept the same text.
				if (System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator != "."
					&& s.Contains(".")) {
					s = s.Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
				}
				else if (System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator != ","
					&& s.Contains(",")) {
					s = s.Replace(",", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
				}
				if (s.Contains("'"))
				{
					s = s.Replace("'", String.Empty);
				}
				return decimal.Parse(s);
			}
			catch
			{
				throw new BadValuePredefinedException(Error.BAD_VALUE_NUMBER);
			}
		}

		//	<summary>
		//	Converts a String to a decimal value.
		//		If can't convert return defaultValue.
		//	</summary>
		//
		public static decimal DecimalFromString(String s, decimal defaultValue)
		{
			try
			{
				return DecimalFromString(s);
			}
			catch {}
			return defaultValue;
		}
		#endregion


		//	<summary>
		//	Converts a String to a bool value.
		//	</summary>
		//
		public static bool BooleanFromString(String s)
		{
			// Any text other than "0" after trimming is true, including "false" or "no". Empty or
			// blank text is false. A null s throws.
			if (!s.Trim().Equals("0") && s.Trim().Length !=0)
			{
				return true;
			}else
			{
				return false;
			}
		}

		#endregion From String to value


		#region Null values

		#region Get (only for C# use)

		//	<summary>
		//	Null value of the type string.
		//	</summary>
		//
		public static String StringNull
		{
			// Strings use a real null reference as their null marker, unlike the numeric types,
			// which use a sentinel value.
			get { return null; }
		}

		//	<summary>
		//	Null value of the type Date.
		//	</summary>
		//
		public static Date DateNull
		{
			get { return Date.Null; }
		}

		//	<summary>
		//	Null value of the type Time.
		//	</summary>
		//
		public static Time TimeNull
		{
			get { return Time.Null; }
		}

		//	<summary>
		//	Null value of the type DateTime.
		//	</summary>
		//
		public static DateTime DateTimeNull
		{
			get { return dateTimeNull; }
		}

		//	<summary>
		//	Null value of the type float.
		//	</summary>
		//
		public static float FloatNull
		{
			// NaN is the marker, so it can only be detected with IsNull or float.IsNaN. An ==
			// comparison with FloatNull is always false.
			get { return float.NaN; }
		}

		//	<summary>
		//	Null value of the type double.
		//	</summary>
		//
		public static double DoubleNull
		{
			// Same rule as FloatNull: compare with double.IsNaN, never with ==.
			get { return double.NaN; }
		}

		//	<summary>
		//	Null value of the type decimal.
		//	</summary>
		//
		public static decimal DecimalNull
		{
			get { return decimalNull; }
			// The setter changes a process-wide marker. Values stored under the old marker stop
			// being recognized by IsNull afterwards.
			set { decimalNull = value; }
		}
		//	<summary>
		//	Null value of the type char.
		//	</summary>
		//
		public static char CharNull
		{
			get { return charNull; }
			set { charNull = value; }
		}

		//	<summary>
		//	Null value of the type short.
		//	</summary>
		//
		public static Int16 ShortNull
		{
			get { return shortNull; }
			set { shortNull = value; }
		}

		//	<summary>
		//	Null value of the type integer.
		//	</summary>
		//
		public static Int32 IntegerNull
		{
			get { return intNull; }
			set { intNull = value; }
		}

		//	<summary>
		//	Null value of the type Int64.
		//	</summary>
		//
		public static Int64 LongNull
		{
			get { return longNull; }
			set { longNull = value; }
		}

		//	<summary>
		//	Null value of the type byte.
		//	</summary>
		//
		public static byte ByteNull
		{
			get { return byteNull; }
			set { byteNull = value; }
		}

		#endregion Get (only for C# use)


		#region IsNull

		//	<summary>
		//	Returns if a value is null.
		//	</summary>
		//
		public static bool IsNull(object val)
		{
			return val == null;
		}

		//	<summary>
		//	Returns if a value is null.
		//	</summary>
		//
		public static bool IsNull(Date val)
		{
			// A null reference and a Date whose own IsNull is set both count as null.
			return val == null || val.IsNull;
		}

		//	<summary>
		//	Returns if a value is null.
		//	</summary>
		//
		public static bool IsNull(Time val)
		{
			return val == null || val.IsNull;
		}

		//	<summary>
		//	Returns if a value is null.
		//	</summary>
		//
		public static bool IsNull(DateTime val)
		{
			// DateTime.MinValue, 0001-01-01 00:00:00, is the null marker. A genuine value at that
			// instant cannot be told apart from null.
			return val.Equals(dateTimeNull);
		}

		//	<summary>
		//	Returns if a value is null.
		//	</summary>
		//
		public static bool IsNull(float val)
		{
			return float.IsNaN(val);
		}

		//	<summary>
		//	Returns if a value is null.
		//	</summary>
		//
		public static bool IsNull(double val)
		{
			return double.IsNaN(val);
		}

		//	<summary>
		//	Returns if a value is null.
		//	</summary>
		//
		public static bool IsNull(decimal val)
		{
			// decimal.MinValue is the default marker. Because the marker is settable, this
			// comparison depends on the current DecimalNull value.
			return val.Equals(decimalNull);
		}
		//	<summary>
		//	Returns if a value is null.
		//	</summary>
		//
		public static bool IsNull(char val)
		{
			return val == charNull;
		}

		//	<summary>
		//	Returns if a value is null.
		//	</summary>
		//
		public static bool IsNull(Int16 val)
		{
			// Int16.MinValue by default, so -32768 cannot be stored as a real value.
			return val == shortNull;
		}

		//	<summary>
		//	Returns if a value is null.
		//	</summary>
		//
		public static bool IsNull(Int32 val)
		{
			// Int32.MinValue by default, so that value cannot be stored as a real value.
			return val == intNull;
		}

		//	<summary>
		//	Returns if a value is null.
		//	</summary>
		//
		public static bool IsNull(Int64 val)
		{
			return val == longNull;
		}

		//	<summary>
		//	Returns if a value is null.
		//	</summary>
		//
		public static bool IsNull(byte val)
		{
			// byte.MaxValue by default, so 255 cannot be stored as a real value.
			return val == byteNull;
		}

		#endregion IsNull

		#endregion Null values


		#region Functions to format an object to a string

		//	<summary>
		//	Returns a string in single quotes.
		//	</summary>
		//
		public static string Quotes(String val)
		{
			// Embedded single quotes are doubled, so O'Neil becomes 'O''Neil'. A null val throws.
			if (val.IndexOf("'") >= 0)
			{
				return "'" + val.Replace("'", "''") + "'";
			}
			return "'" + val + "'";
		}

		#region Date

		//	<summary>
		//	Returns "null" or the date formatted by ShortDatePattern property.
		//	</summary>
		//
		public static string FormatDate(Date date)
		{
			// A null date is written as the literal text "null", not an empty string.
			return date.IsNull
				? NULL
				: FormatDateIntern(date.DateTime);
		}

		//	<summary>
		//	Returns "null" or the date formatted by ShortDatePattern property.
		//	</summary>
		//
		public static string FormatDate(DateTime dateTime)
		{
			return IsNull(dateTime)
				? NULL
				: dateTime.ToString(ShortDatePattern);
		}

		//	<summary>
		//	Returns "null" or the date formatted by VeryShortDatePattern property.
		//	</summary>
		//
		public static string FormatDateShort(Date date)
		{
			return date.IsNull
				? NULL
				: FormatDateShortIntern(date.DateTime);
		}

		//	<summary>
		//	Returns "null" or the date formatted by VeryShortDatePattern property.
		//	</summary>
		//
		public static string FormatDateShort(DateTime dateTime)
		{
			return IsNull(dateTime)
				? NULL
				: dateTime.ToString(VeryShortDatePattern);
		}

		//	<summary>
		//	Returns "null" or the date formatted by LongDatePattern property.
		//	</summary>
		//
		public static string FormatDateLong(Date date)
		{
			return date.IsNull
				? NULL
				: FormatDateLongIntern(date.DateTime);
		}

		//	<summary>
		//	Returns "null" or the date formatted by LongDatePattern property.
		//	</summary>
		//
		public static string FormatDateLong(DateTime dateTime)
		{
			return IsNull(dateTime)
				? NULL
				: dateTime.ToString(LongDatePattern);
		}

		//	<summary>
		//	Returns "null" or the date formatted as yyyyMMdd.
		//	</summary>
		//
		public static string FormatDateCompact(Date date)
		{
			return date.IsNull
				? NULL
				: FormatDateCompact(date.DateTime);
		}

		//	<summary>
		//	Returns "null" or the date formatted as yyyyMMdd.
		//	</summary>
		//
		public static string FormatDateCompact(DateTime dateTime)
		{
			return IsNull(dateTime)
				? NULL
				: dateTime.ToString("yyyyMMdd");
		}

		//	<summary>
		//	Returns "null" or the date formatted as yyMMdd.
		//	</summary>
		//
		public static string FormatDateCompactShort(Date date)
		{
			return date.IsNull
				? NULL
				: FormatDateCompactShort(date.DateTime);
		}

		//	<summary>
		//	Returns "null" or the date formatted as yyMMdd.
		//	</summary>
		//
		public static string FormatDateCompactShort(DateTime dateTime)
		{
			return IsNull(dateTime)
				? NULL
				: dateTime.ToString("yyMMdd");
		}

		#endregion Date


		#region Time

		//	<summary>
		//	Returns "null" or the time formatted by LongTimePattern property.
		//	</summary>
		//
		public static string FormatTime(Time time)
		{
			if (time.IsNull)
			{
				return NULL;
			}
			// Time.Midnight is written as "24:00:00" so it reads back through the TimeFromString
			// fallback and is not confused with 00:00:00.
			if (time.IsMidnight)
			{
				return "24:00:00";
			}
			return FormatTimeIntern(time.DateTime);
		}

		//	<summary>
		//	Returns "null" or the time formatted by LongTimePattern property.
		//	</summary>
		//
		public static string FormatTime(DateTime dateTime)
		{
			return IsNull(dateTime)
				? NULL
				: dateTime.ToString(LongTimePattern);
		}

		//	<summary>
		//	Returns "null" or the time formatted by ShortTimePattern property.
		//	</summary>
		//
		public static string FormatTimeShort(Time time)
		{
			if (time.IsNull)
			{
				return NULL;
			}
			// Written as "24:00" for the same round trip through TimeFromString.
			if (time.IsMidnight)
			{
				return Time.MIDNIGHT;
			}
			return FormatTimeShortIntern(time.DateTime);
		}

		//	<summary>
		//	Returns "null" or the time formatted by ShortTimePattern property.
		//	</summary>
		//
		public static string FormatTimeShort(DateTime dateTime)
		{
			return IsNull(dateTime)
				? NULL
				: dateTime.ToString(ShortTimePattern);
		}

		//	<summary>
		//	Returns "null" or the time formatted as HHmmss.
		//	</summary>
		//
		public static string FormatTimeCompact(Time time)
		{
			// Unlike FormatTime, midnight has no "24" form here and is formatted by its DateTime
			// value.
			return time.IsNull
				? NULL
				: time.DateTime.ToString("HHmmss");
		}

		//	<summary>
		//	Returns "null" or the time formatted as HHmmss.
		//	</summary>
		//
		public static string FormatTimeCompact(DateTime dateTime)
		{
			return IsNull(dateTime)
				? NULL
				: dateTime.ToString("HHmmss");
		}

		//	<summary>
		//	Returns "null" or the time formatted as HHmm.
		//	</summary>
		//
		public static string FormatTimeCompactShort(Time time)
		{
			return time.IsNull
				? NULL
				: time.DateTime.ToString("HHmm");
		}

		//	<summary>
		//	Returns "null" or the time formatted as HHmm.
		//	</summary>
		//
		public static string FormatTimeCompactShort(DateTime dateTime)
		{
			return IsNull(dateTime)
				? NULL
				: dateTime.ToString("HHmm");
		}

		#endregion Time


		#region DateTime

		//	<summary>
		//	Returns "null" or the timestamp formatted by ShortDatePattern, a separator and LongTimePattern property.
		//	</summary>
		//
		public static string FormatDateTime(DateTime dateTime)
		{
			return IsNull(dateTime)
				? NULL
				: FormatDateTimeIntern(dateTime, dateTimeSeparator);
		}

		//	<summary>
		//	Returns "null" or the timestamp formatted by ShortDatePattern, the given separator and LongTimePattern property.
		//	</summary>
		//
		public static string FormatDateTime(DateTime dateTime, String separator)
		{
			return IsNull(dateTime)
				? NULL
				: FormatDateIntern(dateTime) + separator + FormatTimeIntern(dateTime);
		}

		//	<summary>
		//	Returns "null" or the timestamp formatted by VeryShortDatePattern, a separator and ShortTimePattern property.
		//	</summary>
		//
		public static string FormatDateTimeShort(DateTime dateTime)
		{
			return IsNull(dateTime)
				? NULL
				: FormatDateTimeShortIntern(dateTime, dateTimeSeparator);
		}

		//	<summary>
		//	Returns "null" or the timestamp formatted by VeryShortDatePattern, the given separator and ShortTimePattern property.
		//	</summary>
		//
		public static string FormatDateTimeShort(DateTime dateTime, string separator)
		{
			return IsNull(dateTime)
				? NULL
				: FormatDateShortIntern(dateTime) + separator + FormatTimeShortIntern(dateTime);
		}

		//	<summary>
		//	Converts DateTime dateTime to a string of the format yyyyMMddHHmmss
		//	</summary>
		//
		public static string FormatDateTimeCompact(System.DateTime dateTime)
		{
			return IsNull(dateTime)
				? NULL
				: dateTime.ToString("yyyyMMddHHmmss");
		}

		//	<summary>
		//	Converts DateTime dateTime to a string of the format yyMMddHHmm
		//	</summary>
		//
		public static string FormatDateTimeCompactShort(System.DateTime dateTime)
		{
			return IsNull(dateTime)
				? NULL
				: dateTime.ToString("yyMMddHHmm");
		}

		#endregion DateTime

		#region Numbers

		//	<summary>
		//	Returns a String formatted with IntegerGroupSeparator format.
		//	</summary>
		//
		public static String FormatGroupSeparator(Int16 val)
		{
			return FormatGroupSeparator((Int64)val);
		}

		//	<summary>
		//	Returns a String formatted with IntegerGroupSeparator format.
		//	</summary>
		//
		public static String FormatGroupSeparator(Int32 val)
		{
			return FormatGroupSeparator((Int64)val);
		}

		//	<summary>
		//	Returns a String formatted with IntegerGroupSeparator format.
		//	</summary>
		//
		public static String FormatGroupSeparator(Int64 val)
		{
			// "N" uses integerProvider with 0 decimal digits and an apostrophe group separator.
			// For example, 1234567 becomes "1'234'567".
			return val.ToString("N", integerProvider);
		}

		//	<summary>
		//	Returns a String formatted with DecimalGroupSeparator format.
		//	</summary>
		//
		public static String FormatGroupSeparator(decimal val)
		{
			// Formatted with two decimal digits, an apostrophe for groups and the culture decimal
			// separator captured at startup. For example, 1234.5 becomes "1'234.50" when that
			// separator is ".".
			return val.ToString("N", decimalProvider);
		}

		//	<summary>
		//	Returns a String formatted with DecimalGroupSeparator format.
		//	</summary>
		//
		public static String FormatGroupSeparator(float val)
		{
			return val.ToString("N", decimalProvider);
		}

		//	<summary>
		//	Returns a String formatted with DecimalGroupSeparator format.
		//	</summary>
		//
		public static String FormatGroupSeparator(double val)
		{
			return val.ToString("N", decimalProvider);
		}

		//	<summary>
		//	Returns a String formatted Currency.
		//	</summary>
		//
		public static String FormatCurrency(float val)
		{
			// A null symbol makes the final overload use "Fr.". This differs from the
			// decimalDigits-only overloads, which pass decimalProvider.CurrencySymbol.
			return FormatCurrency(val, decimalProvider.CurrencyDecimalDigits, null);
		}

		//	<summary>
		//	Returns a String formatted Currency.
		//	</summary>
		//
		public static String FormatCurrency(float val, String currencySymbol)
		{
			return FormatCurrency(val, decimalProvider.CurrencyDecimalDigits, currencySymbol);
		}

		//	<summary>
		//	Returns a String formatted Currency.
		//	</summary>
		//
		public static String FormatCurrency(float val, int decimalDigits)
		{
			return FormatCurrency(val, decimalDigits, decimalProvider.CurrencySymbol);
		}

		//	<summary>
		//	Returns a String formatted Currency.
		//	</summary>
		//
		public static String FormatCurrency(float val, int decimalDigits, String currencySymbol)
		{
			return FormatCurrency((double)val, decimalDigits, currencySymbol);
		}

		//	<summary>
		//	Returns a String formatted Currency.
		//	</summary>
		//
		public static String FormatCurrency(double val)
		{
			return FormatCurrency(val, decimalProvider.CurrencyDecimalDigits, null);
		}

		//	<summary>
		//	Returns a String formatted Currency.
		//	</summary>
		//
		public static String FormatCurrency(double val, String currencySymbol)
		{
			return FormatCurrency(val, decimalProvider.CurrencyDecimalDigits, currencySymbol);
		}

		//	<summary>
		//	Returns a String formatted Currency.
		//	</summary>
		//
		public static String FormatCurrency(double val, int decimalDigits)
		{
			return FormatCurrency(val, decimalDigits, decimalProvider.CurrencySymbol);
		}

		//	<summary>
		//	Returns a String formatted Currency.
		//	</summary>
		//
		public static string FormatCurrency(double val, int decimalDigits, String currencySymbol)
		{
			// A new provider is built on every call so the chosen symbol and digit count never
			// change the shared decimalProvider. Currency pattern and negative form come from the
			// new provider's defaults.
			NumberFormatInfo provider = new NumberFormatInfo();
			provider.CurrencySymbol = currencySymbol != null ? currencySymbol : "Fr.";
			provider.CurrencyGroupSeparator = decimalProvider.CurrencyGroupSeparator;
			provider.CurrencyDecimalSeparator = decimalProvider.CurrencyDecimalSeparator;
			provider.CurrencyDecimalDigits = decimalDigits;
			return val.ToString("C", provider);
		}

		//	<summary>
		//	Returns a String formatted Currency.
		//	</summary>
		//
		public static String FormatCurrency(decimal val)
		{
			return FormatCurrency(val, decimalProvider.CurrencyDecimalDigits, null);
		}

		//	<summary>
		//	Returns a String formatted Currency.
		//	</summary>
		//
		public static String FormatCurrency(decimal val, String currencySymbol)
		{
			return FormatCurrency(val, decimalProvider.CurrencyDecimalDigits, currencySymbol);
		}

		//	<summary>
		//	Returns a String formatted Currency.
		//	</summary>
		//
		public static String FormatCurrency(decimal val, int decimalDigits)
		{
			return FormatCurrency(val, decimalDigits, decimalProvider.CurrencySymbol);
		}

		//	<summary>
		//	Returns a String formatted Currency.
		//	</summary>
		//
		public static string FormatCurrency(decimal val, int decimalDigits, String currencySymbol)
		{
			// Converting to double can lose precision for decimals with more than about 15
			// significant digits.
			return FormatCurrency((double)val, decimalDigits, currencySymbol);
		}

		//	<summary>
		//	Returns a String formatted Decimal. without Group Separator.
		//	</summary>
		//
		public static string FormatDecimal(decimal val)
		{
			// The output always uses "." as the decimal point and has no group separator, whatever
			// the current culture.
			if (System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator != ".")
			{
				return val.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".");
			}
			return val.ToString();
		}

		#endregion Numbers

		#endregion Functions to format an object to a string


		//	<summary>
		//	The function returns the upper rounded timestamp which will be allotted to a rastered tabel.
		//	</summary>
		//
		public static DateTime RoundUpper(DateTime timstp, int minutesToRound)
		{
			int round = 0;
			// Rounds up to the next multiple of minutesToRound within the hour and drops seconds.
			// For example, with 15, 10:07 becomes 10:22, 22 % 15 = 7, giving 10:15. Likewise 10:52
			// becomes 11:07, then 11:00. A time already on a multiple keeps its minute. A
			// minutesToRound of 0 throws DivideByZeroException.
			if (timstp.Minute % minutesToRound != 0)
			{
				// Adding the full step before subtracting the remainder lets hour and day
				// rollovers go through DateTime arithmetic.
				timstp = timstp.AddMinutes(minutesToRound);
				round = timstp.Minute % minutesToRound;
			}
			return new DateTime(
				timstp.Year, timstp.Month, timstp.Day, timstp.Hour, timstp.Minute - round, 0);
		}

		//	<summary>
		//	The function returns the timestamp if validated.
		//	</summary>
		//
		public static DateTime DateTimeWithCheck(String valTimstp)
		{
			return DateTimeWithCheck(DateTimeFromString(valTimstp));
		}

		//	<summary>
		//	The function returns the timestamp if validated.
		//	</summary>
		//
		public static DateTime DateTimeWithCheck(DateTime timstp)
		{
			// Timestamps from the year 2000 through 2050-12-31 23:59 pass. Anything outside passes
			// only if its date part equals Date.MaxValue.
			if (timstp.Year < 2000 || timstp > MaxSmallValue)
			{
				if (new Date(timstp) != Date.MaxValue)
				{
					throw new BadValueException();
				}
			}
			return timstp;
		}

		//	<summary>
		//	Removes duplicates in a sorted BusinessObjectList.
		//	</summary>
		//
		public static void PurgeDuplicate(BusinessObjectList list)
		{
			// A null list throws ArgumentException rather than ArgumentNullException, like every
			// other list check in this class.
			if (list == null)
			{
				throw new ArgumentException(msgNotNull, "list");
			}
			if (list.Count > 0)
			{
				BusinessObjectListDictionary dictionaryDuplicate = new BusinessObjectListDictionary();
				// The loop runs backwards so RemoveAt never shifts entries not yet visited. As a
				// result, the last occurrence of each duplicate is kept and earlier ones are
				// removed. Duplicates are detected as BusinessObjectListDictionary judges them, so
				// the list need not be sorted for this loop to work.
				for (int i = list.Count - 1; i >= 0; i--)
				{
					if (dictionaryDuplicate.Contains(list[i]))
					{
						list.RemoveAt(i);
					} else
					{
						dictionaryDuplicate.Add(list[i]);
					}
				}
			}
		}

		//	<summary>
		//	Concatenates a list of dates, separated by commas.
		//	</summary>
		//
		public static string ConcatenateDates(System.Collections.Generic.List<Date> dates)
		{
			if (dates == null)
			{
				throw new ArgumentException(msgNotNull, "dates");
			}
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (Date date in dates)
			{
				if (sb.Length > 0)
				{
					sb.Append(",");
				}
				// Each date is written in ISO form, yyyy-MM-dd, independent of the configured
				// patterns. An empty list gives an empty string.
				sb.Append(date.DateTime.ToString("yyyy-MM-dd"));
			}
			return sb.ToString();
		}

		//	<summary>
		//	Concatenates a list of dates, separated by commas.
		//	</summary>
		//
		public static string ConcatenateDateTimes(System.Collections.Generic.List<DateTime> dateTimes)
		{
			if (dateTimes == null)
			{
				throw new ArgumentException(msgNotNull, "dateTimes");
			}
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (DateTime dateTime in dateTimes)
			{
				if (sb.Length > 0)
				{
					sb.Append(",");
				}
				// Only the date part is written, so timestamps on the same day produce repeated
				// entries.
				sb.Append(dateTime.ToString("yyyy-MM-dd"));
			}
			return sb.ToString();
		}

		//	<summary>
		//	Concatenates Ids in a BusinessObjectList, separeted by commas.
		//	</summary>
		//
		public static string ConcatenateIds(BusinessObjectList list)
		{
			return Concatenate(ArrayIds(list));
		}

		//	<summary>
		//	Concatenates Ids in a collection, separeted by commas.
		//	</summary>
		//
		public static string ConcatenateIds(ICollection list)
		{
			if (list == null)
			{
				throw new ArgumentException(msgNotNull, "list");
			}
			System.Collections.Generic.List<int> integers = new System.Collections.Generic.List<int>();
			foreach (object obj in list)
			{
				// Elements that are not BusinessXmlObject are silently skipped rather than
				// rejected.
				if (obj is BusinessXmlObject) {
					integers.Add(((BusinessXmlObject)obj).Id);
				}
			}
			return Concatenate(integers);
		}

		//	<summary>
		//	Concatenates Ids in a BusinessObjectList, separated by commas.
		//		Only distinct occurrences.
		//	</summary>
		//
		public static string ConcatenateNoDuplicateIds(BusinessObjectList list)
		{
			return Concatenate(ArrayNoDuplicateIds(list));
		}

		//	<summary>
		//	Concatenates Ids in a collection, separated by commas.
		//		Only distinct occurrences.
		//	</summary>
		//
		public static string ConcatenateNoDuplicateIds(ICollection list)
		{
			return Concatenate(ArrayNoDuplicateIds(list));
		}

		//	<summary>
		//	Concatenates integers, separeted by commas.
		//	</summary>
		//
		public static string Concatenate(Int32[] integers)
		{
			if (integers == null)
			{
				throw new ArgumentException(msgNotNull, "integers");
			}
			// An empty array gives an empty string. For example, {3, 5, 8} gives "3,5,8" with no
			// spaces.
			if (integers.Length == 0)
			{
				return string.Empty;
			}
			if (integers.Length == 1)
			{
				return integers[0].ToString();
			}
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < integers.Length; i++)
			{
				if (sb.Length > 0)
				{
					sb.Append(",");
				}
				sb.Append(integers[i]);
			}
			return sb.ToString();
		}

		//	<summary>
		//	Concatenates integers, separeted by commas.
		//	</summary>
		//
		public static string Concatenate(System.Collections.Generic.List<int> integers)
		{
			if (integers == null) {
				throw new ArgumentException(msgNotNull, "integers");
			}
			return Concatenate(integers.ToArray());
		}
		#region Functions to create a array of a list


		//	<summary>
		//	Splits a string separeted by commas into an array.
		//	</summary>
		//
		public static Int32[] ArrayInteger(String delimited)
		{
			// Null or empty input gives an empty array, mirroring what Concatenate returns for no
			// ids.
			if (String.IsNullOrEmpty(delimited))
			{
				return new Int32[0];
			}
			string[] sintegers = delimited.Split(',');
			int[] integers = new int[sintegers.Length];
			for (int i = 0; i < sintegers.Length; i++)
			{
				// Each item must parse as an int. Surrounding whitespace is tolerated by
				// int.Parse, but an empty item from ",," throws.
				integers[i] = int.Parse(sintegers[i]);
			}
			return integers;
		}

		//	<summary>
		//	Returns an array of Ids from a BusinessObjectList.
		//	</summary>
		//
		public static Int32[] ArrayIds(BusinessObjectList list)
		{
			if (list == null)
			{
				throw new ArgumentException(msgNotNull, "list");
			}
			int[] integers = new int[list.Count];
			for (int i = 0; i < integers.Length; i++)
			{
				integers[i] = list[i].Id;
			}
			return integers;
		}

		//	<summary>
		//	Returns an aray of Ids from a collection.
		//	</summary>
		//
		public static Int32[] ArrayIds(System.Collections.ICollection list)
		{
			if (list == null)
			{
				throw new ArgumentException(msgNotNull, "list");
			}
			System.Collections.Generic.List<int> integers = new System.Collections.Generic.List<int>();

			foreach (object obj in list)
			{
				if (obj is BusinessXmlObject) {
					integers.Add(((BusinessXmlObject)obj).Id);
				}
			}
			return integers.ToArray();
		}

		//	<summary>
		//	Returns an array of Ids from a BusinessObjectList.
		//		Only distinct occurrences.
		//	</summary>
		//
		public static Int32[] ArrayNoDuplicateIds(BusinessObjectList list)
		{
			if (list == null)
			{
				throw new ArgumentException(msgNotNull, "list");
			}
			// The list is copied first so that the caller's list is not changed by PurgeDuplicate.
			BusinessObjectList listDuplicate = new BusinessObjectList(list);
			PurgeDuplicate(listDuplicate);
			return ArrayIds(listDuplicate);
		}

		//	<summary>
		//	Returns an array of Ids from a collection, containing XmlBusinessObject objects.
		//		Only distinct occurrences.
		//	</summary>
		//
		public static Int32[] ArrayNoDuplicateIds(System.Collections.ICollection list)
		{
			if (list == null)
			{
				throw new ArgumentException(msgNotNull, "list");
			}
			// Only BusinessXmlObject elements are collected; other elements are dropped before
			// duplicates are removed.
			BusinessObjectList listObjects = new BusinessObjectList();
			foreach (object obj in list)
			{
				if (obj is BusinessXmlObject) {
					listObjects.Add((BusinessXmlObject)obj);
				}
			}
			PurgeDuplicate(listObjects);
			return ArrayIds(listObjects);
		}

		//	<summary>
		//	Returns an array of Ids from a List<int>.
		//	</summary>
		//
		public static Int32[] ArrayIntegerIds(System.Collections.Generic.List<int> listIntegers) {
			if (listIntegers == null) {
				throw new ArgumentException(msgNotNull, "listIntegers");
			}
			return listIntegers.ToArray();
		}
		#endregion
		#region Functions to get Weekdays to tzxt in correct languages

		//	<summary>
		//	Returns in the correct language text the weekday from the date.
		//	</summary>
		//
		public static String DayText(Date date, String lang)
		{
			return DayText(date.DayOfWeek, lang);
		}

		//	<summary>
		//	Returns in the correct language text the day.
		//	</summary>
		//
		public static String DayText(DayOfWeek day, String lang)
		{
			// Any value not matched above, including out-of-range casts, falls through to
			// "Sunday". The key, not the English text, is what Tool.Text receives.
			return Tool.Text
				((day == DayOfWeek.Monday) ? "Monday" :
				(day == DayOfWeek.Tuesday) ? "Tuesday" :
				(day == DayOfWeek.Wednesday) ? "Wednesday" :
				(day == DayOfWeek.Thursday) ? "Thursday" :
				(day == DayOfWeek.Friday) ? "Friday" :
				(day == DayOfWeek.Saturday) ? "Saturday" :
				"Sunday", lang);
		}

		//	<summary>
		//	Returns in the correct language text the short weekday from the date.
		//	</summary>
		//
		public static String DayTextShort(Date date, String lang)
		{
			return DayTextShort(date.DayOfWeek, lang);
		}

		//	<summary>
		//	Returns in the correct language text the short day.
		//	</summary>
		//
		public static String DayTextShort(DayOfWeek day, String lang)
		{
			// Same fall-through to Sunday as DayText, using the "Short" keys.
			return Tool.Text
				((day == DayOfWeek.Monday) ? "MondayShort" :
				(day == DayOfWeek.Tuesday) ? "TuesdayShort" :
				(day == DayOfWeek.Wednesday) ? "WednesdayShort" :
				(day == DayOfWeek.Thursday) ? "ThursdayShort" :
				(day == DayOfWeek.Friday) ? "FridayShort" :
				(day == DayOfWeek.Saturday) ? "SaturdayShort" :
				"SundayShort", lang);
		}
		#endregion

		#region Functions to get Month to tzxt in correct languages

		//	<summary>
		//	Returns in the correct language text the month from the date.
		//	</summary>
		//
		public static String MonthText(Date date, String lang)
		{
			return MonthText(date.Month, lang);
		}

		//	<summary>
		//	Returns in the correct language text the month.
		//	</summary>
		//
		public static String MonthText(int month, String lang)
		{
			string text;

			switch (month) {
				case 1:  text = "January"; break;
				case 2:  text = "February"; break;
				case 3:  text = "March"; break;
				case 4:  text = "April"; break;
				case 5:  text = "May"; break;
				case 6:  text = "June"; break;
				case 7:  text = "July"; break;
				case 8:  text = "August"; break;
				case 9:  text = "September"; break;
				case 10:  text = "October"; break;
				case 11:  text = "November"; break;
				case 12:  text = "December"; break;
				// Months outside 1 to 12 throw rather than fall back to a default name.
				default: throw new ArgumentException("Must be between 1 and 12", "month");
			}

			return Tool.Text(text, lang);
		}
		#endregion

		#region Internal functions
		//	<summary>
		//	Concerts a DateTime to a String formatted by ShortDatePattern.
		//	</summary>
		//
		internal static string FormatDateIntern(DateTime dateTime)
		{
			return dateTime.ToString(ShortDatePattern);
		}

		//	<summary>
		//	Concerts a DateTime to a String formatted by VeryShortDatePattern.
		//	</summary>
		//
		internal static string FormatDateShortIntern(DateTime dateTime)
		{
			return dateTime.ToString(VeryShortDatePattern);
		}

		//	<summary>
		//	Concerts a DateTime to a String formatted by LongDatePattern.
		//	</summary>
		//
		internal static string FormatDateLongIntern(DateTime dateTime)
		{
			return dateTime.ToString(LongDatePattern);
		}

		//	<summary>
		//	Concerts a DateTime to a String formatted by LongTimePattern.
		//	</summary>
		//
		internal static string FormatTimeIntern(DateTime dateTime)
		{
			return dateTime.ToString(LongTimePattern);
		}

		//	<summary>
		//	Concerts a DateTime to a String formatted by ShortTimePattern.
		//	</summary>
		//
		internal static string FormatTimeShortIntern(DateTime dateTime)
		{
			return dateTime.ToString(ShortTimePattern);
		}

		//	<summary>
		//	Concerts a DateTime to a String formatted by ShortDatePattern and the parameter separator and LongTimePattern.
		//	</summary>
		//
		internal static string FormatDateTimeIntern(DateTime dateTime, String separator)
		{
			return dateTime.ToString(ShortDatePattern) + separator + dateTime.ToString(LongTimePattern);
		}

		//	<summary>
		//	Concerts a DateTime to a String formatted by VeryShortDatePattern and the parameter separator and ShortTimePattern.
		//	</summary>
		//
		internal static string FormatDateTimeShortIntern(DateTime dateTime, String separator)
		{
			return dateTime.ToString(VeryShortDatePattern) + separator + dateTime.ToString(ShortTimePattern);
		}
		#endregion



		/// <summary>
		/// The upper limit used by DateTimeWithCheck, 2050-12-31 23:59:00. It matches the 2050 year
		/// limit in DateWithCheck.
		/// </summary>
		private static DateTime maxSmallValue = new DateTime
			(2050, 12, 31, 23, 59, 0);

		#region Null values

		/// <summary>
		/// Each marker takes a value at the edge of its type's range so that it rarely collides
		/// with real data. All except float, double and DateTime can be changed through their
		/// properties.
		/// </summary>
		private static short shortNull = Int16.MinValue;
		private static int intNull = Int32.MinValue;
		private static Int64 longNull = Int64.MinValue;
		private static byte byteNull = byte.MaxValue;
		private static decimal decimalNull = decimal.MinValue;
		private static char charNull = char.MaxValue;
		private static DateTime dateTimeNull = new DateTime(1, 1, 1, 0, 0, 0);

		#endregion Null values

		//	<summary>
		//	Message Null values.
		//	</summary>
		//
		private static string msgNotNull = "Cannot be null";

		#region Providers


		//	<summary>
		//	The separator used to separate the date and time.
		//	</summary>
		//
		internal static string dateTimeSeparator = " ";

		//	<summary>
		//	The very short date pattern property.
		//	</summary>
		//
		private static string veryShortDatePattern = "dd.MM.yy";


		//	<summary>
		//	The DateTime date time provider used to format the date values in the clients.
		//	</summary>
		//
		private static DateTimeFormatInfo dateTimeProvider = new DateTimeFormatInfo();

		//	<summary>
		//	The Integer number provider used to format the number values with group separator.
		//	</summary>
		//
		private static NumberFormatInfo integerProvider = new NumberFormatInfo();

		//	<summary>
		//	The Decimal number provider used to format the number values with group separator.
		//	</summary>
		//
		private static NumberFormatInfo decimalProvider = new NumberFormatInfo();

		//	<summary>
		//	Setting up the three providers.
		//	</summary>
		//
		static LibraryTool()
		{
			// These providers are static and shared by the whole process. Any setter on the
			// pattern or separator properties changes formatting and parsing for every caller.
			dateTimeProvider.LongDatePattern = "dd MMM yyyy";
			dateTimeProvider.ShortDatePattern = "dd.MM.yyyy";
			dateTimeProvider.LongTimePattern = "HH:mm:ss";
			dateTimeProvider.ShortTimePattern = "HH:mm";

			// The apostrophe is the group separator. The decimal separator is copied from the
			// current culture once, when the type is first used, and does not follow later culture
			// changes.
			integerProvider.CurrencyGroupSeparator = integerProvider.NumberGroupSeparator = "'";
			integerProvider.CurrencyDecimalSeparator = integerProvider.NumberDecimalSeparator
				= CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
			// Integers are formatted with no decimal places, so "N" never prints ".00" for them.
			integerProvider.CurrencyDecimalDigits = integerProvider.NumberDecimalDigits = 0;

			decimalProvider.CurrencyGroupSeparator = decimalProvider.NumberGroupSeparator = "'";
			decimalProvider.CurrencyDecimalSeparator = decimalProvider.NumberDecimalSeparator
				= CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
			// Decimal, float and double values are shown with two decimal places by default. This
			// digit count is also what the currency overloads use when none is given.
			decimalProvider.CurrencyDecimalDigits = decimalProvider.NumberDecimalDigits = 2;
		}

		#endregion
	}
}
