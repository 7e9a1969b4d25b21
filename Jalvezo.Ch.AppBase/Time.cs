using System;
using System.Security;
using System.Security.Cryptography;
using System.Globalization;
using System.Runtime.CompilerServices;
using Jalvezo.Ch.AppBase;

namespace Jalvezo.Ch.AppBase
{
	/// <summary>
	///		Represents a time of day.
	///		All members of this class is threadsafe.
	/// </summary>
	public sealed class Time : IComparable {

		#region Fields

		private const string NULL_STRING = "null";
		internal const string MIDNIGHT = "24:00";
		static private Time minValue;
		static private Time maxValue;
		static private Time nullValue;
		static private Time midnightValue;
		private DateTime time;
		private bool isNull;
		private bool isMidnight;

		#endregion Fields

		#region Constructors

		static Time() {
			minValue = new Time(0, 0, 0, 0);
			maxValue = new Time(23, 59, 59, 999);
			// A null argument can only bind to the private object overload, since DateTime and
			// long cannot take null.
			nullValue = new Time(null);
			// The midnight flag is private and set only here, so Time.Midnight, which hands out
			// copies of this instance, is the only value that carries it. Arithmetic results are
			// rebuilt from components and come back without the flag.
			midnightValue = new Time(0,0,0);
			midnightValue.isMidnight = true;
		}

		/// <summary>
		///		Constructs a Time object.
		/// </summary>
		public Time() {
			// This gives 00:00:00, which equals MinValue and is not null.
			this.time = new DateTime();
		}

		/// <summary>
		///		Constructs a Time object with the values of <i>hour</i>, <i>minute</i> and <i>second</i> specified.
		/// </summary>
		/// <param name="hour">The hours component of the time.</param>
		/// <param name="minute">The minutes component of the time.</param>
		/// <param name="second">The seconds component of the time.</param>
		public Time(int hour, int minute, int second) {
			// DateTime rejects an hour of 24, so 24:00 can only be reached through Time.Midnight.
			this.time = new DateTime(1, 1, 1, hour, minute, second);
		}

		/// <summary>
		///		Constructs a Time object with the values of <i>hour</i>, <i>minute</i>, <i>second</i> and <i>millisecond</i> specified.
		/// </summary>
		/// <param name="hour">The hours component of the time.</param>
		/// <param name="minute">The minutes component of the time.</param>
		/// <param name="second">The seconds component of the time.</param>
		/// <param name="millisecond">The milliseconds component of the time.</param>
		public Time(int hour, int minute, int second, int millisecond) {
			this.time = new DateTime(1, 1, 1, hour, minute, second, millisecond);
		}

		/// <summary>
		///		Constructs a Time object with the <i>ticks</i> specified.
		/// </summary>
		/// <param name="ticks">The ticks of the time.</param>
		public Time(long ticks) {
			// Unlike the other constructors, this one keeps the date part. Ticks of one day or
			// more give a date after 0001-01-01, and that date takes part in comparisons.
			this.time = new DateTime(ticks);
		}

		/// <summary>
		///		Constructs a Time object with the values of specified DateTime object.
		/// </summary>
		/// <param name="dateTime">A DateTime object.</param>
		public Time(DateTime dateTime) {
			if(LibraryTool.IsNull(dateTime)) {
				// This relies on nullValue, which the static constructor creates before any
				// instance can be built.
				this.time = Time.nullValue.time;
				this.isNull = true;				
			}
			else {
				// Only the time-of-day fields are kept, so the date and any ticks below one
				// millisecond are dropped.
				this.time = new DateTime(1, 1, 1, dateTime.Hour, dateTime.Minute, dateTime.Second, dateTime.Millisecond);
			}
		}

		private Time(object obj) {
			// A null Time keeps a stored value anyway. == and the ordering methods compare that
			// value and never read isNull.
			this.time = LibraryTool.DateTimeNull.Date;
			this.isNull = true;
		}

		#endregion Constructors

		#region Properties (StaticMembers)

