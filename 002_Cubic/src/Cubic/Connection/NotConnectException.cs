/*
 * Connection exception whose fixed message says the connection is missing or closed.
 */
using System;

namespace Cubic.Connection
{
	/// <summary>连线未建立或已断开</summary>
	public class NotConnectException : ConnectionExceptionBase
	{
		public NotConnectException()
			: base("连线未建立或已断开") { }
	}
}
