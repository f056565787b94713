/*
 * Converts points between three forms: ONVIF coordinates (x and y in -1..1, y up), normalized 0..1
 * coordinates with y down, and absolute positions within a rectangle's size. It also holds service
 * and method name constants. The absolute conversions go through the normalized form and use only
 * the rectangle's size, not its position.
 */
using System.Windows;

using Broker.Common.Extensions;

namespace Broker.Common.Services.Onvif.Types {
	public static class Const {
		/// <summary>
		/// Targets a service that communicates directly with a camera.
		/// </summary>
		public const string DirectOnvifService = nameof(DirectOnvifService);

		/// <summary>
		/// Targets a service that communicates with a custom center.
		/// </summary>
		public const string CustomOnvifService = "CustomOnvifService";

		#region Methods

		/// <summary>
		/// Gets credentials supposedly for streaming.
		/// </summary>
		public const string MethodGetCredentials = nameof(MethodGetCredentials);

		#endregion

		public static Point OnvifToAbsolutePoint(this Point onvifPoint, Rect absoluteMaxBounds) {
			var normalized = OnvifToNormalizedPoint(onvifPoint);
			return ScaleAndTranslatePoint(normalized, new Point(), absoluteMaxBounds.Size);
		}

		public static Point AbsoluteToOnvifPoint(Point absolutePoint, Rect absoluteMaxBounds) {
			var normalized = new Point {
											X = absolutePoint.X / absoluteMaxBounds.Width,
											Y = absolutePoint.Y / absoluteMaxBounds.Height
										};
			return NormalizedToOnvifPoint(normalized);
		}

		public static Point OnvifToNormalizedPoint(this Point onvifPoint) {
			// Example: ONVIF (-1, 1) becomes (0, 0), and (0.5, -0.5) becomes (0.75, 0.75); results
			// are then passed through Clamp(0, 1).
			var ret = new Point {
									X = (onvifPoint.X + 1) / 2,
									Y = (1 - onvifPoint.Y) / 2
								};
			ret.X = ret.X.Clamp(0, 1);
			ret.Y = ret.Y.Clamp(0, 1);
			return ret;
		}

		public static Point OnvifToNormalizedPoint(this Point onvifPoint, Point translate, Point scale) {
			// The translate and scale are applied in ONVIF space, before normalizing.
			var normalized = ScaleAndTranslatePoint(onvifPoint, translate, scale);
			return OnvifToNormalizedPoint(normalized);
		}

		public static Point NormalizedToOnvifPoint(Point normalizedPoint) {
			// This is the inverse of the normalizing step but without clamping, so inputs outside
			// 0..1 give values outside -1..1.
			return new Point {
								X = (normalizedPoint.X * 2) - 1,
								Y = 1 - (normalizedPoint.Y * 2)
							};
		}

		public static Point ScaleAndTranslatePoint(this Point point, Point translate, Point scale) {
			return new Point {
								X = (point.X * scale.X) + translate.X,
								Y = (point.Y * scale.Y) + translate.Y,
							};
		}

		public static Point ScaleAndTranslatePoint(this Point point, Point translate, Size scale) {
			return new Point {
								X = (point.X * scale.Width) + translate.X,
								Y = (point.Y * scale.Height) + translate.Y,
							};
		}
	}
}