		/// <summary>
		///		Represents the nullValue Time value.
		/// </summary>
		public static Time Null {
			get {
				return((Time)Time.nullValue.MemberwiseClone());
			}
		}

		/// <summary>
		///		Represents the smallest possible value of Time.
		/// </summary>
		public static Time MinValue {
			get {
				return((Time)Time.minValue.MemberwiseClone());
			}
		}

		/// <summary>
		///		Represents the largest possible value of Time.
		/// </summary>
		public static Time MaxValue {
			get {
				return((Time)Time.maxValue.MemberwiseClone());
			}
		}

		/// <summary>
		///		Represents "24:00"
		/// </summary>
		static public Time Midnight {
			get {
				return((Time)Time.midnightValue.MemberwiseClone());
			}
		}

		static public Time Now {
			get {
				DateTime dateTimeNow = DateTime.Now;
				// DateTime.Now is local time. Rebuilding from components drops the date and any
				// ticks below one millisecond.
				return(new Time(dateTimeNow.Hour, dateTimeNow.Minute, dateTimeNow.Second, dateTimeNow.Millisecond));
			}
		}

		#endregion Properties (StaticMembers)
		
		#region Properties

		/// <summary>
		///		Gets the value of a value indicating whether this is nullValue.
		/// </summary>
		public bool IsNull {
			get {
				return(this.isNull);
			}
		}

		/// <summary>
		///		Gets the value of a value indicating whether this is midnight.
		/// </summary>
		public bool IsMidnight {
			get {
				return(this.isMidnight);
			}
		}

		/// <summary>
		///		Gets the value of the underlying DateTime object.
		/// </summary>
		public DateTime DateTime {
			get {
				if(this.isNull) {
					// The date is always 0001-01-01, and Midnight returns 00:00 here.
					throw new NullReferenceException("DateTime isNull");
				}
				return(this.time);
			}
		}

		/// <summary>
		///		Gets the value of the hour component.
		/// </summary>
		public int Hour {
			get {
				if(this.isNull) {
					throw new NullReferenceException("Hour isNull");
				}
				// Midnight reports hour 0.
				return(this.time.Hour);
			}
		}

		/// <summary>
		///		Gets the value of the millisecond component.
		/// </summary>
		public int Millisecond {
			get {
				if(this.isNull) {
					throw new NullReferenceException("Millisecond isNull");
				}
				return(this.time.Millisecond);
			}
		}

		/// <summary>
		///		Gets the value of the minute component.
		/// </summary>
		public int Minute {
			get {
				if(this.isNull) {
					throw new NullReferenceException("Minute isNull");
				}
				return(this.time.Minute);
			}
		}

		/// <summary>
		///		Gets the value of the second component.
		/// </summary>
		public int Second {
			get {
				if(this.isNull) {
					throw new NullReferenceException("Second isNull");
				}
				return(this.time.Second);
			}
		}

		/// <summary>
		///		Gets or sets the value of ticks component.
		/// </summary>
		public long Ticks {
			get {
				if(this.isNull) {
					throw new NullReferenceException("Ticks isNull");
				}
				return(this.time.Ticks);
			}
			set {
				this.time = new DateTime(value);
				this.isNull = false;
				this.isMidnight = false;
			}
		}

		/// <summary>
		///		Gets the value of time of day component.
		/// </summary>
		public TimeSpan TimeOfDay {
			get {
				if(this.isNull) {
					throw new NullReferenceException("TimeOfDay isNull");
				}
				return(this.time.TimeOfDay);
			}
		}

		#endregion Properties
		
		#region Methods (StaticMembers)

		/// <summary>
		///		Converts file time of 64-bit integer to Time structure.
		/// </summary>
		/// <param name="fileTime">fileTime</param>
		/// <returns>Time</returns>
		static public Time FromFileTime(long fileTime) {
			// DateTime.FromFileTime converts to local time before the time of day is taken.
			DateTime dateTime = DateTime.FromFileTime(fileTime);
			return(new Time(dateTime.Hour, dateTime.Minute, dateTime.Second, dateTime.Millisecond));
		}

