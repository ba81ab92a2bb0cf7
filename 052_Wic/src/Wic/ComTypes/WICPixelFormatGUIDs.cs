/*
 * Holds the WIC pixel-format GUID for 32-bit BGRA, the converter's target format.
 */
using System;

namespace Wic.ComTypes
{
	#pragma warning disable 1591

	static class WICPixelFormatGUIDs
	{
		internal static readonly Guid WICPixelFormat32bppBGRA = new Guid(1876804388, 19971, 19454, 177, 133, 61, 119, 118, 141, 201, 15);
	}

	#pragma warning restore 1591
}
