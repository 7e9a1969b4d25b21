#region Using directives

using System;
using System.Runtime.Serialization;

#endregion

namespace Jalvezo.Ch.AppBase {
    //-<summary>
    //- Exception that should be catched and announce at the end of the treatment
    //-</summary>
    /// <summary>
    /// Exception that should be catched and announce at the end of the treatment
    /// </summary>
    [DataContract]
    public class WarningException : Exception {

        //?doc internal message displayed : empty
        //-<summary>
        //- internal message, displayed by the translation [this must exists]
        //-</summary>
        /// <summary>
        /// internal message, displayed by the translation [this must exists]
        /// </summary>
        private String internMsg = String.Empty;

        //?doc constructor by default
        //-<summary>
        //- WarningException default constructor
        //-</summary>
        /// <summary>
        /// WarningException default constructor
        /// </summary>
        public WarningException() { }

        //?doc constructor by default, append a new message to list the current problem
        //-<summary>
        //- WarningException constructor
        //-</summary>
        //-<param name="msg">the message attached to the inner exception</param>
        /// <summary>
        /// WarningException constructor
        /// </summary>
        /// <param name="msg">the message attached to the inner exception</param>
        public WarningException(String msg) : base(msg) {
            // ShortMessage holds the same text as Message. Only the default constructor leaves it
            // empty.
            this.internMsg = msg;
        }

        //?doc constructor with message and exception
        //-<summary>
        //- WarningException constructor
        //-</summary>
        //-<param name="msg">the message attached to the inner exception</param>
        //-<param name="innerException">an inner exception</param>
        /// <summary>
        /// WarningException constructor
        /// </summary>
        /// <param name="msg">the message attached to the inner exception</param>
        /// <param name="innerException">an inner exception</param>
        public WarningException(String msg, Exception innerException) : base(msg, innerException) {
            this.internMsg = msg;
       }

        //?doc constructor with message format and exception
        //-<summary>
        //- WarningException constructor
        //-</summary>
        //-<param name="msg">a literal which could be formated</param>
        //-<param name="args">an array of objetc</param>
        /// <summary>
        /// WarningException constructor
        /// </summary>
        /// <param name="msg">a literal which could be formated</param>
        /// <param name="args">an array of objetc</param>
        public WarningException(String msg, params object[] args) : base(String.Format(msg, args)) {
            // The message is formatted twice with the same args, so both copies are equal. A null
            // msg or a bad placeholder throws before the exception exists.
            this.internMsg = String.Format(msg, args);
        }

        //?doc ShortMessage property
        //-<summary> 
        //- ShortMessage is the message add to the inner exception
        //-</summary>
        /// <summary> 
        /// ShortMessage is the message add to the inner exception
        /// </summary>
        public String ShortMessage {
            get {
                // This is empty for the default constructor, even though Message then holds the
                // framework's default text.
                return internMsg;
            }

        }
    }
}