		/// <overloads>
		///		Converts the string representation of a time to it's Time structure equivalent.
		/// </overloads>
		/// <summary>
		///		Converts the string representation of a time to it's Time structure equivalent.
		/// </summary>
		/// <param name="s">A string containing a time.</param>
		/// <returns>A structure that is equivalent to the time contained in <i>s</i>.</returns>
		/// <example>
		///		The following example shows how to use C# to convert the string representation of a time to it's Time structure equivalent.
		///		<code>
		///			Time time = Time.Parse("16:30");
		///			string newString = time.ToString();
		///			MessageBox.Show(newString);
		///		</code>
		///	</example>
		static public Time Parse(string s) {
			// The current culture is used. Any date in the input is discarded, and text that does
			// not parse throws FormatException.
			DateTime dateTime = DateTime.Parse(s);
			return(new Time(dateTime.Hour, dateTime.Minute, dateTime.Second, dateTime.Millisecond));
		}

		/// <summary>
		///		Converts the string representation of a time to it's Time structure equivalent.
		///		Uses the specified culture-specific formatting information as a parameter.
		/// </summary>
		/// <param name="s">A string containing a time.</param>
		/// <param name="provider">An IFormatProvider that supplies culture information about the format of the resulting string.</param>
		/// <returns>A Time structure that is equivalent to the time contained in <i>s</i>, as specified by provider.</returns> 
		/// <example>
		///		The following example shows how to use C# to convert the string representation of a time to it's Time structure equivalent.
		///		<code>
		///			CultureInfo provider = CultureInfo.InvariantCulture;
		///			Time time = Time.Parse("16:30", provider);
		///			string newString = time.ToString();
		///			MessageBox.Show(newString);
		///		</code>
		///	</example>
		static public Time Parse(string s, IFormatProvider provider) {
			DateTime dateTime = DateTime.Parse(s, provider);
			return(new Time(dateTime.Hour, dateTime.Minute, dateTime.Second, dateTime.Millisecond));
		}

		#endregion Methods (StaticMembers)

		#region Methods

		/// <overloads>
		///		Return Time object of that adds a specified time interval to the value of this object.
		/// </overloads>
		/// <summary>
		///		Returns a new Time object of that adds a specified TimeSpan to the value of this object.
		/// </summary>
		/// <param name="value">A positive or negative time interval.</param>
		/// <returns>An object whose value is the sum of the date and time represented by this object plus the time interval represented by value.</returns>
		public Time Add(TimeSpan value) {
			if(this.isNull) {
				throw new NullReferenceException("this isNull");
			}
			// The result is rebuilt from its components, so passing 24:00 wraps to the next day's
			// time. Example: 23:00 plus 2 hours gives 01:00. Counting from the day after the
			// stored 0001-01-01 lets a result before 00:00 wrap back to the previous evening.
			// Adding to Midnight counts from 00:00 and drops the flag.
			DateTime dateTime = this.time.AddDays(1).Add(value);
			return(new Time(dateTime.Hour, dateTime.Minute, dateTime.Second, dateTime.Millisecond));
		}

		/// <summary>
		///		Returns a new Time object of that adds a specified number of whole and fractional hours to the value of this object.
		/// </summary>
		/// <param name="value">A positive or negative number of whole and fractional hours. </param>
		/// <returns>An object whose value is the sum of the date and time represented by this object plus the number of whole and fractional hours represented by value.</returns>
		public Time AddHours(double value) {
			if(this.isNull) {
				throw new NullReferenceException("this isNull");
			}
			DateTime dateTime = this.time.AddDays(1).AddHours(value);
			return(new Time(dateTime.Hour, dateTime.Minute, dateTime.Second, dateTime.Millisecond));
		}

