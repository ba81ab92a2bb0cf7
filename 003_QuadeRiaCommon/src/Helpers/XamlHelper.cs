/*
 * Static helpers that turn XAML from files, strings and application resources into WPF objects and
 * back, build pack URIs that point into an assembly, and load images as WPF ImageSource or
 * System.Drawing images. The two GetRelativeUri overloads prefix "component" and the assembly's
 * short name, and InitializeComponent uses the Assembly overload to load a component's own XAML.
 * The image loaders build the same pack format by hand and hand the string to
 * ImageSourceConverter. GetResourceImageFromAssembly(Assembly, string) chains that loader into
 * BitmapSourceToBitmap, which copies WPF pixels through an unmanaged buffer into a GDI+ Bitmap.
 */
using System;
using System.Reflection;
using System.IO;
using System.Windows;
using System.Windows.Markup;
using System.Xml;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Resources;
using System.Runtime.InteropServices;

namespace QuadeRia.Common.Helpers
{
    public static class XamlHelper
    {
        #region XAML

        public static object LoadXamlFromFile(string file)
        {
            // XmlReader.Create accepts a path or URI string; XamlReader.Load parses the whole file
            // and returns the root object of the markup.
            XmlReader reader = XmlReader.Create(file);
            return XamlReader.Load(reader);
        }

        public static object LoadXamlFromResource(string uri)
        {
            // The URI is resolved against the application's resources, e.g. "/Views/Main.xaml";
            // the null checks below cover a missing result.
            Uri u = new Uri(uri, UriKind.Relative);
            StreamResourceInfo srInfo = Application.GetResourceStream(u);

            if (srInfo != null && srInfo.Stream != null)
            {
                using (StreamReader streamReader = new StreamReader(srInfo.Stream))
                {
                    // XamlReader reads the raw BaseStream synchronously, so the object tree is
                    // complete before the using block disposes the reader and its stream.
                    return XamlReader.Load(streamReader.BaseStream);
                }
            }
            else
            {
                // Callers get null both when the resource info and when its stream is missing.
                return null;
            }
        }

        public static string GetXamlFromResource(string uri)
        {
            Uri u = new Uri(uri, UriKind.Relative);
            StreamResourceInfo srInfo = Application.GetResourceStream(u);
            if (srInfo != null && srInfo.Stream != null)
            {
                using (StreamReader streamReader = new StreamReader(srInfo.Stream))
                {
                    // The XAML text is returned unparsed, for callers that want to edit or inspect
                    // it before loading.
                    return streamReader.ReadToEnd();
                }
            }
            else
            {
                // An empty string, not null, marks a missing resource, so callers can't tell it
                // apart from an empty file.
                return "";
            }
        }

        public static object LoadBXamlFromResource(string uri)
        {
            Uri u = new Uri(uri, UriKind.Relative);
            // LoadComponent loads compiled XAML from a relative pack path such as
            // "/Lib;component/View.xaml" and returns its root object.
            return Application.LoadComponent(u);
        }

        /// <summary>
        ///  Convert XAML code string to UI controls object.
        ///  Such as:<Button x:Name="btn1" Width="30" Height="20"></Button>
        /// </summary>
        public static object CreateElementFromString(string s)
        {
            // The string must be a complete XAML element whose result type is decided by its root
            // tag.
            StringReader stringReader = new StringReader(s);
            //introduce XmlReader to invoke the XamlParse,
            //otherwise can't read xaml attribute info.
            XmlReader xmlReader = XmlReader.Create(stringReader, new XmlReaderSettings());
            return XamlReader.Load(xmlReader);
        }

        public static string ConvertElementToString(object obj)
        {
            // XamlWriter.Save serializes the object's current property values, so its output can
            // be fed back into CreateElementFromString.
            return XamlWriter.Save(obj);
        }

        #endregion

        #region Image

        public static object FindGlobalResource(string resourceKey)
        {
            // TryFindResource searches the application's resource dictionaries and returns null
            // for an unknown key instead of throwing.
            return Application.Current.TryFindResource(resourceKey);
        }

