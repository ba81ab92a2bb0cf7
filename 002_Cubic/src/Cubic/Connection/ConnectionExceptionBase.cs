using System;
using System.Runtime.Serialization;

namespace Cubic.Connection
{
	/// <summary>ConnectionExceptionBase Exception</summary>
	public class ConnectionExceptionBase : Exception
	{
		#region Constructor

		/// <summary>
		/// Create a new ConnectionExceptionBase object
		/// </summary>
		public ConnectionExceptionBase() { }

		/// <summary>
		/// Create a new ConnectionExceptionBase object
		/// </summary>
		/// <param name="message">The exception message</param>
		public ConnectionExceptionBase(string message) : base(message) { }

		/// <summary>
		/// Create a new ConnectionExceptionBase object
		/// </summary>
		/// <param name="info">Serialized object data about the exception being thrown</param>
		/// <param name="context">Contextual information about the source or destination</param>
		protected ConnectionExceptionBase(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Create a new ConnectionExceptionBase object
		/// </summary>
		/// <param name="message">The exception message</param>
		/// <param name="innerException">A reference to the inner exception that is the cause of this exception.</param>
		public ConnectionExceptionBase(string message, Exception innerException)
			: base(message, innerException) { }
		#endregion
	}
}
