/*
 * Declares the image conversions and compositions the program uses. They move between raw byte
 * buffers, the WPF types BitmapSource, ImageSource, DrawingImage and Geometry, and the
 * System.Drawing types Bitmap, Image and Icon. Several overloads take an SVG pack Uri and render
 * it with a fill Brush and an optional stroke Pen.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Broker.Common.Services.ImageManip
{
    public interface IImageManipService
    {
        BitmapSource Create(byte[] buffer);

        /// <summary>
        /// A call that omits zoomFactor passes 0.25.
        /// </summary>
        BitmapSource Crop(BitmapSource image, Point zoomCenter, Size minimumSize, double zoomFactor = 0.25);

        BitmapSource Draw(BitmapSource image, Action<DrawingContext, ImageSource> action);

        /// <summary>
        /// Unlike the BitmapSource overload, this one takes the target pixel size as parameters,
        /// because an ImageSource has no PixelWidth or PixelHeight.
        /// </summary>
        BitmapSource Draw(ImageSource image, int pixelWidth, int pixelHeight, Action<DrawingContext, ImageSource> action);

        BitmapSource HorizontallyAlign(IEnumerable<BitmapSource> images, int widthHeightSize);

        BitmapSource HorizontallyAlign(IEnumerable<System.Windows.Media.Color> colors, int widthHeightSize);

        byte[] ToBuffer(BitmapSource bitmap);

        byte[] ToBuffer(System.Drawing.Bitmap bitmap);

        Geometry ToGeometry(Uri svgPackUri, int maxWidth = 1, int maxHeight = 1);

        /// <summary>
        /// size defaults to 0 and keepAspectRatio to true, so a one-argument call passes only the
        /// image.
        /// </summary>
        System.Drawing.Icon ToIcon(System.Drawing.Image image, int size = 0, bool keepAspectRatio = true);

        System.Drawing.Image ToImage(DrawingImage drawingImage, int width = 0, int height = 0);

        System.Drawing.Image ToImage(BitmapSource bitmapSource);

        System.Drawing.Image ToImage(Geometry geometry, Brush fill, System.Windows.Media.Pen stroke = null, int pixelWidth = 0, int pixelHeight = 0);

        System.Drawing.Image ToImage(Uri svgPackUri, int pixelWidth, int pixelHeight, Brush fill, System.Windows.Media.Pen stroke = null);

        BitmapSource ToBitmapSource(ImageSource image, int widthHeightSize);

        BitmapSource ToBitmapSource(System.Drawing.Image image);

        BitmapSource ToBitmapSource(Uri svgPackUri, int pixelWidth, int pixelHeight, Brush fill, System.Windows.Media.Pen stroke = null);

        BitmapSource ToBitmapSource(Geometry geometry, Brush fill, System.Windows.Media.Pen stroke = null, int pixelWidth = 0, int pixelHeight = 0);
    }
}
