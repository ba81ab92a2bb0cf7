/*
 * Exception type for account ID errors; its three internal constructors only forward to Exception.
 */
using System;

namespace Cubic.Trade
{
	public class AcctIDException : Exception
	{
		internal AcctIDException() : base() { }

		internal AcctIDException(string message) : base(message) { }

		internal AcctIDException(string message, Exception innerException)
			: base(message, innerException) { }
	}
}
