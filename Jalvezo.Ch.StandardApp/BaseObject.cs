/*
 * Base for objects that flatten their values into one '|'-separated string. A subclass's
 * PrepareForSerialization calls this base reset, then appends each value with
 * AddSerialisationItem. Assigning the Serialized property splits that string and calls
 * FillFromSerialization, where the subclass reads the values back with the GetItem helpers in the
 * same order. Those helpers share one index, passed by ref, which advances by one part per read.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Jalvezo.Ch.StandardApp
{
    /// <summary>
    /// Basisklasse
    /// </summary>
    [DataContract]
    public abstract class BaseObject
    {
        protected const char CONFIG_SEPARATOR = '|';
        protected const char SEPARATOR_ARRAY = ',';
        protected const string STR_CONFIG_SEPARATOR = "|";
        /// <summary>
        /// Stands in for a '|' inside a value, so that splitting on the separator keeps the value
        /// in one part; GetItemString turns it back into '|'.
        /// </summary>
        protected const string STR_CONFIG_SEPARATOR_REPLACEMENT = "#@\\!";
        /// <summary>
        /// Written in place of a null string and read back as null.
        /// </summary>
        protected const string STR_CONFIG_NULL_VALUE = "(null)";
        
        private const string SIGNATURE = "sgn";
        
        private string _signature;
        private string _serialized;
        /// <summary>
        /// Stays false until the first item is appended, so that item gets no leading separator.
        /// </summary>
        private bool _itemWritten;

        /// <summary>
        /// Signatur
        /// </summary>
        [DataMember]
        public string Signature { get { return _signature; } set { _signature = value; } }

        /// <summary>
        /// Serialisierung
        /// </summary>
        [DataMember]
        public string Serialized
        {
            get { return _serialized; }
            set
            {
                _serialized = value;
                // A null or empty string is stored but leaves the other properties unchanged. Any
                // other string refills them starting at part 0.
                if (string.IsNullOrEmpty(value)) return;
                FillFromSerialization(value, 0);
            }
        }

        /// <summary>
        /// Am empfangenen Ende wurde die Signatur gelesen.
        /// </summary>
        public bool IsSharedObject { get { return _signature == SIGNATURE; } }

        /// <summary>
        /// Folgende Data werden für die Serialisierung vorbereitet.
        /// </summary>
        public virtual void PrepareForSerialization() { _signature = SIGNATURE; _serialized = string.Empty; _itemWritten = false; }

        #region Serialisationstools
        /// <summary>
        /// Ein Item für die Serialisierung wird aufbereitet.
        /// </summary>
        protected void AddSerialisationItem(int anInteger) { AddSerialisationItem(anInteger.ToString()); }
        protected void AddSerialisationItem(decimal aDecimal) { AddSerialisationItem(aDecimal.ToString()); }
        protected void AddSerialisationItem(bool aBool) { AddSerialisationItem(aBool.ToString()); }
        /// <summary>
        /// Fourteen digits for year, month, day, hour, minute and second, which GetItemDateAndTime
        /// cuts apart by fixed position.
        /// </summary>
        protected void AddSerialisationItem(DateTime aDateTime) { AddSerialisationItem(aDateTime.ToString("yyyyMMddHHmmss")); }
        protected void AddSerialisationItem(string item)
        {
            if (item == null) 
                item = STR_CONFIG_NULL_VALUE;
            else if (item.IndexOf(CONFIG_SEPARATOR) >= 0)
                item = item.Replace(STR_CONFIG_SEPARATOR, STR_CONFIG_SEPARATOR_REPLACEMENT);
            // PrepareForSerialization starts a new line, so only the first item, even an empty one,
            // gets no leading separator; call it before adding items.
            if (_itemWritten) _serialized += STR_CONFIG_SEPARATOR;
            _itemWritten = true;
            _serialized += item;
        }
        /// <summary>
        /// Ein Item wird geholt.
        /// </summary>
        protected string GetItemString(string[] parts, ref int index)
        {
            // Reading past the last part yields an empty string rather than throwing, so a shorter
            // string leaves the later string values empty.
            if (parts.Length > index)
            {
                string s = parts[index++];
                // Checked before separators are restored, so only a part that is exactly the
                // marker becomes null.
                if (s.Equals(STR_CONFIG_NULL_VALUE)) return null;
                if (s.IndexOf(STR_CONFIG_SEPARATOR_REPLACEMENT) >= 0) s = s.Replace(STR_CONFIG_SEPARATOR_REPLACEMENT, CONFIG_SEPARATOR.ToString());
                return s;
            }
            return string.Empty;
        }
        protected int GetItemInteger(string[] parts, ref int index) {
            // A missing part gives zero. A present part that is not a valid integer, including the
            // null marker, makes int.Parse throw.
            if (parts.Length > index) return int.Parse(GetItemString(parts, ref index)); return 0; }
        protected decimal GetItemDecimal(string[] parts, ref int index) {
            if (parts.Length > index) return Decimal.Parse(GetItemString(parts, ref index)); return 0.0m; }
        protected bool GetItemBoolean(string[] parts, ref int index) {
            // bool.Parse accepts the "True" and "False" text that bool.ToString writes, ignoring
            // case.
            if (parts.Length > index) return bool.Parse(GetItemString(parts, ref index)); return false; }
        protected DateTime GetItemDateAndTime(string[] parts, ref int index)
        {
            // A missing part gives the earliest DateTime, midnight on 1 January of year 1.
            if (parts.Length <= index) return new DateTime(1, 1, 1, 0, 0, 0);
            string s = GetItemString(parts, ref index);
            return new DateTime(int.Parse(s.Substring(0, 4)), int.Parse(s.Substring(4, 2)), int.Parse(s.Substring(6, 2)), // JJJJMMTTHHmmss
                int.Parse(s.Substring(8, 2)), int.Parse(s.Substring(10, 2)), int.Parse(s.Substring(12, 2)));
        }
        /// <summary>
        /// Die serialisierten data abfüllen. Die evtl. erste Skip Indexsstelle abmanövrieren.
        /// </summary>
        protected virtual void FillFromSerialization(string svalue, int firstIndexInParts) { }
        #endregion
    }
}