		/// <summary>
		///		Returns a new Time object of that adds a specified number of whole and fractional minutes to the value of this object.
		/// </summary>
		/// <param name="value">A positive or negative number of whole and fractional minutes.</param>
		/// <returns>An object whose value is the sum of the date and time represented by this object plus the number of whole and fractional minutes represented by value.</returns>
		public Time AddMinutes(double value) {
			if(this.isNull) {
				throw new NullReferenceException("this isNull");
			}
			DateTime dateTime = this.time.AddDays(1).AddMinutes(value);
			return(new Time(dateTime.Hour, dateTime.Minute, dateTime.Second, dateTime.Millisecond));
		}

		/// <summary>
		///		Returns a new Time object of that adds a specified number of whole and fractional seconds to the value of this object.
		/// </summary>
		/// <param name="value">A positive or negative number of whole and fractional seconds.</param>
		/// <returns>An object whose value is the sum of the date and time represented by this object plus the number of whole and fractional seconds represented by value.</returns>
		public Time AddSeconds(double value) {
			if(this.isNull) {
				throw new NullReferenceException("this isNull");
			}
			DateTime dateTime = this.time.AddDays(1).AddSeconds(value);
			return(new Time(dateTime.Hour, dateTime.Minute, dateTime.Second, dateTime.Millisecond));
		}

		/// <summary>
		///		Returns a new Time object of that adds a specified number of whole and fractional milliseconds to the value of this object.
		/// </summary>
		/// <param name="value">A positive or negative number of whole and fractional milliseconds</param>
		/// <returns>An object whose value is the sum of the date and time represented by this object plus the number of whole and fractional milliseconds represented by value.</returns>
		public Time AddMilliseconds(double value) {
			if(this.isNull) {
				throw new NullReferenceException("this isNull");
			}
			DateTime dateTime = this.time.AddDays(1).AddMilliseconds(value);
			return(new Time(dateTime.Hour, dateTime.Minute, dateTime.Second, dateTime.Millisecond));
		}

		/// <summary>
		///		Returns a new Time object of that adds a specified number of ticks to the value of this object.
		/// </summary>
		/// <param name="value">A positive or negative number of ticks.</param>
		/// <returns>An object whose value is the sum of the date and time represented by this object plus the number of ticks represented by value.</returns>
		public Time AddTicks(long value) {
			if(this.isNull) {
				throw new NullReferenceException("this isNull");
			}
			DateTime dateTime = this.time.AddDays(1).AddTicks(value);
			return(new Time(dateTime.Hour, dateTime.Minute, dateTime.Second, dateTime.Millisecond));
		}

		/// <summary>
		///		Returns a new Time object of that subtracts the specified time interval from this Time object.
		/// </summary>
		/// <param name="value">The time interval to subtract.</param>
		/// <returns>An object whose value is the value of this object minus the time interval represented by value.</returns>
		public Time Subtract(TimeSpan value) {
			if(this.isNull) {
				throw new NullReferenceException("this isNull");
			}
			DateTime dateTime = this.time.AddDays(1).Subtract(value);
			return(new Time(dateTime.Hour, dateTime.Minute, dateTime.Second, dateTime.Millisecond));
		}

		/// <summary>
		///		Converts the value of a time to its equivalent string representation using the specified culture-specific format information.
		/// </summary>
		/// <param name="provider">An IFormatProvider that supplies culture-specific parsing information about string.</param>
		/// <returns>A string containing the time value as specified by provider.</returns>
		public string ToString(IFormatProvider provider) {
			if(this.isNull) {
				// A null Time formats as the literal "null" instead of throwing.
				return(NULL_STRING);
			}
			return(this.time.ToString(provider));
		}

		/// <overloads>
		///		Converts the value of a time to it's equivalent string representation using the specified format.
		/// </overloads>
		/// <summary>
		///		Converts the value of a time to it's equivalent string representation using the specified format.
		/// </summary>
		/// <param name="format">A standard or custom time format string.</param>
		/// <param name="provider">An IFormatProvider that supplies culture-specific parsing information about string.</param>
		/// <returns>A string containing the time value as specified by format and provider.</returns>
		public string ToString(string format, IFormatProvider provider) {
			if(this.isNull) {
				return(NULL_STRING);
			}
			return(this.time.ToString(format, provider));
		}

