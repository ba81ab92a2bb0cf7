/*
 * Two static helpers built on WPF imaging. One decodes a stream and turns it into a
 * System.Drawing.Bitmap through an in-memory BMP. The other renders a Rectangle into a bitmap and
 * returns it as PNG-encoded bytes.
 */
using System.Linq;
using System.IO;

namespace Cubic.CommonComponents.AutoArrange
{
    public class BitmapCreater
    {

        /// <summary>
        /// 转系统的bitmap
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static System.Drawing.Bitmap BitmapSourceToBitmap(System.IO.Stream source)
        {
            using (MemoryStream outStream = new MemoryStream())
            {
                // BitmapFrame.Create decodes the source stream, and re-encoding it as BMP gives
                // System.Drawing a format it can read.
                var encoder = new System.Windows.Media.Imaging.BmpBitmapEncoder()
                {
                    Frames = { System.Windows.Media.Imaging.BitmapFrame.Create(source) }
                }; //用来转换后缀的图片格式
                encoder.Save(outStream);
                outStream.Position = 0;
                using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(outStream))
                {
                    // A System.Drawing Bitmap made from a stream needs that stream to stay open.
                    // Copying it into a new Bitmap lets the MemoryStream be disposed when the
                    // using block ends.
                    return new System.Drawing.Bitmap(bmp);
                }
            }
        }

        public static byte[] GetJpgImage(System.Windows.Shapes.Rectangle uielement)
        {
            // Width and Height are truncated to whole pixels at 96 DPI, so a 100.7 × 40.2
            // rectangle gives a 100 × 40 bitmap.
            double width = uielement.Width;
            double height = uielement.Height;
            // The bitmap is created with Width as pixel width and Height as pixel height, and the
            // drawn rectangle uses the same order.
            var rtb = new System.Windows.Media.Imaging.RenderTargetBitmap((int)width, (int)height, 96d, 96d,
                                                                          System.Windows.Media.PixelFormats.Pbgra32);
            // Drawing the element through a VisualBrush into a new DrawingVisual paints it at the
            // origin, whatever its place in its parent.
            var vb = new System.Windows.Media.VisualBrush(uielement);
            var dv = new System.Windows.Media.DrawingVisual();
            using (System.Windows.Media.DrawingContext dc = dv.RenderOpen())
            {
                dc.DrawRectangle( //background 
                    vb, null, new System.Windows.Rect(new System.Windows.Point(0, 0), new System.Windows.Point(width, height)));
            }
            rtb.Render(dv);
            // The encoder is PNG, so the returned bytes are PNG data.
            System.Windows.Media.Imaging.PngBitmapEncoder savefile =
                new System.Windows.Media.Imaging.PngBitmapEncoder(); //png图片格式 
            savefile.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(rtb));
            byte[] image;
            using (var ms = new System.IO.MemoryStream())
            {
                savefile.Save(ms);
                image = ms.ToArray();
            }
            return image;
        }
    }
}
