/*
 * Declares the WIC enum values, a rectangle struct and static P/Invoke classes for the imaging
 * factory, format converter and flip rotator. Each binding calls an exported proxy in
 * WindowsCodecs.dll that takes the interface pointer as its first argument and returns an HRESULT.
 * Every interface pointer they hand back belongs to the caller, and SplashScreen releases it with
 * Helper.ReleaseInterface.
 */
using System;
using System.Runtime.InteropServices;

namespace Wic.ComTypes
{
	#pragma warning disable 1591

	//DitherType
	enum DitherType
	{
		DitherTypeNone = 0,
	}

	//struct Int32Rect
	struct Int32Rect
	{
		/// <summary>
		/// Field order x, y, width, height matches the four-int rectangle that CopyPixels takes by
		/// reference.
		/// </summary>
		internal int x;

		internal int y;

		internal int width;

		internal int height;
	}

	//class WICBitmapFlipRotator
	static class WICBitmapFlipRotator
	{
		[DllImport(MilDllNames.WindowsCodecs, EntryPoint = "IWICBitmapFlipRotator_Initialize_Proxy")]
		internal extern static int Initialize(
			IntPtr THIS_PTR,
			IntPtr pISource,
			WICBitmapTransformOptions options);
	}

	//WICBitmapTransformOptions
	enum WICBitmapTransformOptions
	{
		WICBitmapTransformFlipVertical = 16,
	}

	//class WICCodec
	static class WICCodec
	{
		/// <summary>
		/// Passed unchanged to CreateImagingFactory as its SDK version argument.
		/// </summary>
		internal const int WINCODEC_SDK_VERSION = 0x0236;

		[DllImport(MilDllNames.WindowsCodecs, EntryPoint = "WICCreateImagingFactory_Proxy")]
		public extern static int CreateImagingFactory(
			uint SDKVersion,
			out IntPtr ppICodecFactory);

	}

	//WICDecodeOptions
	enum WICDecodeOptions
	{
		WICDecodeMetadataCacheOnDemand = 0,
	}

	//class WICFormatConverter
	static class WICFormatConverter
	{
		 [DllImport(MilDllNames.WindowsCodecs, EntryPoint = "IWICFormatConverter_Initialize_Proxy")]
		 internal extern static int Initialize(
			 IntPtr THIS_PTR,
			 IntPtr pISource,
			 ref Guid dstPixelFormatGuid,
			 DitherType dither,
			 IntPtr pIPalette,
			 double alphaThresholdPercent,
			 WICPaletteType paletteTranslate);
	}

	//class WICImagingFactory
	static class WICImagingFactory
	{
		/// <summary>
		/// The managed IStream is passed to the native proxy as a COM interface pointer.
		/// </summary>
		[DllImport(MilDllNames.WindowsCodecs, EntryPoint = "IWICImagingFactory_CreateDecoderFromStream_Proxy")]
		internal extern static int CreateDecoderFromStream(
			IntPtr pICodecFactory,
			System.Runtime.InteropServices.ComTypes.IStream pIStream,
			ref Guid guidVendor,
			WICDecodeOptions metadataFlags,
			out IntPtr ppIDecode);

		[DllImport(MilDllNames.WindowsCodecs, EntryPoint = "IWICImagingFactory_CreateFormatConverter_Proxy")]
		internal extern static int CreateFormatConverter(
			IntPtr pICodecFactory,
			out IntPtr ppFormatConverter);

		[DllImport(MilDllNames.WindowsCodecs, EntryPoint = "IWICImagingFactory_CreateBitmapFlipRotator_Proxy")]
		internal extern static int CreateBitmapFlipRotator(
			IntPtr pICodecFactory,
			out IntPtr ppBitmapFlipRotator);
	}

	//WICPaletteType
	enum WICPaletteType
	{
		WICPaletteTypeCustom = 0,
	}

	#pragma warning restore 1591
}
