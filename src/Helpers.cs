/*
 * Provides string extensions that store text as Base64 of GZip-compressed UTF-8 and turn it back,
 * and a renderer that draws a WPF Drawing into a bitmap fitted to a target size with its aspect
 * ratio kept.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace BelneLia.LanroVex.MolecularDrawing.Helpers
{
    public static class TextCompression
    {
        public static string CompressText(this string text)
        {
            var compressed = new MemoryStream();
            using (var writer = new StreamWriter(new GZipStream(compressed, CompressionMode.Compress), new UTF8Encoding()))
            {
                writer.Write(text);
            }
            // This reads the stream only after the using block, because disposing the writer
            // flushes it and closes the GZip stream, which writes the compressed tail. ToArray
            // still works on the closed MemoryStream.
            return Convert.ToBase64String(compressed.ToArray());
        }

        public static string DecompressText(this string text)
        {
            using (var reader = new StreamReader(new GZipStream(new MemoryStream(Convert.FromBase64String(text)), CompressionMode.Decompress), new UTF8Encoding(), false))
            {
                return reader.ReadToEnd();
            }
        }
    }

    public static class ImageHelper
    {
        public static ImageSource GetRenderTargetBitmapLessThanTargetSize(Drawing vectorImage, Size size, Size targetSize)
        {
            // The smaller ratio keeps the whole drawing inside the target. For size 200x100 and
            // target 100x100, min(0.5, 1) = 0.5 gives a 100x50 bitmap.
            var scale = Math.Min(targetSize.Width / size.Width, targetSize.Height / size.Height);
            var visual = new DrawingVisual();
            using (var context = visual.RenderOpen())
            {
                context.PushTransform(new ScaleTransform(scale, scale));
                // The translation is pushed last, so it applies to the drawing first and moves the
                // bounds' top-left corner to the origin before scaling.
                context.PushTransform(new TranslateTransform(-vectorImage.Bounds.X, -vectorImage.Bounds.Y));
                context.DrawDrawing(vectorImage);
            }
            var bitmap = new RenderTargetBitmap((int)(size.Width * scale), (int)(size.Height * scale), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            return bitmap;
        }
    }
}
