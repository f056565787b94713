/*
 * Turns byte buffers, GDI+ images, SVG resources and geometries into frozen WPF bitmaps and back,
 * and composes images by drawing into an off-screen visual. Many WPF results pass through Render,
 * which rasterizes a DrawingVisual at 96 DPI so one drawing unit is one pixel, and then through
 * Freeze. Conversions to GDI+ go through an in-memory PNG, and byte output is JPEG.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace Broker.Common.Services.ImageManip
{
    /// <summary>
    /// Converts between WPF and GDI+ images, renders geometries and SVG path icons, and encodes
    /// frames (JPEG). Results are frozen, so any thread may use them.
    /// </summary>
    internal class ImageManipService : IImageManipService
    {
        private const double Dpi = 96;

        public BitmapSource Create(byte[] buffer)
        {
            using var stream = new MemoryStream(buffer);
            // OnLoad decodes the whole buffer now, so the stream can be disposed when this method
            // returns.
            return Freeze(BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad));
        }

        /// <summary>
        /// The part of the image around the normalized zoom center, zoomFactor of its size but not smaller than minimumSize.
        /// </summary>
        public BitmapSource Crop(BitmapSource image, Point zoomCenter, Size minimumSize, double zoomFactor = 0.25)
        {
            // Each side of the crop is zoomFactor of the image, raised to minimumSize and capped
            // at the image. The corner centers the crop on zoomCenter (0..1 of the image) and is
            // pushed back inside. Example: a 1000x800 image, minimum 100x100, factor 0.25 and
            // center (0.9, 0.5) give a 250x200 crop at x = min(750, 900 - 125) = 750 and y = 400 -
            // 100 = 300.
            var width = (int)Math.Min(image.PixelWidth, Math.Max(minimumSize.Width, image.PixelWidth * zoomFactor));
            var height = (int)Math.Min(image.PixelHeight, Math.Max(minimumSize.Height, image.PixelHeight * zoomFactor));
            var x = (int)Math.Max(0, Math.Min(image.PixelWidth - width, zoomCenter.X * image.PixelWidth - width / 2.0));
            var y = (int)Math.Max(0, Math.Min(image.PixelHeight - height, zoomCenter.Y * image.PixelHeight - height / 2.0));
            return Freeze(new CroppedBitmap(image, new Int32Rect(x, y, width, height)));
        }

        /// <summary>
        /// The action receives the drawing context and the image and must draw the image itself for
        /// it to appear; the result has the image's pixel size.
        /// </summary>
        public BitmapSource Draw(BitmapSource image, Action<DrawingContext, ImageSource> action)
        {
            return Draw(image, image.PixelWidth, image.PixelHeight, action);
        }

        public BitmapSource Draw(ImageSource image, int pixelWidth, int pixelHeight, Action<DrawingContext, ImageSource> action)
        {
            return Render(pixelWidth, pixelHeight, dc => action(dc, image));
        }

        public BitmapSource HorizontallyAlign(IEnumerable<BitmapSource> images, int widthHeightSize)
        {
            var list = images.ToList();
            // Lays the images left to right in square cells of widthHeightSize, each stretched to
            // its cell; an empty list yields one blank cell.
            return Render(Math.Max(1, list.Count) * widthHeightSize, widthHeightSize, dc =>
            {
                for (var i = 0; i < list.Count; i++)
                    dc.DrawImage(list[i], new Rect(i * widthHeightSize, 0, widthHeightSize, widthHeightSize));
            });
        }

        public BitmapSource HorizontallyAlign(IEnumerable<Color> colors, int widthHeightSize)
        {
            var list = colors.ToList();
            // Uses the same layout with one solid square per color; three colors at 16 give a
            // 48x16 strip.
            return Render(Math.Max(1, list.Count) * widthHeightSize, widthHeightSize, dc =>
            {
                for (var i = 0; i < list.Count; i++)
                    dc.DrawRectangle(new SolidColorBrush(list[i]), null, new Rect(i * widthHeightSize, 0, widthHeightSize, widthHeightSize));
            });
        }

        public byte[] ToBuffer(BitmapSource bitmap)
        {
            var encoder = new JpegBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            using var stream = new MemoryStream();
            encoder.Save(stream);
            return stream.ToArray();
        }

        public byte[] ToBuffer(System.Drawing.Bitmap bitmap)
        {
            using var stream = new MemoryStream();
            bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
            return stream.ToArray();
        }

        /// <summary>
        /// The path data of an SVG resource, scaled to fit maxWidth by maxHeight.
        /// </summary>
        public Geometry ToGeometry(Uri svgPackUri, int maxWidth = 1, int maxHeight = 1)
        {
            XDocument svg;
            using (var stream = Application.GetResourceStream(svgPackUri)!.Stream)
                svg = XDocument.Load(stream);

            var group = new GeometryGroup { FillRule = FillRule.Nonzero };
            // Every element named path with a d attribute, at any depth and in any namespace,
            // becomes one child of the group.
            foreach (var path in svg.Descendants().Where(x => x.Name.LocalName == "path" && x.Attribute("d") != null))
                group.Children.Add(Geometry.Parse(path.Attribute("d")!.Value));

            var viewBox = (string?)svg.Root?.Attribute("viewBox");
            // The viewBox's spaces become commas so Rect.Parse can read it; without a viewBox the
            // paths' own bounds are used. Example: viewBox "0 0 24 24" with max 48x32 gives scale
            // min(2, 1.33) = 1.33, so the icon is 32x32 at the origin.
            var box = viewBox != null ? Rect.Parse(viewBox.Replace(' ', ',')) : group.Bounds;
            var scale = Math.Min(maxWidth / box.Width, maxHeight / box.Height);
            var transform = new TransformGroup();
            transform.Children.Add(new TranslateTransform(-box.X, -box.Y));
            transform.Children.Add(new ScaleTransform(scale, scale));
            group.Transform = transform;
            return Freeze(group);
        }

        /// <summary>
        /// An icon holding the image as PNG, size by size (the image's own size when 0).
        /// </summary>
        public System.Drawing.Icon ToIcon(System.Drawing.Image image, int size = 0, bool keepAspectRatio = true)
        {
            // With size 0 the icon is as large as the image's longer side, and the image is scaled
            // into the square and centered. Example: a 200x100 image with size 0 and kept aspect
            // ratio is drawn 200x100 at (0, 50); without it, the image is stretched to 200x200.
            size = size > 0 ? size : Math.Max(image.Width, image.Height);
            using var square = new System.Drawing.Bitmap(size, size);
            using (var graphics = System.Drawing.Graphics.FromImage(square))
            {
                var scaleX = (double)size / image.Width;
                var scaleY = (double)size / image.Height;
                if (keepAspectRatio)
                    scaleX = scaleY = Math.Min(scaleX, scaleY);
                var width = (int)(image.Width * scaleX);
                var height = (int)(image.Height * scaleY);
                graphics.DrawImage(image, (size - width) / 2, (size - height) / 2, width, height);
            }

            using var png = new MemoryStream();
            square.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            using var ico = new MemoryStream();
            using (var writer = new BinaryWriter(ico, System.Text.Encoding.ASCII, true))
            {
                // ICONDIR, then one ICONDIRENTRY pointing at the PNG that follows.
                writer.Write((short)0);
                writer.Write((short)1);
                writer.Write((short)1);
                // In the ICO format a width or height byte of 0 means 256, so sizes of 256 and up
                // are stored as 0.
                writer.Write((byte)(size >= 256 ? 0 : size));
                writer.Write((byte)(size >= 256 ? 0 : size));
                writer.Write((byte)0);
                writer.Write((byte)0);
                writer.Write((short)1);
                writer.Write((short)32);
                writer.Write((int)png.Length);
                // The PNG's offset: 6 bytes of ICONDIR plus one 16-byte entry makes 22.
                writer.Write(22);
                writer.Write(png.ToArray());
            }

            ico.Position = 0;
            return new System.Drawing.Icon(ico);
        }

        public System.Drawing.Image ToImage(DrawingImage drawingImage, int width = 0, int height = 0)
        {
            // A zero width or height falls back to the drawing's size, rounded up.
            width = width > 0 ? width : (int)Math.Ceiling(drawingImage.Width);
            height = height > 0 ? height : (int)Math.Ceiling(drawingImage.Height);
            return ToImage(Render(width, height, dc => dc.DrawImage(drawingImage, new Rect(0, 0, width, height))));
        }

        public System.Drawing.Image ToImage(BitmapSource bitmapSource)
        {
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmapSource));
            using var stream = new MemoryStream();
            encoder.Save(stream);
            // The copy detaches the result from the stream, which is disposed on return; GDI+
            // needs the stream kept open for a bitmap loaded from it.
            using var bitmap = new System.Drawing.Bitmap(stream);
            return new System.Drawing.Bitmap(bitmap);
        }

        public System.Drawing.Image ToImage(Geometry geometry, Brush fill, Pen stroke = null, int pixelWidth = 0, int pixelHeight = 0)
        {
            return ToImage(ToBitmapSource(geometry, fill, stroke, pixelWidth, pixelHeight));
        }

        public System.Drawing.Image ToImage(Uri svgPackUri, int pixelWidth, int pixelHeight, Brush fill, Pen stroke = null)
        {
            return ToImage(ToBitmapSource(svgPackUri, pixelWidth, pixelHeight, fill, stroke));
        }

        public BitmapSource ToBitmapSource(ImageSource image, int widthHeightSize)
        {
            return Render(widthHeightSize, widthHeightSize, dc => dc.DrawImage(image, new Rect(0, 0, widthHeightSize, widthHeightSize)));
        }

        public BitmapSource ToBitmapSource(System.Drawing.Image image)
        {
            using var stream = new MemoryStream();
            image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            stream.Position = 0;
            return Freeze(BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad));
        }

        public BitmapSource ToBitmapSource(Uri svgPackUri, int pixelWidth, int pixelHeight, Brush fill, Pen stroke = null)
        {
            // The geometry is fitted to the same box as the bitmap, so it fills the bitmap along
            // its limiting side.
            return ToBitmapSource(ToGeometry(svgPackUri, pixelWidth, pixelHeight), fill, stroke, pixelWidth, pixelHeight);
        }

        /// <summary>
        /// The geometry drawn from its top-left corner, on a bitmap of the size given (its bounds when 0).
        /// </summary>
        public BitmapSource ToBitmapSource(Geometry geometry, Brush fill, Pen stroke = null, int pixelWidth = 0, int pixelHeight = 0)
        {
            var bounds = geometry.GetRenderBounds(stroke);
            // With 0, the size reaches from the origin to the bounds' right and bottom edges,
            // stroke included, so a geometry offset from the origin keeps its offset.
            pixelWidth = pixelWidth > 0 ? pixelWidth : (int)Math.Ceiling(bounds.Right);
            pixelHeight = pixelHeight > 0 ? pixelHeight : (int)Math.Ceiling(bounds.Bottom);
            return Render(pixelWidth, pixelHeight, dc => dc.DrawGeometry(fill, stroke, geometry));
        }

        private static BitmapSource Render(int pixelWidth, int pixelHeight, Action<DrawingContext> draw)
        {
            var visual = new DrawingVisual();
            using (var dc = visual.RenderOpen())
                draw(dc);

            // Sizes below 1 are raised to 1, since the bitmap needs positive dimensions.
            var bitmap = new RenderTargetBitmap(Math.Max(1, pixelWidth), Math.Max(1, pixelHeight), Dpi, Dpi, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            return Freeze(bitmap);
        }

        private static T Freeze<T>(T freezable) where T : Freezable
        {
            // A frozen object is read-only and can be used from other threads; one that cannot
            // freeze is returned unfrozen.
            if (freezable.CanFreeze)
                freezable.Freeze();
            return freezable;
        }
    }
}
