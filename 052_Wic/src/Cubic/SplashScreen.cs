/*
 * Shows a borderless native popup that displays a PNG while the application starts. Open reads the
 * file into movable global memory and wraps it in an IStream. CreateBitmapBits decodes that stream
 * through WIC into a packed 32-bit DIB in a second global block. The DIB becomes a pattern brush
 * used as the window class background, so DefWindowProc's background painting draws the image. The
 * class is registered once per instance, the window is centred on the primary monitor's work area
 * and sized to the image, and Close destroys it on the thread that called Open.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Wic.ComTypes;

namespace Cubic
{
    class SplashScreen
    {
        #region constant number definition
        private const uint GMEM_MOVEABLE = 0x0002;

        private const int BitmapResourceId = 101;
        private const int SplashScreenResourceId = 101;
        private const string SplashScreenResourceType = "PNG";

        private const int CS_HREDRAW = 1;
        private const int CS_VREDRAW = 2;

        private const uint WS_POPUP = 0x80000000;
        private const uint WS_VISIBLE = 0x10000000;
        private const uint WS_EX_TOOLWINDOW = 0x00000080;

        public const int BI_RGB = 0;
        #endregion

        #region structure definition
        [StructLayoutAttribute(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class WNDCLASSEX
        {
            /// <summary>
            /// RegisterClassEx reads the structure size from this field, so it is filled with the
            /// marshalled size as soon as the object exists.
            /// </summary>
            public int cbSize = Marshal.SizeOf(typeof(WNDCLASSEX));
            public int style;
            /// <summary>
            /// Marshalled as a native function pointer; the static _splashWndProc field keeps the
            /// delegate reachable while the class stays registered.
            /// </summary>
            [MarshalAs(UnmanagedType.FunctionPtr)]
            public WindowProc lpfnWndProc;
            public int cbClsExtra;
            public int cbWndExtra;
            public IntPtr hInstance;
            public IntPtr hIcon;
            public IntPtr hCursor;
            public IntPtr hbrBackground;
            public string lpszMenuName;
            public string lpszClassName;
            public IntPtr hSmIcon;
        };

        private delegate IntPtr WindowProc(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);
        #endregion

        #region struct defintion
        internal struct MonitorInfo
        {
            public int Size;
            public RectStruct Monitor;
            public RectStruct WorkArea;
            public uint Flags;

            public void Init()
            {
                // 4 bytes of Size, two 16-byte rectangles and 4 bytes of Flags give 40, the same
                // value Open gets from Marshal.SizeOf.
                Size = 40;      // Size of this structure
            }
        }
        public struct Point
        {
            public Point(int x, int y)
            {
                this.x = x;
                this.y = y;
            }
            public int x;
            public int y;
        };
        public struct Size
        {
            public Size(int cx, int cy)
            {
                this.cx = cx;
                this.cy = cy;
            }
            public int cx;
            public int cy;
        };

        /// <summary>
        /// Sequential layout mirrors the 40-byte GDI header; CreateBitmapBits writes it at the
        /// start of the global block with the pixels right after it, forming a packed DIB.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct BITMAPINFOHEADER
        {
            public uint biSize;
            public int biWidth;
            public int biHeight;
            public short biPlanes;
            public short biBitCount;
            public int biCompression;
            public uint biSizeImage;
            public int biXPelsPerMeter;
            public int biYPelsPerMeter;
            public int biClrUsed;
            public int biClrImportant;
        }
        public enum DibColorTableType : uint
        {
            DIB_RGB_COLORS = 0,
            DIB_PAL_COLORS = 1
        }
        private enum MonitorOptions : uint
        {
            MONITOR_DEFAULTTONULL = 0x00000000,
            MONITOR_DEFAULTTOPRIMARY = 0x00000001,
            MONITOR_DEFAULTTONEAREST = 0x00000002
        }
        /// <summary>
        /// Right and Bottom are edge coordinates, not sizes, which is why Open subtracts Left and
        /// Top to get the work-area width and height.
        /// </summary>
        public struct RectStruct
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }
        #endregion

        #region user32.dll function
        [DllImport("user32.dll", EntryPoint = "SetWindowRgn")]
        static extern int SetWindowRgn(IntPtr hWnd, IntPtr hRgn, bool bRedraw);

        [DllImport("gdi32.dll", EntryPoint = "CreateRoundRectRgn")]
        static extern IntPtr CreateRoundRectRgn(int x1, int y1, int x2, int y2, int cx, int cy);

        [DllImport("gdi32")]
        public static extern IntPtr CreateDIBPatternBrush(IntPtr hPackedDIB, int wUsage);

        [DllImport("User32.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr CreateWindowEx(
            UInt32 dwExStyle,
            string lpClassName,
            string lpWindowName,
            UInt32 dwStyle,
            Int32 x,
            Int32 y,
            Int32 nWidth,
            Int32 nHeight,
            IntPtr hWndParent,
            IntPtr hMenu,
            IntPtr hInstance,
            IntPtr lpParam);

        [DllImport("User32.dll")]
        static extern bool DestroyWindow(IntPtr hWnd);

        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr MonitorFromPoint(
            [In] Point pt,
            [In] MonitorOptions dwFlags
            );

        [DllImport("user32.dll")]
        static extern bool GetMonitorInfo(IntPtr hMonitor, ref MonitorInfo lpmi);

        [DllImport("User32.dll", CharSet = CharSet.Unicode)]
        static extern short RegisterClassEx([In] WNDCLASSEX lpWndClass);

        [DllImport("User32.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr DefWindowProc(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("User32.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr LoadCursor(IntPtr hInstance, IntPtr lpCursorName);
        #endregion

        #region kernel32.dll function
        [DllImport("kernel32.dll")]
        static extern IntPtr CopyMemory(IntPtr destination, IntPtr source, uint length);

        [DllImport("kernel32.dll")]
        static extern IntPtr FindResource(IntPtr hModule, int lpName, string lpType);

        [DllImport("kernel32.dll")]
        static extern IntPtr GlobalAlloc(uint uFlags, uint dwBytes);

        [DllImport("kernel32.dll")]
        static extern IntPtr GlobalFree(IntPtr hMem);

        [DllImport("kernel32.dll")]
        static extern IntPtr GlobalLock(IntPtr hMem);

        [DllImport("kernel32.dll")]
        static extern IntPtr GlobalUnlock(IntPtr hMem);

        [DllImport("kernel32")]
        public extern static void ZeroMemory(IntPtr pointer, int size);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern IntPtr LoadResource(IntPtr hModule, IntPtr hResInfo);

        [DllImport("kernel32.dll")]
        static extern IntPtr LockResource(IntPtr hResData);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern uint SizeofResource(IntPtr hModule, IntPtr hResInfo);

        [DllImport("ole32.dll")]
        static extern int CreateStreamOnHGlobal(IntPtr hGlobal, bool fDeleteOnRelease, out IStream ppstm);
        #endregion

        #region private class members
        /// <summary>
        /// Zero whenever no window is open; Close tests it, so a second call does nothing.
        /// </summary>
        private IntPtr hwndSplash = IntPtr.Zero;

        private static readonly IntPtr IDC_ARROW = new IntPtr(32512);
        /// <summary>
        /// With no custom message handling, every message goes to DefWindowProc, which paints the
        /// class background brush.
        /// </summary>
        private static readonly WindowProc _splashWndProc = DefWindowProc;

        /// <summary>
        /// Set after the first successful registration, because a second RegisterClassEx with the
        /// same class name would fail.
        /// </summary>
        private bool _wndClassRregistered = false;
        private string _pngName;
        #endregion

        #region construct function
        public SplashScreen(string pngName)
        {
            _pngName = pngName;
        }
        #endregion

        #region useful class function
        /// <summary>
        /// Open and display the splash screen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerNonUserCode]
        public bool Open()
        {
            try
            {
                IntPtr hInstance = Marshal.GetHINSTANCE(typeof(SplashScreen).Module);
                IntPtr hGlobal;
                int cx;
                int cy;

                // Null when the file is missing or cannot be read; Open then returns false and no
                // window appears.
                IStream resourceStream = GetHBitmapFromFile(_pngName);
                if (resourceStream == null)
                {
                    return false;
                }
                // CreateBitmapBits leaves hGlobal zero on any failure, and that is the only thing
                // checked here.
                CreateBitmapBits(resourceStream, out hGlobal, out cx, out cy);
                if (hGlobal == IntPtr.Zero)
                {
                    return false;
                }
                IntPtr hbr = CreateDIBPatternBrush(hGlobal, 1);
                // When registration is skipped because the class already exists, the class keeps
                // the brush from its first registration and this new brush is not applied.
                if (registerWndClass(hInstance, hbr))
                {
                    IntPtr hMonitor = MonitorFromPoint(new Point(0, 0), MonitorOptions.MONITOR_DEFAULTTOPRIMARY);
                    MonitorInfo monitorInfo = new MonitorInfo();
                    // GetMonitorInfo needs Size set first; point (0,0) lies on the primary
                    // monitor, which MONITOR_DEFAULTTOPRIMARY also falls back to.
                    monitorInfo.Size = Marshal.SizeOf(typeof(MonitorInfo));
                    GetMonitorInfo(hMonitor, ref monitorInfo);
                    RectStruct workArea = monitorInfo.WorkArea;
                    Point windowPosition = new Point();
                    // Centres with integer division: Left 0, Right 1920 and cx 600 give x = (1920
                    // - 600) / 2 = 660; Top 0, Bottom 1040 and cy 400 give y = 320.
                    windowPosition.x = workArea.Left + ((workArea.Right - workArea.Left) - cx) / 2;
                    windowPosition.y = workArea.Top + ((workArea.Bottom - workArea.Top) - cy) / 2;
                    // WS_POPUP gives no caption or border, WS_VISIBLE shows the window at once,
                    // and WS_EX_TOOLWINDOW keeps it off the taskbar; the window is exactly cx by
                    // cy.
                    hwndSplash = CreateWindowEx(WS_EX_TOOLWINDOW, SplashScreenClassName, string.Empty,
                            WS_POPUP | WS_VISIBLE, windowPosition.x, windowPosition.y, cx, cy, IntPtr.Zero, IntPtr.Zero, hInstance, IntPtr.Zero);
                    // A round-rect region with a zero corner ellipse is a plain rectangle covering
                    // the whole image; after this call the window owns the region.
                    SetWindowRgn(hwndSplash, CreateRoundRectRgn(0, 0, cx, cy, 0, 0), true);
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Returns true if the class is already registered or registration succeeds;
        /// RegisterClassEx returns the class atom, which is zero on failure.
        /// </summary>
        private bool registerWndClass(IntPtr hInstance, IntPtr hbr)
        {
            if (_wndClassRregistered)
            {
                return true;
            }

            WNDCLASSEX wndex = new WNDCLASSEX();
            wndex.style = CS_VREDRAW | CS_HREDRAW;
            wndex.lpfnWndProc = _splashWndProc;
            wndex.cbClsExtra = 0;
            wndex.cbWndExtra = 0;
            wndex.hInstance = hInstance;
            wndex.hCursor = LoadCursor(IntPtr.Zero, IDC_ARROW);
            wndex.hbrBackground = hbr;
            wndex.lpszClassName = SplashScreenClassName;
            wndex.lpszMenuName = string.Empty;
            wndex.style = CS_VREDRAW | CS_HREDRAW;

            short return_value = RegisterClassEx(wndex);
            bool success = return_value != 0;
            if (success)
            {
                _wndClassRregistered = true;
            }

            return success;
        }
        /// <summary>
        /// RegisterClassEx and CreateWindowEx both look the class up by this name.
        /// </summary>
        private const string SplashScreenClassName = "CubicWelcomeScreen";

        /// <summary>
        /// Close the splash screen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerNonUserCode]
        public void Close()
        {
            if (hwndSplash == IntPtr.Zero)
            {
                return;
            }
            // Must run on the thread that created the window; Program posts this call to that
            // thread's dispatcher.
            DestroyWindow(hwndSplash);
            hwndSplash = IntPtr.Zero;
        }

        /// <summary>
        /// Decodes only the first frame through the chain factory, decoder, frame, converter to
        /// 32bpp BGRA and vertical flip, then copies it into a packed DIB. On success the caller
        /// owns hGlobal and gets the pixel size; on failure hGlobal is zero.
        /// </summary>
        private void CreateBitmapBits(IStream resourceStream, out IntPtr hGlobal, out int cx, out int cy)
        {
            hGlobal = IntPtr.Zero;
            cx = cy = 0;
            int hr = 0;
            IntPtr wICImagingFactory = IntPtr.Zero;
            IntPtr wICBitmapDecoder = IntPtr.Zero;
            IntPtr wICBitmapFrameDecode = IntPtr.Zero;
            IntPtr wICFormatConverter = IntPtr.Zero;
            IntPtr wICBitmapFlipRotator = IntPtr.Zero;
            try
            {
                hr = WICCodec.CreateImagingFactory(WICCodec.WINCODEC_SDK_VERSION, out wICImagingFactory);
                // WIC calls return an HRESULT that is negative on failure; each throw lands in the
                // catch below, which frees any allocated block.
                if (hr < 0) throw new Exception("CreateImagingFactory failed");

                Guid guidVendor = Guid.Empty;
                hr = WICImagingFactory.CreateDecoderFromStream(wICImagingFactory, resourceStream,
                        ref guidVendor, WICDecodeOptions.WICDecodeMetadataCacheOnDemand, out wICBitmapDecoder);
                if (hr < 0) throw new Exception("CreateDecoderFromStream failed");

                uint frameCount;
                hr = WICBitmapDecoder.GetFrameCount(wICBitmapDecoder, out frameCount);
                if (hr < 0) throw new Exception("GetFrameCount failed");

                for (uint frameIndex = 0; frameIndex < 1; ++frameIndex)
                {
                    hr = WICBitmapDecoder.GetFrame(wICBitmapDecoder, frameIndex, out wICBitmapFrameDecode);
                    if (hr < 0) throw new Exception("GetFrame failed");

                    int cbStride = 0;

                    hr = WICImagingFactory.CreateFormatConverter(wICImagingFactory, out wICFormatConverter);
                    if (hr < 0) throw new Exception("CreateFormatConverter failed");

                    // Converting to 32-bit BGRA matches the biBitCount 32 BI_RGB header written
                    // below, whatever the PNG's own pixel format.
                    Guid pixelFormatDst = WICPixelFormatGUIDs.WICPixelFormat32bppBGRA;
                    hr = WICFormatConverter.Initialize(
                            wICFormatConverter,
                            wICBitmapFrameDecode,
                            ref pixelFormatDst,
                            DitherType.DitherTypeNone,
                            IntPtr.Zero, 0.0, WICPaletteType.WICPaletteTypeCustom);
                    if (hr < 0) throw new Exception("Initialize failed");

                    hr = WICImagingFactory.CreateBitmapFlipRotator(wICImagingFactory, out wICBitmapFlipRotator);
                    if (hr < 0) throw new Exception("CreateBitmapFlipRotator failed");

                    // A positive biHeight declares a bottom-up DIB, so the image is flipped
                    // vertically to put its last row first in memory.
                    WICBitmapFlipRotator.Initialize(
                            wICBitmapFlipRotator,
                            wICFormatConverter,
                            WICBitmapTransformOptions.WICBitmapTransformFlipVertical);

                    uint cx_, cy_;
                    hr = WICBitmapSource.GetSize(wICBitmapFlipRotator, out cx_, out cy_);
                    if (hr < 0) throw new Exception("GetSize failed");
                    // Four bytes per pixel: a width of 301 gives 1204 bytes per row.
                    cbStride = (int)(cx_ * 4);

                    // make sure the stride is wordalign
                    int cbwordalign = Marshal.SizeOf(typeof(Int32));
                    // Rounds up to a multiple of 4: (1204 + 3) / 4 * 4 = 1204, unchanged, since
                    // 32-bit rows are already aligned.
                    cbStride = (cbStride + cbwordalign - 1) / cbwordalign * cbwordalign;

                    // calculate the total size of the header and the image.
                    int cbTotalSize = Marshal.SizeOf(typeof(BITMAPINFOHEADER)) + cbStride * (int)cy_;

                    // Create a memory block object
                    // Initialize the BITMAPINFO

                    hGlobal = GlobalAlloc(GMEM_MOVEABLE, (uint)cbTotalSize);
                    if (hGlobal == IntPtr.Zero)
                        throw new Exception("GlobalAlloc failed");

                    IntPtr hMemory = GlobalLock(hGlobal);
                    if (hMemory == IntPtr.Zero)
                        throw new Exception("GlobalLock failed");

                    // Pixels start right after the header; a 32-bit BI_RGB header with biClrUsed 0
                    // needs no colour table between them.
                    IntPtr pvBits = new IntPtr(hMemory.ToInt64() + Marshal.SizeOf(typeof(BITMAPINFOHEADER)));
                    ZeroMemory(hMemory, Marshal.SizeOf(typeof(BITMAPINFOHEADER)));
                    Marshal.StructureToPtr(new BITMAPINFOHEADER
                    {
                        biSize = (uint)Marshal.SizeOf(typeof(BITMAPINFOHEADER)),
                        biPlanes = 1,
                        biBitCount = 32,
                        biCompression = BI_RGB,
                        biWidth = (int)cx_,
                        biHeight = (int)cy_,
                        biSizeImage = (uint)cbStride * cy_
                    }, hMemory, false);

                    Int32Rect rect = new Int32Rect();
                    rect.x = 0;
                    rect.y = 0;
                    // A width or height above int.MaxValue, or a stride times height above
                    // uint.MaxValue, throws OverflowException here, and the catch turns that into
                    // a zero hGlobal.
                    checked
                    {
                        uint width = cx_;
                        cx = (int)width;
                        rect.width = (int)width;
                        uint height = cy_;
                        cy = (int)height;
                        rect.height = (int)height;
                        hr = WICBitmapSource.CopyPixels(wICBitmapFlipRotator, ref rect, (uint)cbStride, (uint)cbStride * cy_, pvBits);
                    }
                    // Unlocked before the handle is returned; the block stays allocated for the
                    // pattern brush.
                    GlobalUnlock(hGlobal);
                    // Only exactly zero counts as success here, unlike the negative-HRESULT checks
                    // above.
                    if (hr != 0)
                        throw new Exception("CopyPixels failed");
                }
            }
            catch
            {
                // cx and cy may already be set when this runs; Open relies on hGlobal being zero,
                // not on the sizes.
                if (hGlobal != IntPtr.Zero)
                    GlobalFree(hGlobal);
                hGlobal = IntPtr.Zero;
            }
            finally
            {
                // Releases the interfaces in reverse order of creation; ReleaseInterface skips
                // zero pointers, so this works wherever the try stopped.
                Helper.ReleaseInterface(ref wICBitmapFlipRotator);
                Helper.ReleaseInterface(ref wICFormatConverter);
                Helper.ReleaseInterface(ref wICBitmapFrameDecode);
                Helper.ReleaseInterface(ref wICBitmapDecoder);
                Helper.ReleaseInterface(ref wICImagingFactory);
            }
        }

        /// <summary>
        /// Copies the whole file into movable global memory and wraps it in an IStream for the
        /// decoder; any exception, including a missing file, yields null.
        /// </summary>
        private IStream GetHBitmapFromFile(string path)
        {
            IStream stream = null;
            try
            {
                path = System.IO.Path.GetFullPath(path);
                using (System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Open))
                {
                    IntPtr pGlobal = GlobalAlloc(GMEM_MOVEABLE, (uint)fs.Length);
                    if (pGlobal != IntPtr.Zero)
                    {
                        IntPtr lpPointer = GlobalLock(pGlobal);
                        byte[] bytes = new byte[fs.Length];
                        fs.Read(bytes, 0, (int)fs.Length);
                        Marshal.Copy(bytes, 0, lpPointer, bytes.Length);
                        // With fDeleteOnRelease false, releasing the stream does not free pGlobal.
                        CreateStreamOnHGlobal(pGlobal, false, out stream);
                    }
                }
            }
            catch (Exception)
            {
            }
            return stream;
        }
        #endregion
    }
}
