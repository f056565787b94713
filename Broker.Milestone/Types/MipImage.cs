/*
 * Holds exactly one of four picture forms (an SVG pack URI with an optional brush, a WPF geometry,
 * a bitmap source or a drawing image) and converts it on demand for the UI. The constructor
 * decides validity once by counting how many forms pass their IsValid check. AsImage, AsIcon and
 * AsIconSource return null when the record is not valid; otherwise they resolve the image service
 * and convert the single present form. AsIcon builds on AsImage.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using Broker.Common.Extensions;
using Broker.Common.Services.ImageManip;
using Broker.Common.Types;

using VideoOS.Platform.UI.Controls;

using Image = System.Drawing.Image;


namespace Broker.Milestone.Types
{


	public record MipImage
	{
		private readonly Uri? svgPackUri;
		private readonly Brush? strokeBrush;
		private readonly Geometry? geometry;
		private readonly BitmapSource? bitmapSource;
		private readonly Image? image;
		private readonly bool isValid;


		public MipImage(Uri? svgPackUri = null, Brush? strokeBrush = null, Geometry? geometry = null, BitmapSource? bitmapSource = null, Image? image = null)
		{
			this.svgPackUri = svgPackUri;
			this.strokeBrush = strokeBrush;
			this.geometry = geometry;
			this.bitmapSource = bitmapSource;
			this.image = image;

			// Fields are assigned above this point because the Is* properties read them. For
			// example, a geometry plus an image gives 2 and no form gives 0, and both make the
			// record invalid.
			int valid =
				(IsSvgPackUri ? 1 : 0) +
				(IsGeometry ? 1 : 0) +
				(IsBitmapSource ? 1 : 0) +
				(IsImage ? 1 : 0);
			isValid = valid == 1;
		}

		public Uri? SvgPackUri => svgPackUri;
		public Brush? StrokeBrush => strokeBrush;
		public Geometry? Geometry => geometry;
		public BitmapSource? BitmapSource => bitmapSource;
		public Image? Image => image;

		public bool IsValid => isValid;


		[System.Diagnostics.CodeAnalysis.MemberNotNullWhen(true, nameof(SvgPackUri))]
		public bool IsSvgPackUri => SvgPackUri.IsValid();

		[System.Diagnostics.CodeAnalysis.MemberNotNullWhen(true, nameof(Geometry))]
		public bool IsGeometry => Geometry.IsValid();

		[System.Diagnostics.CodeAnalysis.MemberNotNullWhen(true, nameof(BitmapSource))]
		public bool IsBitmapSource => BitmapSource.IsValid();

		[System.Diagnostics.CodeAnalysis.MemberNotNullWhen(true, nameof(Image))]
		public bool IsImage => Image.IsValid();




		public System.Drawing.Icon? AsIcon(int size = default)
		{
			if (!IsValid)
				return null;

			var sv = Utilities.Resolve<IImageManipService>();
			// Every form reaches the icon through AsImage; the requested size is passed straight
			// to ToIcon.
			var image = AsImage()!;
			return sv.ToIcon(image, size, true);
		}

		public System.Drawing.Image? AsImage()
		{
			if (!IsValid)
				return null;

			var mv = Utilities.Resolve<IImageManipService>();

			// IsValid guarantees only one check below matches, so their order never chooses
			// between forms. SVG and geometry are rendered in black here, and StrokeBrush is
			// ignored.
			if (IsSvgPackUri)
				return mv.ToImage(SvgPackUri,  36, 36, Brushes.Black, null);
			if (IsGeometry)
				return mv.ToImage(Geometry, Brushes.Black, null, 0, 0);
			if (IsBitmapSource)
				return mv.ToImage(BitmapSource);
			if (IsImage)
				return Image;
			return null;
		}

		public VideoOSIconSourceBase? AsIconSource()
		{
			if (!IsValid)
				return null;

			var mv = Utilities.Resolve<IImageManipService>()!;

			// The brush is used for both stroke and fill with zero thickness. AutoColor is on only
			// when no valid brush was given.
			if (IsSvgPackUri) {
				var geo = mv.ToGeometry(SvgPackUri, 1, 1);
				var path = new System.Windows.Shapes.Path { Data = geo, Stroke = StrokeBrush, Fill = StrokeBrush, StrokeThickness = 0 };
				return new VideoOSIconPathSource { AutoColor = !StrokeBrush.IsValid(), Path = path };
			}
			if (IsGeometry) {
				var path = new System.Windows.Shapes.Path { Data = Geometry, Stroke = StrokeBrush, Fill = StrokeBrush, StrokeThickness = 0 };
				return new VideoOSIconPathSource { AutoColor = !StrokeBrush.IsValid(), Path = path };
			}
			if (IsBitmapSource) {
				return new VideoOSIconBitmapSource { BitmapSource = BitmapSource };
			}
			if (IsImage) {
				// A classic image is converted to a bitmap source, so both bitmap forms produce
				// the same icon-source type.
				var bs = mv.ToBitmapSource(Image);
				return new VideoOSIconBitmapSource { BitmapSource = bs };
			}
			return null;
		}
	}

}
