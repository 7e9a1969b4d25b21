/*
 * Provides an abstract base for serializable business objects identified by an integer id.
 * Serialization, deserialization and text lookups go through Tool, and string-to-value parsing
 * goes through LibraryTool. Equality, hashing and the == operator all rely on HashString plus the
 * id field, and the list and array searches that match by object depend on that equality.
 * CompareTo orders by Id alone, so it can return 0 for two objects that Equals treats as
 * different.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Jalvezo.Ch.AppBase;

// Chaque objet à sérialiser est une classe qui hérite de 'BusinessXmlObject'.
[Serializable]
public abstract class BusinessXmlObject : IBusinessObject, IComparable, IEquatable<BusinessXmlObject>
{
	#region Properties
	private int id;
	/// <summary>
	/// With XmlSerializer, the id is written as an XML attribute named "id". Equals and GetHashCode
	/// read the backing field directly, so an override of Id does not change equality.
	/// </summary>
	[XmlAttribute("id")]
	public virtual int Id
	{
		get { return id; }
		set { id = value; }
	}
	#endregion

	#region Public methods

	public string Serialize()
	{
		return Tool.Serialize(this);
	}

	public static string SerializeList(ICollection list)
	{
		return Tool.Serialize(list);
	}

	public static object Deserialize(string serialized, Type type)
	{
		return Tool.Deserialize(serialized, type);
	}

	public static List<T> DeserializeList<T>(String serialized)
	{
		// The cast throws InvalidCastException if the result is not a List<T>. A null result
		// passes through as null.
		var deserialized = Tool.Deserialize(serialized, typeof(List<T>));
		return (List<T>)deserialized;
	}
	#endregion

	#region Clone et CloneDeep

	/// <summary>
	/// MemberwiseClone makes a shallow copy, so reference-typed fields stay shared with the source.
	/// </summary>
	private BusinessXmlObject CreateDeepCopy()
	{
		return (BusinessXmlObject)MemberwiseClone();
	}

	public object Clone()
	{
		return MemberwiseClone();
	}

	/// <summary>
	/// By default this returns the same shallow copy as Clone(). Only a subclass override makes the
	/// copy deeper.
	/// </summary>
	public virtual BusinessXmlObject CloneDeep()
	{
		return this.CreateDeepCopy();
	}

	public BusinessXmlObject Clone(bool deep)
	{
		if (deep)
			return CloneDeep();
		else
			return (BusinessXmlObject)Clone();
	}
	#endregion

	#region Methods to search

	// Cherche un objet dans une liste
	public static BusinessXmlObject SearchInList(List<BusinessXmlObject> list, int id)
	{
		// The search is linear and returns the first element whose Id matches. It returns null
		// when nothing matches, including on an empty list.
		if (list == null)
			throw new NullReferenceException("list = null in SearchInList");
		else
			for (int i = 0; i < list.Count; i++)
				if (list[i].Id == id)
					return list[i];
		return null;
	}

	public static BusinessXmlObject SearchInList(List<BusinessXmlObject> list, int id, string msgToThrow, bool addInfoId)
	{
		BusinessXmlObject obj = SearchInList(list, id);
		// The message is formatted with the id only when addInfoId is true. Either way a missing
		// object becomes a NotFoundException instead of a null return.
		if (obj == null)
			if (addInfoId)
				throw new NotFoundException("{0}, ID={1}", msgToThrow, id);
			else
				throw new NotFoundException(msgToThrow);
		return obj;
	}

	public static BusinessXmlObject SearchInListMsg(List<BusinessXmlObject> list, int id, string objectType)
	{
		return SearchInListMsg(list, id, objectType, Tool.DefaultLanguage);
	}

	public static BusinessXmlObject SearchInListMsg(List<BusinessXmlObject> list, int id, string objectType, String lang)
	{
		// The id and the type label are passed to the localized "CannotFindObj" text. The message
		// is built before searching, even when the object is found.
		string msg = Tool.Text("CannotFindObj", lang, id, objectType);
		return SearchInList(list, id, msg, false);
	}

	// Cherche un objet dans une liste
	public static BusinessXmlObject SearchObjInList(List<BusinessXmlObject> list, BusinessXmlObject obj)
	{
		if (list == null)
			throw new NullReferenceException("list = null in SearchObjInList");
		if (obj == null)
			throw new NullReferenceException("obj = null in SearchObjInList");
		else
		{
			// List.IndexOf uses Equals(BusinessXmlObject) through IEquatable, so a match needs the
			// same HashString and id, not the same reference. The instance stored in the list is
			// returned, which may differ from obj.
			int pos = list.IndexOf(obj);
			if (pos >= 0) return list[pos];
		}
		return null;
	}

	public static BusinessXmlObject SearchObjInList(List<BusinessXmlObject> list, BusinessXmlObject obj, string msgToThrow, bool addInfoId)
	{
		BusinessXmlObject o = SearchObjInList(list, obj);
		if (o == null)
			if (addInfoId)
				throw new NotFoundException("{0}, ID={1}", msgToThrow, obj.id);
			else throw new NotFoundException(msgToThrow);
		return o;
	}

	public static BusinessXmlObject SearchObjInListMsg(List<BusinessXmlObject> list, BusinessXmlObject obj)
	{
		return SearchObjInListMsg(list, obj, Tool.DefaultLanguage);
	}

	public static BusinessXmlObject SearchObjInListMsg(List<BusinessXmlObject> list, BusinessXmlObject obj, String lang)
	{
		// The null-safe operators only keep message building from failing. A null obj still throws
		// in SearchObjInList.
		string msg = Tool.Text("CannotFindObj", lang, obj?.id, obj == null ? "null" : obj.GetType().Name);
		return SearchObjInList(list, obj, msg, false);
	}

	// Cherche un objet dans une liste
	public static int SearchPosition(List<BusinessXmlObject> list, int id)
	{
		return SearchPosition(list, id, -1);
	}

	public static int SearchPosition(List<BusinessXmlObject> list, int id, int valueIfNotFound)
	{
		if (list == null)
			throw new NullReferenceException("list = null in SearchPosition");
		else
			for (int i = 0; i < list.Count; i++)
				if (list[i].Id == id)
					return i;
		return valueIfNotFound;
	}

	public static int SearchPosition(List<BusinessXmlObject> list, BusinessXmlObject obj)
	{
		return SearchPosition(list, obj, -1);
	}

	public static int SearchPosition(List<BusinessXmlObject> list, BusinessXmlObject obj, int valueIfNotFoundOrNull)
	{
		if (list == null)
			throw new NullReferenceException("list = null in SearchPosition");
		// This overload does not reject a null obj. IndexOf(null) returns the position of the
		// first null element, or the fallback value if there is none.
		int pos = list.IndexOf(obj);
		if (pos < 0)
			pos = valueIfNotFoundOrNull;
		return pos;
	}

	// Cherche un objet dans un tableau
	public static int SearchPosition(BusinessXmlObject[] array, int id)
	{
		return SearchPosition(array, id, -1);
	}

	/// <summary>
	/// If the array holds a null element before the match, reading its Id throws.
	/// </summary>
	public static int SearchPosition(BusinessXmlObject[] array, int id, int valueIfNotFound)
	{
		if (array == null)
			throw new NullReferenceException("array = null in SearchPosition");
		else
			for (int i = 0; i < array.Length; i++)
				if (array[i].Id == id)
					return i;
		return valueIfNotFound;
	}

	public static int SearchPosition(BusinessXmlObject[] array, BusinessXmlObject obj)
	{
		return SearchPosition(array, obj, -1);
	}

	public static int SearchPosition(BusinessXmlObject[] array, BusinessXmlObject obj, int valueIfNotFoundOrNull)
	{
		if (array == null)
			throw new NullReferenceException("array = null in SearchPosition");
		else
			for (int i = 0; i < array.Length; i++)
				if (array[i] == obj)
					return i;
		return valueIfNotFoundOrNull; // on n'a pas trouvé un objet qui est strictement en tous points égal à obj
	}

	#endregion

	#region Comparisons

	// Système de comparaison des BusinessXmlObject : compare par rapport à l'id.
	public int CompareTo(object o)
	{
		// A null argument fails this type test and throws ArgumentException rather than sorting
		// first.
		if (!(o is BusinessXmlObject))
			throw new ArgumentException("Can only compare objects of type BusinessXmlObject");
		var w = (BusinessXmlObject)o;
		// Only Id is compared, so objects of different types with the same id compare as 0.
		if (Id == w.Id)
			return 0;
		else if (Id > w.Id)
			return 1;
		return -1;
	}

	public override int GetHashCode()
	{
		// The type string and id are concatenated before hashing. For example, an "Order" with id
		// 12 and an "Order1" with id 2 both give "Order12" and share a hash code.
		return (HashString() + id).GetHashCode();
	}

	public override bool Equals(object o)
	{
		// For a non-null instance, base.Equals(null) is false.
		if (o == null)
			return base.Equals(o);

		// The hash test rejects most objects of another HashString cheaply. The id test still
		// separates collisions such as "Order12" with id 12 versus id 2.
		return (o is BusinessXmlObject) && GetHashCode() == o.GetHashCode() && id == ((BusinessXmlObject)o).id;
	}

	public bool Equals(BusinessXmlObject bo)
	{
		return bo != null && GetHashCode() == bo.GetHashCode() && id == bo.id;
	}

	public static bool Equals(object o1, object o2)
	{
		// This hides object.Equals(object, object). Unlike that method, it dereferences o1, so a
		// null first argument throws.
		return o1.Equals(o2);
	}

	public virtual string HashString()
	{
		return GetType().Name;
	}

	public static bool operator ==(BusinessXmlObject o1, BusinessXmlObject o2)
	{
		// Casting to object avoids calling this operator recursively. Two nulls are equal, and a
		// null left side never equals a non-null right side.
		if (((object)o1) == null)
			if (((object)o2) == null)
				return true;
			else
				return false;
		return o1.Equals(o2);
	}

	public static bool operator !=(BusinessXmlObject o1, BusinessXmlObject o2)
	{
		return !(o1 == o2);
	}
	#endregion

	#region Conversion methods for AbstractBusinessObject

	// Convert the string s to an object of type DATE
	public Date DateFromString(string s)
	{
		return LibraryTool.DateFromString(s);
	}

	/// <summary>
	/// The catch order matters. BadValueException from LibraryTool is rethrown unchanged, and any
	/// other failure becomes BadValuePredefinedException carrying DATE_INVALID and the field name.
	/// </summary>
	public Date DateFromString(string s, string fieldName)
	{
		try
		{
			return LibraryTool.DateFromString(s);
		}
		catch (BadValueException)
		{
			throw;
		}
		catch
		{
			throw new BadValuePredefinedException(BadValuePredefinedException.DATE_INVALID, fieldName);
		}
	}

	// Convert the string s to an object of type TIME
	public Time TimeFromString(string s)
	{
		return LibraryTool.TimeFromString(s);
	}

	public Time TimeFromString(string s, string fieldName)
	{
		try
		{
			return LibraryTool.TimeFromString(s);
		}
		catch (BadValueException)
		{
			throw;
		}
		catch
		{
			// A non-BadValueException parse failure is reported as TIME_INVALID for fieldName.
			throw new BadValuePredefinedException(BadValuePredefinedException.TIME_INVALID, fieldName);
		}
	}

	// Convert the string s to an object of type DATETIME
	public System.DateTime DateTimeFromString(string s)
	{
		return LibraryTool.DateTimeFromString(s);
	}

	public System.DateTime DateTimeFromString(string s, string fieldName)
	{
		try
		{
			return LibraryTool.DateTimeFromString(s);
		}
		catch (BadValueException)
		{
			throw;
		}
		catch
		{
			// A non-BadValueException parse failure is reported as DATETIME_INVALID for fieldName.
			throw new BadValuePredefinedException(BadValuePredefinedException.DATETIME_INVALID, fieldName);
		}
	}

	// Convert the string s to an object of type short
	public short ShortFromString(string s)
	{
		return LibraryTool.ShortFromString(s);
	}

	public short ShortFromString(string s, string fieldName)
	{
		try
		{
			return LibraryTool.ShortFromString(s);
		}
		catch (BadValueException)
		{
			throw;
		}
		catch
		{
			// Every numeric overload, from short to decimal, maps its other failures to the same
			// NOT_NUMERIC code. So an overflow reported by LibraryTool with another exception type
			// is also reported as NOT_NUMERIC.
			throw new BadValuePredefinedException(BadValuePredefinedException.NOT_NUMERIC, fieldName);
		}
	}

	// Convert the string s to an object of type int
	public int IntegerFromString(string s)
	{
		return LibraryTool.IntegerFromString(s);
	}

	public int IntegerFromString(string s, string fieldName)
	{
		try
		{
			return LibraryTool.IntegerFromString(s);
		}
		catch (BadValueException)
		{
			throw;
		}
		catch
		{
			throw new BadValuePredefinedException(BadValuePredefinedException.NOT_NUMERIC, fieldName);
		}
	}

	// Convert the string s to an object of type long
	public long LongFromString(string s)
	{
		return LibraryTool.LongFromString(s);
	}

	public long LongFromString(string s, string fieldName)
	{
		try
		{
			return LibraryTool.LongFromString(s);
		}
		catch (BadValueException)
		{
			throw;
		}
		catch
		{
			throw new BadValuePredefinedException(BadValuePredefinedException.NOT_NUMERIC, fieldName);
		}
	}

	// Convert the string s to an object of type double
	public double DoubleFromString(string s)
	{
		return LibraryTool.DoubleFromString(s);
	}

	public double DoubleFromString(string s, string fieldName)
	{
		try
		{
			return LibraryTool.DoubleFromString(s);
		}
		catch (BadValueException)
		{
			throw;
		}
		catch
		{
			throw new BadValuePredefinedException(BadValuePredefinedException.NOT_NUMERIC, fieldName);
		}
	}

	// Convert the string s to an object of type float
	public float FloatFromString(string s)
	{
		return LibraryTool.FloatFromString(s);
	}

	public float FloatFromString(string s, string fieldName)
	{
		try
		{
			return LibraryTool.FloatFromString(s);
		}
		catch (BadValueException)
		{
			throw;
		}
		catch
		{
			throw new BadValuePredefinedException(BadValuePredefinedException.NOT_NUMERIC, fieldName);
		}
	}

	// Convert the string s to an object of type decimal
	public decimal DecimalFromString(string s)
	{
		return LibraryTool.DecimalFromString(s);
	}

	public decimal DecimalFromString(string s, string fieldName)
	{
		try
		{
			return LibraryTool.DecimalFromString(s);
		}
		catch (BadValueException)
		{
			throw;
		}
		catch
		{
			// As in the other numeric overloads, a decimal parse failure that is not a
			// BadValueException is reported as NOT_NUMERIC with the field name.
			throw new BadValuePredefinedException(BadValuePredefinedException.NOT_NUMERIC, fieldName);
		}
	}
	#endregion
}
