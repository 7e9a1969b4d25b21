/*
 * Holds an error report (a send flag, context, subject and body) and converts it to and from
 * BaseObject's '|'-separated string. PrepareForSerialization writes the four values in a fixed
 * order, and FillFromSerialization reads them back in that same order, so the two lists must be
 * changed together.
 */
using System;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Jalvezo.Ch.StandardApp
{
    /// <summary>
    /// AppError.
    /// </summary>
    [DataContract]
    public class AppError : BaseObject
    {
        private bool _send;
        private string _context;
        private string _subject;
        private string _body;
        [DataMember]
        public bool Send { get { return _send; } set { _send = value; } }
        [DataMember]
        public string Context { get { return _context; } set { _context = value; } }
        [DataMember]
        public string Subject { get { return _subject; } set { _subject = value; } }
        [DataMember]
        public string Body { get { return _body; } set { _body = value; } }
        /// <summary>
        /// Calling the base first resets the signature, the string and the separator flag. For a
        /// default instance the resulting string is "False|(null)|(null)|(null)".
        /// </summary>
        public override void PrepareForSerialization() {
            base.PrepareForSerialization();
            AddSerialisationItem(Send);
            AddSerialisationItem(Context);
            AddSerialisationItem(Subject);
            AddSerialisationItem(Body);
        }
        protected override void FillFromSerialization(string svalue, int firstIndexInParts)
        {
            // A positive start index means earlier parts belong to a base class, so base values
            // are filled first from index 0. BaseObject's own version reads nothing.
            if (firstIndexInParts > 0) base.FillFromSerialization(svalue, 0);
            string[] parts = svalue.Split(new char[] { CONFIG_SEPARATOR });
            Send = GetItemBoolean(parts, ref firstIndexInParts);
            Context = GetItemString(parts, ref firstIndexInParts);
            Subject = GetItemString(parts, ref firstIndexInParts);
            Body = GetItemString(parts, ref firstIndexInParts);
        }
    }
}
