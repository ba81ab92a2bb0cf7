/*
 * Connection exception whose fixed message says the service has no connection.
 */
using System;

namespace Cubic.Connection
{
	/// <summary>没有该服务的连线</summary>
	public class NoServiceConnectException : ConnectionExceptionBase
	{
		public NoServiceConnectException()
			: base("没有该服务的连线") { }
	}
}