		/// <summary>
		///		Converts the value of a time to it's equivalent string representation using the specified format.
		/// </summary>
		/// <param name="format">A standard or custom time format string.</param>
		/// <returns>A string containing the time value as specified by format.</returns>
		public string ToString(string format) {
			if(this.isNull) {
				return(NULL_STRING);
			}
			return(this.time.ToString(format));
		}

		/// <summary>
		///		Converts the value of a time to it's equivalent string representation.
		///		The format is: HH:mm:ss.
		/// </summary>
		/// <returns>A string representation of value in HH:mm:ss format.</returns>
		public override string ToString() {
			if(this.isNull) {
				return(NULL_STRING);
			}
			// Midnight prints as 00:00:00 because only the flag marks it.
			return(this.time.ToString("HH:mm:ss"));
		}

		/// <summary>
		///		Returns number of minutes between this and time2.<br/>
		///		If time2 is Midnight, midnight is intended to be after 24:00.
		/// </summary>
		/// <param name="time2">The time to measure to.</param>
		/// <returns>Integer. Number of minutes.</returns>
		public int DifferenceInMinutes(Time time2) {
			if(this.isNull) {
				throw new NullReferenceException("this is null");
			}
			if(time2.IsNull) {
				throw new NullReferenceException("time2 is null");
			}

			// Without this check both stored values are 00:00, span is 0, and the next branch
			// would return -1440.
			if(this.isMidnight && time2.isMidnight) {
				return(0);
			}

			TimeSpan span = time2.time.Subtract(this.time);

			if(this.isMidnight) {
				// This is 24:00 but is stored as 00:00, so span is time2's minutes since 00:00.
				// The cast applies before the negation. Example: 24:00 to 23:00 gives span 1380,
				// and (int)(1440 - 1380) * -1 = -60.
				return((int)(1440 - span.TotalMinutes) * -1);
			}
			if(time2.isMidnight) {
				// time2 is stored as 00:00, so span is minus this time's minutes. Example: 22:30
				// to 24:00 gives span -1350, and 1440 - 1350 = 90.
				return((int)(1440 + span.TotalMinutes));
			}
			// The cast truncates toward zero. Example: 10:00 to 09:59:30 gives -0.5 minutes, which
			// becomes 0.
			return((int)span.TotalMinutes);
		}

		/// <overloads>
		///		Compare Time.
		/// </overloads>
		/// <summary>
		///		Compare each time
		/// </summary>
		/// <param name="time1">Time-1</param>
		/// <param name="time2">Time-2</param>
		/// <returns>The newest time (the largest)</returns>
		static public Time Max(Time time1, Time time2) {
			// A null Time counts as absent, so the other one is returned. If both are null, time2
			// is returned.
			if(time1.isNull) {	
				return(time2);
			}
			if(time2.isNull) {
				return(time1);
			}

			// With >=, a tie returns time1, and Midnight wins over any other time.
			if(time1 >= time2) {
				return(time1);
			}
			return(time2);
		}

		/// <summary>
		///		Compare each time
		/// </summary>
		/// <param name="time1">Time-1</param>
		/// <param name="time2">Time-2</param>
		/// <returns>The oldest time (the smallest)</returns>
		static public Time Min(Time time1, Time time2) {
			// A null Time counts as absent, so the other one is returned. If both are null, time2
			// is returned.
			if(time1.isNull) {	
				return(time2);
			}
			if(time2.isNull) {
				return(time1);
			}

			if(time1 <= time2) {
				return(time1);
			}
			return(time2);
		}

		/// <summary>
		///		Return hash code.
		/// </summary>
		/// <returns>HashCode</returns>
		public override int GetHashCode() {
			if(this.isMidnight) {
				// Adding Int32.MaxValue + 1 in unchecked int arithmetic wraps by 2^31, which flips
				// the sign bit. Midnight therefore hashes apart from 00:00, in line with ==
				// keeping them unequal.
				return(unchecked(this.time.GetHashCode() + Int32.MaxValue + 1));
			}
			return(this.time.GetHashCode());
		}
		
