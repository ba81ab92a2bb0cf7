/*
 * Connection exception with a fixed message: logged in elsewhere, connection center stopped.
 */
using System;

namespace Cubic.Connection
{
	/// <summary>登录被其他地方挤下线，连线中心已停用</summary>
	public class ServerCutlineException : ConnectionExceptionBase
	{
		public ServerCutlineException()
			: base("登录被其他地方挤下线，连线中心已停用") { }
	}
}
