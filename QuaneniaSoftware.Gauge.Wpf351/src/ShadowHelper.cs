/*
 * Draws a drop shadow by filling a geometry with a semi-transparent dark gradient, offset by (x,
 * y). The shorter overloads default to an angle of 0 and no transform.
 */
using QuaneniaSoftware.Windows.Media;
using System;
using System.Windows;
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.Gauge
{
	internal static class ShadowHelper
	{
		public static void DrawShadow(DrawingContext dc, Geometry geo, Double x, Double y) => DrawShadow(dc, geo, x, y, 0.0);
		public static void DrawShadow(DrawingContext dc, Geometry geo, Double x, Double y, Double angle) => DrawShadow(dc, geo, x, y, angle, null);
		public static void DrawShadow(DrawingContext dc, Geometry geo, Double x, Double y, Double angle, Transform transform) {
			// A nonzero angle scales x by sin(angle + 45°) and y by its cosine, so an angle of 45
			// keeps x and nearly zeroes y. An angle of 0 leaves both unscaled.
			if (0.0 != angle) {
				Point point = AlgorithmHelper.GetPoint(new Point(0, 0), 1, angle + 45);
				x *= point.Y;
				y *= point.X;
			}
			dc.PushTransform(new TranslateTransform(x, y));
			if (transform != null)
				dc.PushTransform(transform);
			// Popping in finally keeps the context's pushes balanced even if drawing throws.
			try {
				Brush shadowBrush = LinearGradientBrushExtension.CreateBrush(ColorHelper.ModColor(Colors.Black, 2.0f, 150), ColorHelper.ModColor(Colors.Black, 3f, 150), LinearGradientType.Vertical);
				dc.DrawGeometry(shadowBrush, null, geo);
			} finally {
				if (transform != null)
					dc.Pop();
				dc.Pop();
			}
		}
	}
}
