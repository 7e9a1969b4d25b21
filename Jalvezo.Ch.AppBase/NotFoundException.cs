using System;
using System.Runtime.Serialization;

namespace Jalvezo.Ch.AppBase {
	/// <summary>
	/// This Exception is thrown when the looked for object can't be found.
	/// Normaly this is a check to the first representation of the object.
	/// </summary>
	[DataContract]
	public class NotFoundException : Exception {
		/// <summary>
		/// Holds the message alone, so ShortMessage stays free of stack trace and inner exception
		/// text; the default constructor leaves it empty.
		/// </summary>
		string  internMsg = string.Empty;

		//---- CTORs ---------------------------------------------------------

		/// <summary>
		/// Default ctor.
		/// </summary>
		public NotFoundException() : base( "Not found") {
		}

		/// <summary>
		/// Constructs the exception with the specified text message
		/// </summary>
		/// <param name="msg">
		/// A string that describes the error. The content of message is intended to be 
		/// understood by humans. The caller of this constructor is required to ensure 
		/// that this string has been localized for the current system culture.
		/// </param>
		public NotFoundException( string msg) : base( msg) {
            // Keeps the caller's text as given, so ShortMessage returns exactly msg.
            internMsg = msg;
		}

		/// <summary>
		/// Constructs the exception with the specified text message and inner exception.
		/// An inner exception contains a reference to an exception that occurred earlier,
		/// which resulted in the current exception. The innerException parameter is not null.
		/// </summary>
		/// <param name="msg">
		/// A string that describes the error. The content of message is intended to be 
		/// understood by humans. The caller of this constructor is required to ensure 
		/// that this string has been localized for the current system culture.
		/// </param>
		/// <param name="innerException">
		/// The exception that is the cause of the current exception. If the
		/// innerException parameter is not a null reference (Nothing in Visual Basic),
		/// the current exception is raised in a catch block that handles the inner exception.
		/// </param>
		public NotFoundException( string msg, Exception innerException ) 
			: base( msg, innerException) {
            // The inner exception is kept only by the base class; ShortMessage still reports just
            // msg.
            internMsg = msg;
		}

		/// <summary>
		/// Constructs the exception with the specified text message.
		/// </summary>
		/// <param name="msg">
		/// A string that contains a composite format string, which describes the error.
		/// The content of message is intended to be understood by humans.
		/// The caller of this constructor is required to ensure that this string 
		/// has been localized for the current system culture.
		/// </param>
		/// <param name="args">
		/// An System.Object array containing zero or more objects to format.
		/// </param>
		public NotFoundException( string msg, params object[] args) 
			: base( string.Format( msg, args)) {
            // Formats a second time for the short message; e.g. msg "Item {0}" with args 7 gives
            // "Item 7" both here and in Message. A format error throws in the base call first.
            internMsg = string.Format( msg, args);
		}

		//---- properties --------------------------------------------------

		/// <summary>
		/// The message without Targetobject, Source, StackTrace and so on.
		/// </summary>
		public string ShortMessage { get { return internMsg; } }

	}//class NotFoundException

}//namespace
