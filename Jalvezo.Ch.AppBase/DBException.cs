/*
 * Exception subclass that adds no members; its four constructors pass straight to Exception,
 * including the protected one used when deserializing.
 */
using System;
using System.Runtime.Serialization ;

namespace Jalvezo.Ch.AppBase
{
	[Serializable]
	public class	DbException : Exception
	{
		public DbException() : base(){}
		public DbException(string	message)	: base(message) {}
		public DbException(string	message,Exception	innerException)	: base(message,innerException) {}
		protected DbException(SerializationInfo	info,StreamingContext	context)	: base(info,context) {}
	}
}
