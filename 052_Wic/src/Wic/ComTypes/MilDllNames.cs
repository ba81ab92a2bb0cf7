/*
 * Holds the WIC library file name that every WIC P/Invoke here binds to.
 */
namespace Wic.ComTypes
{
	class MilDllNames
	{
		internal const string WindowsCodecs = "WindowsCodecs.dll";
	}
}