        public static string FindGlobalStringResource(string resourceKey)
        {
            object res = Application.Current.TryFindResource(resourceKey);
            // A missing key yields "", while a resource that exists but isn't a string yields null
            // from the as-cast.
            if (res == null) return "";

            return res as string;
        }

        public static Uri GetRelativeUri(string partUri, UriKind kind = UriKind.Relative)
        {
            // GetCallingAssembly names the assembly of the method that called this one, so the URI
            // points into the caller's assembly, not this library's.
            string assemblyName = Assembly.GetCallingAssembly().GetName().Name;
            if (kind == UriKind.Relative)
            {
                // This check is case-sensitive; "Images/a.png" in assembly Lib becomes
                // "/Lib;component/Images/a.png".
                if (!partUri.StartsWith("component/"))
                {
                    partUri = "component/" + partUri;
                }

                return new Uri(string.Format("/{0};{1}", assemblyName, partUri), kind);
            }
            else
            {
                if (partUri.ToLower().StartsWith("component"))
                {
                    return new Uri(string.Format("pack://application:,,,/{0};{1}", assemblyName, partUri), UriKind.Absolute);
                }
                else
                {
                    return new Uri(string.Format("pack://application:,,,/{0};component{1}", assemblyName, partUri), UriKind.Absolute);
                }
            }
        }

        /// <summary>
        /// Loads the XAML named after the component's class (e.g. TradeInquire.xaml) from the
        /// root of the component's own assembly into the component.
        /// </summary>
        public static void InitializeComponent(object component)
        {
            Type type = component.GetType();
            Application.LoadComponent(component, GetRelativeUri(type.Assembly, type.Name + ".xaml"));
        }

        public static Uri GetRelativeUri(Assembly assembly, string partUri, UriKind kind = UriKind.Relative)
        {
            // A null assembly gives a null URI; otherwise the rules match the caller-based
            // overload, with the given assembly's name in place of the caller's.
            if (assembly == null) return null;
            string assemblyName = assembly.GetName().Name;
            if (kind == UriKind.Relative)
            {
                if (!partUri.StartsWith("component/"))
                {
                    partUri = "component/" + partUri;
                }

                return new Uri(string.Format("/{0};{1}", assemblyName, partUri), kind);
            }
            else
            {
                if (partUri.ToLower().StartsWith("component"))
                {
                    return new Uri(string.Format("pack://application:,,,/{0};{1}", assemblyName, partUri), UriKind.Absolute);
                }
                else
                {
                    return new Uri(string.Format("pack://application:,,,/{0};component{1}", assemblyName, partUri), UriKind.Absolute);
                }
            }
        }

        public static ImageSource GetRelativeImageFromUri(string uri)
        {
            // Null or empty input returns null before any URI is built.
            if (string.IsNullOrEmpty(uri)) return null;
            // The path is appended right after "component" in the calling assembly's pack URI, so
            // "/Images/a.png" must carry its leading slash.
            uri = string.Format("pack://application:,,,/{0};component{1}", Assembly.GetCallingAssembly().GetName().Name, uri);
            ImageSourceConverter converter = new ImageSourceConverter();
            return converter.ConvertFromString(uri) as ImageSource;
        }

        public static ImageSource GetImageFromUri(string uri)
        {
            if (string.IsNullOrEmpty(uri)) return null;
            // The string is used as given, so it must already be a full URI or path that
            // ImageSourceConverter accepts.
            ImageSourceConverter converter = new ImageSourceConverter();
            return converter.ConvertFromString(uri) as ImageSource;
        }

        public static ImageSource GetRelativeImageFromUri(Assembly assembly, string uri)
        {
            if (assembly == null || string.IsNullOrEmpty(uri)) return null;
            // Same pack format as the caller-based overload, but naming the supplied assembly.
            uri = string.Format("pack://application:,,,/{0};component{1}", assembly.GetName().Name, uri);
            ImageSourceConverter converter = new ImageSourceConverter();
            return converter.ConvertFromString(uri) as ImageSource;
        }

