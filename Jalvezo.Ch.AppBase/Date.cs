/*
 * Date-only value with an explicit null state, held in a reference type: every constructor
 * truncates to midnight, and each arithmetic method does the same to its result by rebuilding from
 * year, month and day. A separate isNull flag marks the null state. On a null instance ToString
 * returns "null", most accessors and arithmetic throw NullReferenceException, and Max and Min skip
 * it. Equality, ordering and hashing look only at the stored DateTime, never at isNull.
 */
using System;

namespace Jalvezo.Ch.AppBase
{
	public sealed class Date : IComparable
	{
		public	Date(){
			date = new DateTime() ;
		}
		public	Date(int year,int month,int day){
			date = new DateTime(year,month,day) ;
		}
		public	Date(long	ticks){
			date = new DateTime(ticks).Date ;
		}
		public	Date(DateTime	dateTime){
			// A DateTime that LibraryTool.IsNull flags becomes a null Date that reuses nullValue's
			// stored date.
			if	(LibraryTool.IsNull(dateTime)){
				date = nullValue.date ;
				isNull = true ;
				return ;
			}
			// Drops the time of day, so 14:30 on some day becomes midnight of that day.
			date = new DateTime(dateTime.Year,dateTime.Month,dateTime.Day) ;
		}
		/// <summary>
		/// The argument is ignored; the object parameter only gives this constructor a signature
		/// distinct from the public ones, and it is used to build nullValue.
		/// </summary>
		private	Date(object	obj){
			date = LibraryTool.DateTimeNull.Date ;
			isNull = true ;
		}
		//--------------- Static --------------------
		public	static	Date	Null{
			get{
				// Each preset property returns a MemberwiseClone copy, so a caller's Ticks setter
				// changes only that copy and never the shared static instance.
				return (Date)nullValue.MemberwiseClone() ;
			}
		}
		public	static	Date	MinValue{
			get{
				return (Date)minValue.MemberwiseClone() ;
			}
		}
		public	static	Date	MaxValue{
			get{
				return (Date)maxValue.MemberwiseClone() ;
			}
		}
		public	static	Date	MaxSmallValue{
			get{
				return (Date)maxSmallValue.MemberwiseClone() ;
			}
		}
		public	static	Date	MinDateDB{
			get{
				return (Date)minDateDB.MemberwiseClone() ;
			}
		}
		public	static	Date	MaxSmallDateDB{
			get{
				return (Date)maxSmallDateDB.MemberwiseClone() ;
			}
		}
		public	static	Date	Today{
			get{
				DateTime	d = DateTime.Today ;
				return new Date(d.Year,d.Month,d.Day) ;
			}
		}
		//--------------- End Static ---------------
		public	bool	IsNull{
			get{
				return isNull ;
			}
		}
		/// <summary>
		/// Each component accessor below throws on a null Date instead of exposing the placeholder
		/// date.
		/// </summary>
		public	DateTime	DateTime{
			get{
				if	(isNull){
					throw new NullReferenceException("DateTime isNull") ;
				}
				return date ;
			}
		}
		public	int	Day{
			get{
				if	(isNull){
					throw new NullReferenceException("Day isNull") ;
				}
				return date.Day ;
			}
		}
		public	DayOfWeek	DayOfWeek{
			get{
				if	(isNull){
					throw new NullReferenceException("DayOfWeek isNull") ;
				}
				return date.DayOfWeek ;
			}
		}
		public	int	DayOfYear{
			get{
				if	(isNull){
					throw new NullReferenceException("DayOfYear isNull") ;
				}
				return date.DayOfYear ;
			}
		}
		public	int	Month{
			get{
				if	(isNull){
					throw new NullReferenceException("Month isNull") ;
				}
				return date.Month ;
			}
		}
		public	long	Ticks{
			get{
				if	(isNull){
					throw new NullReferenceException("Ticks isNull") ;
				}
				return date.Ticks ;
			}
			// Truncates to the day and clears isNull, so this setter is the only member that turns
			// an existing null Date into a real one.
			set{
				date = new DateTime(value).Date ;
				isNull = false ;
			}
		}
		public	int	Year{
			get{
				if	(isNull){
					throw new NullReferenceException("Year isNull") ;
				}
				return date.Year ;
			}
		}
		public	static	int	DaysInMonth(int	year,int	month){
			return DateTime.DaysInMonth(year,month) ;
		}
		public	static	Date	FromFileTime(long	fileTime){
			DateTime	d = DateTime.FromFileTime(fileTime) ;
			return new Date(d.Year,d.Month,d.Day) ;
		}
		public	static	bool	IsLeapYear(int	year){
			return DateTime.IsLeapYear(year) ;
		}
		public	static	Date	Parse(string	s){
			DateTime	d = DateTime.Parse(s) ;
			return new Date(d.Year,d.Month,d.Day) ;
		}
		public	static	Date	Parse(string	s,IFormatProvider	provider){
			DateTime	d = DateTime.Parse(s,provider) ;
			return new Date(d.Year,d.Month,d.Day) ;
		}
		/// <summary>
		/// The result is rebuilt from its components, so adding 36 hours to a midnight date gives
		/// the next day and the leftover 12 hours are lost.
		/// </summary>
		public	Date	Add(TimeSpan	value){
			if	(isNull){
				throw new NullReferenceException("this isNull") ;
			}
			DateTime	d = date.Add(value) ;
			return new Date(d.Year,d.Month,d.Day) ;
		}
		/// <summary>
		/// Fractions of a day are lost in the same way: AddDays(1.5) moves one day.
		/// </summary>
		public	Date	AddDays(double	value){
			if	(isNull){
				throw new NullReferenceException("this isNull") ;
			}
			DateTime	d = date.AddDays(value) ;
			return new Date(d.Year,d.Month,d.Day) ;
		}
		public	Date	AddMonths(int	value){
			if	(isNull){
				throw new NullReferenceException("this isNull") ;
			}
			DateTime	d = date.AddMonths(value) ;
			return new Date(d.Year,d.Month,d.Day) ;
		}
		public	Date	AddYears(int	value){
			if	(isNull){
				throw new NullReferenceException("this isNull") ;
			}
			DateTime	d = date.AddYears(value) ;
			return new Date(d.Year,d.Month,d.Day) ;
		}
		/// <summary>
		/// Adding fewer ticks than a whole day returns the same date.
		/// </summary>
		public	Date	AddTicks(long	value){
			if	(isNull){
				throw new NullReferenceException("this isNull") ;
			}
			DateTime	d = date.AddTicks(value) ;
			return new Date(d.Year,d.Month,d.Day) ;
		}
		/// <summary>
		/// Subtracting one hour from the stored midnight lands on the previous day.
		/// </summary>
		public	Date	Subtract(TimeSpan	value){
			if	(isNull){
				throw new NullReferenceException("this isNull") ;
			}
			DateTime	d = date.Subtract(value) ;
			return new Date(d.Year,d.Month,d.Day) ;
		}
		/// <summary>
		/// A null Date yields "null" whatever format or provider is passed.
		/// </summary>
		public	string	ToString(string	format,IFormatProvider	provider){
			if	(isNull){
				return NULL_STRING ;
			}
			return date.ToString(format,provider) ;
		}
		public	string	ToString(IFormatProvider	provider){
			if	(isNull){
				return NULL_STRING ;
			}
			return date.ToString(provider) ;
		}
		public	string	ToString(string	format){
			if	(isNull){
				return NULL_STRING ;
			}
			return date.ToString(format) ;
		}
		public	override	string	ToString(){
			if	(isNull){
				return NULL_STRING ;
			}
			// Fixed year-month-day pattern with dashes.
			return date.ToString("yyyy-MM-dd") ;
		}
		//--------------- My own function -----------------
		public	int	DifferenceInDays(Date	date2){
			if	(isNull){
				throw new NullReferenceException("this isNull") ;
			}
			if	(date2.IsNull){
				throw new NullReferenceException("date2 isNull") ;
			}
			return	(int)date2.date.Subtract(date).TotalDays ;
		}
		/// <summary>
		/// A null argument counts as absent; if both are null, date2 is returned. The argument
		/// itself is returned, not a copy.
		/// </summary>
		public	static	Date	Max(Date	date1,Date	date2){
			if	(date1.isNull){
				return date2 ;
			}
			if	(date2.isNull){
				return date1 ;
			}
			if	(date1 >= date2){
				return date1 ;
			}else{
				return date2 ;
			}
		}
		public	static	Date	Min(Date	date1,Date	date2){
			if	(date1.isNull){
				return date2 ;
			}
			if	(date2.isNull){
				return date1 ;
			}
			if	(date1 <= date2){
				return date1 ;
			}else{
				return date2 ;
			}
		}
		//---------- From Object class -------------
		public	override	int	GetHashCode(){
			return date.GetHashCode() ;
		}
		//---------- From IComparable --------------
		public	static	int	Compare(Date d1,Date d2){
			return	d1.CompareTo(d2) ;
		}
		/// <summary>
		/// A DateTime is compared with its time of day intact, so noon on a day compares greater
		/// than a Date for that day; any other type, including null, throws.
		/// </summary>
		public	int	CompareTo(object	val){
			if	(val is Date){
				return this.CompareTo((Date)val) ;
			}else if	(val is DateTime){
				return date.CompareTo((DateTime)val) ;
			}else{
				throw new Exception("Bad type in Date.CompareTo()") ;
			}
		}
		/// <summary>
		/// Compares stored dates only, so a null Date is ordered by its placeholder date.
		/// </summary>
		public	int	CompareTo(Date	dateToCompare){
			return	date.CompareTo(dateToCompare.date) ;
		}
		public	static	bool	Equals(Date	d1,Date	d2){
			return d1==d2 ;
		}
		public	override	bool	Equals(object	val){
			if	(! (val is Date)){
				return false ;
			}
			return this==(Date)val ;
		}
		public	bool	Equals(Date		dateToCompare){
			return this==dateToCompare ;
		}
		/// <summary>
		/// These operators read both fields directly, so a null reference on either side throws.
		/// </summary>
		public	static	bool	operator	<(Date	d1,Date	d2){
			return	d1.date < d2.date ;
		}
		public	static	bool	operator	<=(Date	d1,Date	d2){
			return	d1.date <= d2.date ;
		}
		public	static	bool	operator	>(Date	d1,Date	d2){
			return	d1.date > d2.date ;
		}
		public	static	bool	operator	>=(Date	d1,Date	d2){
			return	d1.date >= d2.date ;
		}
		public	static	bool	operator	==(Date	d1,Date	d2){
			// If the first comparison throws, the nested reads find which side is a null
			// reference: only d1 null, or only d2 null, gives false; both null gives true.
			try{
				return	d1.date==d2.date ;
			}catch{
				try{
					DateTime	t1 = d1.date ;
					return	false ;
				}catch{
					try{
						DateTime	t2 = d2.date ;
						return	false ;
					}catch{
						return	true ;
					}
				}
			}
		}
		public	static	bool	operator	!=(Date	d1,Date	d2){
			return !(d1==d2) ;
		}

		private	const string	NULL_STRING = "null" ;
		private DateTime	date ;
		private	bool		isNull ;
		/// <summary>
		/// Preset instances, reachable only through the cloning properties.
		/// </summary>
		private	static	Date	minValue = new Date(1,1,1) ;
		private	static	Date	maxValue = new Date(9999,12,31)	;
		private	static	Date	maxSmallValue = new Date(2050,12,31)	;
		private	static	Date	nullValue = new Date((object)null) ;
		private	static	Date	minDateDB = new Date(1900,1,1) ;
		private	static	Date	maxSmallDateDB = new Date(2050,12,31) ;
	}
}