		/// <overloads>
		///		Compares two instances of Time and returns an integer that indicates whether the value of the first Time instance is earlier than, the same as, or later than the value of the second Time instance.
		/// </overloads>
		/// <summary>
		///		Compares two instances of Time and returns an integer that indicates whether the value of the first Time instance is earlier than, the same as, or later than the value of the second Time instance.
		/// </summary>
		/// <param name="t1">The first Time instance.</param>
		/// <param name="t2">The second Time instance.</param>
		/// <returns>A signed integer that indicates the relative values of t1 and t2, as shown in the following table.
		///		Less than zero. Value of t1 is earlier than the value of t2.
		///		Zero. Value of t1 is the same as the value of t2. 
		///		Greater than zero. Value of t1 is later than the value of t2.
		///	</returns>
		static public int Compare(Time t1, Time t2) {
			// Midnight is greater than every other time and equal only to itself. Otherwise the
			// call binds to the CompareTo(Time) overload.
			if(t1.isMidnight && t2.isMidnight) {
				return(0);
			}
			if(t1.isMidnight) {
				return(1);
			}
			if(t2.isMidnight) {
				return(-1);
			}
			return(t1.CompareTo(t2));
		}

		/// <overloads>
		///		Compares this instance to a specified object and returns an indication of their relative values.
		/// </overloads>
		/// <summary>
		///		Compares this instance to a specified object and returns an indication of their relative values.
		/// </summary>
		/// <param name="val">An object to compare, or a null reference (Nothing in Visual Basic).</param>
		/// <returns>A signed integer that indicating the relative values of this instance and value.</returns>
		public int CompareTo(object val) {
			if(val is Time) {
				Time loc = (Time)val;
				if(this.isMidnight && loc.isMidnight) {
					return(0);
				}
				if(this.isMidnight) {
					return(1);
				}
				if(loc.isMidnight) {
					return(-1);
				}
				return(this.time.CompareTo(loc.time));
			}
			else if(val is DateTime) {
				// The midnight flag is ignored here, and the stored date 0001-01-01 takes part in
				// the comparison. Any DateTime on a later date compares greater, whatever its time
				// of day.
				return(this.time.CompareTo((DateTime)val));
			}
			else {
				// Any other type, and a null argument, throw here rather than returning a value.
				throw new Exception("Bad type in Time.CompareTo()");
			}
		}

		/// <summary>
		///		Compares this instancec to a specified Time and returns an indication of their relative values.
		/// </summary>
		/// <param name="timeToCompare">The Time to compare.</param>
		/// <returns>A signed integer that indicating the relative values of this instance and timeToCompare.</returns>
		public int CompareTo(Time timeToCompare) {
			if(this.isMidnight && timeToCompare.isMidnight) {
				return(0);
			}
			if(this.isMidnight) {
				return(1);
			}
			if(timeToCompare.isMidnight) {
				return(-1);
			}
			return(this.time.CompareTo(timeToCompare.time));
		}

		/// <summary>
		///		Returns a value indicating whether the two specified instance of Time have the same value.
		/// </summary>
		/// <param name="t1">The first Time object.</param>
		/// <param name="t2">The second Time object.</param>
		/// <returns>true if the value of t1 is the same as the value of t2; otherwise, false.</returns>
		static public bool Equals(Time t1, Time t2) {
			return(t1 == t2);
		}

		/// <summary>
		///		Returns a value indicating whether the this instance of Time have the same value as the specified object.
		/// </summary>
		/// <param name="val">An object.</param>
		/// <returns>true if value is an instance of Time and equals the value of this instance; otherwise, false.</returns>
		public override bool Equals(object val) {
			// A null argument or any non-Time value gives false.
			if(!(val is Time)) {
				return(false);
			}
			return(this == (Time)val);
		}

		/// <summary>
		///		Returns a value indicating whether the this instance of Time have the same value as the specified Time.
		/// </summary>
		/// <param name="timeToCompare">A Time.</param>
		/// <returns>true if the value of this instance is the same as the value of timeToCompare; otherwise, false.</returns>
		public bool Equals(Time timeToCompare) {
			return(this == timeToCompare);
		}
		#endregion Methods