        public static System.Drawing.Image GetEmbeddedImageFromAssembly(Assembly assembly, string uri)
        {
            if (assembly == null || string.IsNullOrEmpty(uri)) return null;
            // The name here is a manifest (embedded) resource name, not a pack path; an unknown
            // name gives a null stream and a null result.
            Stream oStream = assembly.GetManifestResourceStream(uri);
            if (oStream == null) return null;
            // The stream stays open because Image.FromStream needs it for the lifetime of the
            // image.
            return System.Drawing.Image.FromStream(oStream);
        }

        public static System.Drawing.Image GetResourceImageFromAssembly(string uri)
        {
            if (string.IsNullOrEmpty(uri)) return null;
            // The single-argument Uri constructor parses an absolute URI, so a relative path makes
            // it throw rather than return null.
            StreamResourceInfo sri = Application.GetResourceStream(new Uri(uri));
            if (sri != null && sri.Stream != null)
                return new System.Drawing.Bitmap(sri.Stream);
            return null;
        }

        public static System.Drawing.Image GetResourceImageFromAssembly(Assembly assembly, string uri)
        {
            if (assembly == null || string.IsNullOrEmpty(uri)) return null;
            // Loads through the pack-URI image loader, then copies the result into a GDI+ bitmap.
            ImageSource rtn = GetRelativeImageFromUri(assembly, uri);
            if (rtn == null) return null;
            return BitmapSourceToBitmap(rtn as BitmapSource);
        }

        public static System.Drawing.Bitmap CopyBitmap(System.Drawing.Bitmap bitmap, int cropX, int cropY, int cropWidth, int cropHeight)
        {
            var rect = new System.Drawing.Rectangle(cropX, cropY, cropWidth, cropHeight);
            // Clone keeps the source pixel format; the rectangle must lie inside the bitmap.
            return bitmap.Clone(rect, bitmap.PixelFormat);
        }

        public static System.Drawing.Bitmap BitmapSourceToBitmap(BitmapSource srs)
        {
            System.Drawing.Bitmap map = null;
            // Converting to Pbgra32 makes the byte layout match the premultiplied 32-bit ARGB
            // format that the GDI+ Bitmap reads below.
            if (srs.Format != PixelFormats.Pbgra32)
                srs = new FormatConvertedBitmap(srs, PixelFormats.Pbgra32, null, 0);
            int width = srs.PixelWidth;
            int height = srs.PixelHeight;
            // Stride is bytes per row: Pbgra32 has 32 bits, so (32 + 7) / 8 = 4 bytes, and a
            // 100-pixel row takes 400 bytes.
            int stride = width * ((srs.Format.BitsPerPixel + 7) / 8);

            // One buffer holds every row; 50 rows of 400 bytes need 20000 bytes.
            byte[] pixels = new byte[height * stride];

            srs.CopyPixels(pixels, stride, 0);

            // The pixels go to unmanaged memory so the wrapping Bitmap gets a fixed pointer that
            // the garbage collector won't move.
            IntPtr ptr = Marshal.AllocHGlobal(pixels.Length);
            Marshal.Copy(pixels, 0, ptr, pixels.Length);
            // A temporary Bitmap reads its pixels from the unmanaged block at ptr as premultiplied
            // 32-bit ARGB; the returned Bitmap is a copy, so the block is released afterwards.
            try
            {
                using (var wrapped = new System.Drawing.Bitmap(width, height, stride, System.Drawing.Imaging.PixelFormat.Format32bppPArgb, ptr))
                {
                    map = new System.Drawing.Bitmap(wrapped);
                }
            }
            finally
            {
                // Freed in finally so the block is released even when creating either Bitmap
                // throws.
                Marshal.FreeHGlobal(ptr);
            }


            return map;
        }
        #endregion
    }
}
