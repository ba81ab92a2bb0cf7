/*
 * Binds IWICBitmapDecoder methods to WindowsCodecs.dll's exported proxy functions, which take the
 * raw interface pointer first and return an HRESULT. GetFrame hands back a new frame pointer that
 * the caller must release.
 */
using System;
using System.Runtime.InteropServices;

namespace Wic.ComTypes
{
	#pragma warning disable 1591

	class WICBitmapDecoder
	{
		[DllImport(MilDllNames.WindowsCodecs, EntryPoint = "IWICBitmapDecoder_GetFrameCount_Proxy")]
		internal extern static int GetFrameCount(
			IntPtr THIS_PTR,
			out uint pFrameCount);
		
		[DllImport(MilDllNames.WindowsCodecs, EntryPoint = "IWICBitmapDecoder_GetFrame_Proxy")]
		internal extern static int GetFrame(
			IntPtr THIS_PTR,
			uint index,
			out IntPtr ppIFrameDecode);
	}

	#pragma warning restore 1591
}