		#region Operators

		/// <overloads>
		///		Comparison operator.
		/// </overloads>
		/// <summary>
		///		Determines whether one Time instance is less than another Time instance.
		/// </summary>
		/// <param name="t1">The first Time instance.</param>
		/// <param name="t2">The second Time instance.</param>
		/// <returns>true if t1 is less than t2; otherwise, false.</returns>
		static public bool operator <(Time t1, Time t2) {
			// Equality is checked before any flag is read, so equal values and two null references
			// return false. A single null reference still throws on the isMidnight access below.
			if(t1 == t2) {
				return(false);
			}
			// Midnight sorts after every other time, even though it is stored as 00:00.
			if(t1.isMidnight) {
				return(false);
			}
			if(t2.isMidnight) {
				return(true);
			}
			return(t1.time < t2.time);
		}

		/// <summary>
		///		Determines whether one Time instance is less than or equal to another Time instance.
		/// </summary>
		/// <param name="t1">The first Time instance.</param>
		/// <param name="t2">The second Time instance.</param>
		/// <returns>true if t1 is less than or equal t2; otherwise, false.</returns>
		static public bool operator <=(Time t1, Time t2) {
			// Checking equality first makes two null references compare as true without touching
			// their fields.
			if(t1 == t2) {
				return(true);
			}
			return(t1 < t2);
		}

		/// <summary>
		///		Determines whether one Time instance is greater than another Time instance.
		/// </summary>
		/// <param name="t1">The first Time instance.</param>
		/// <param name="t2">The second Time instance.</param>
		/// <returns>true if t1 is greater than t2; otherwise, false.</returns>
		static public bool operator >(Time t1, Time t2) {
			if(t1 == t2) {
				return(false);
			}
			if(t1.isMidnight) {
				return(true);
			}
			if(t2.isMidnight) {
				return(false);
			}
			return(t1.time > t2.time);
		}

		/// <summary>
		///		Determines whether one Time instance is greater than or equal to another Time instance.
		/// </summary>
		/// <param name="t1">The first Time instances.</param>
		/// <param name="t2">The second Time instance.</param>
		/// <returns>true if t1 is greater than or equal t2; otherwise, false.</returns>
		static public bool operator >=(Time t1, Time t2) {
			// Checking equality first makes two null references compare as true without touching
			// their fields.
			if(t1 == t2) {
				return(true);
			}
			return(t1 > t2);
		}

		/// <summary>
		///		Returns a value indicating whether two Time instances have the same value.
		/// </summary>
		/// <param name="t1">The first Time instance.</param>
		/// <param name="t2">The second Time instance.</param>
		/// <returns>true if the value of t1 is the same as the value of t2; otherwise, false.</returns>
		static public bool operator == (Time t1, Time t2) {
			// A null reference fails on the first field access and lands in the catch. The probes
			// then work out which side was null: if either side is readable the result is false,
			// and only two null references compare equal.
			try {
				if(t1.time == t2.time) {
					// Midnight is stored as 00:00:00 on 0001-01-01, the same value as MinValue.
					// Only the flag tells them apart, so 24:00 and 00:00 are not equal.
					if(t1.isMidnight != t2.isMidnight) {
						return(false);
					}
					return(true);
				}
				return(false);
			}
			catch {
				try {
					DateTime dt = t1.time;
					return(false);
				}
				catch {
					try {
						DateTime dt = t2.time;
						return(false);
					}
					catch {
						return(true);
					}
				}
			}
		}

		/// <summary>
		///		Returns a value indicating whether two Time instances have different values.
		/// </summary>
		/// <param name="t1">The first Time instance.</param>
		/// <param name="t2">The second Time instance.</param>
		/// <returns>true if the value of t1 is different from the value of t2; otherwise, false.</returns>
		static public bool operator != (Time t1, Time t2) {
			return(!(t1 == t2));
		}
		#endregion Operators
	
	}
}
