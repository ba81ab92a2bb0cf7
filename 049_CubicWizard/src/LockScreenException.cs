/*
 * A public exception that other assemblies can catch but, with internal constructors, only this
 * assembly creates.
 */
using System;

namespace Cubic.Wizard
{
	public class LockScreenException : Exception
	{
		internal LockScreenException()
		{
		}

		internal LockScreenException(string message) : base(message)
		{
		}

		internal LockScreenException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
