using System;

namespace Cubic.Connection
{
	/// <summary>연관선로 기본 Exception</summary>
	public class GLBException : ConnectionExceptionBase
	{
		#region Constructor

		/// <summary>연관선로 기본 Exception</summary>
		/// <param name="message">예외에 대한 시스템 메세지</param>
		internal GLBException(string message)
			: base(message) { }

		/// <summary>연관선로 기본 Exception</summary>
		/// <param name="message">예외에 대한 시스템 메세지</param>
		/// <param name="innerException">포괄하고 있는 Exception</param>
		internal GLBException(string message, Exception innerException)
			: base(message, innerException) { }

		#endregion
	}
}
