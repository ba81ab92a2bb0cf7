/*
 * Connection exception with a fixed message saying the service center name changed.
 */
using System;

namespace Cubic.Connection
{
	/// <summary>服务中心名称已改变</summary>
	public class ServiceCenterNameChangedException : ConnectionExceptionBase
	{
		public ServiceCenterNameChangedException()
			: base("服务中心名称已改变") { }
	}
}
