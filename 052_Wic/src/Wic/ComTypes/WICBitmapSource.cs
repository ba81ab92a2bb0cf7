/*
 * Binds the IWICBitmapSource size and pixel-copy methods. CopyPixels writes the rectangle's rows
 * cbStride bytes apart into a buffer of cbPixelsSize bytes starting at pvPixels.
 */
using System;
using System.Runtime.InteropServices;

namespace Wic.ComTypes
{
	#pragma warning disable 1591
		
	/// <summary>
	/// Wrapper around IWICBitmapSource
	/// </summary>
	class WICBitmapSource
	{
		[DllImport(MilDllNames.WindowsCodecs, EntryPoint = "IWICBitmapSource_GetSize_Proxy")]
		internal extern static int GetSize(
			IntPtr THIS_PTR,
			out uint puiWidth,
			out uint puiHeight);

		[DllImport(MilDllNames.WindowsCodecs, EntryPoint = "IWICBitmapSource_CopyPixels_Proxy")]
		internal extern static int CopyPixels(
			IntPtr THIS_PTR,
			ref Int32Rect prc,
			uint cbStride,
			uint cbPixelsSize,
			IntPtr pvPixels);
	}
	
	#pragma warning restore 1591
}
