// Stand-in for the control suite's shared base: builds two-colour linear gradient brushes of a predefined type.
using System.Windows;
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Media {
	/// <summary>Creates linear gradient brushes from two colours and a <see cref="LinearGradientType"/>.</summary>
	public static class LinearGradientBrushExtension {
		public static LinearGradientBrush CreateBrush(Color startColor, Color endColor, LinearGradientType type) {
			return CreateBrush(startColor, endColor, type, 1.0);
		}

		/// <summary>Creates a frozen brush; <paramref name="opacity"/> is the brush opacity (0..1).</summary>
		public static LinearGradientBrush CreateBrush(Color startColor, Color endColor, LinearGradientType type, double opacity) {
			LinearGradientBrush brush = new LinearGradientBrush();
			Point top = new Point(0, 0), bottom = new Point(0, 1);
			switch (type) {
				case LinearGradientType.BottomToTop:
					Set(brush, bottom, top, startColor, 0, endColor, 1);
					break;
				case LinearGradientType.LeftToRight:
					Set(brush, new Point(0, 0), new Point(1, 0), startColor, 0, endColor, 1);
					break;
				case LinearGradientType.TopLeftToBottomRight:
					Set(brush, new Point(0, 0), new Point(1, 1), startColor, 0, endColor, 1);
					break;
				case LinearGradientType.TopRightToBottomLeft:
					Set(brush, new Point(1, 0), new Point(0, 1), startColor, 0, endColor, 1);
					break;
				case LinearGradientType.BottomLeftToTopRight:
					Set(brush, new Point(0, 1), new Point(1, 0), startColor, 0, endColor, 1);
					break;
				case LinearGradientType.BottomRightToTopLeft:
					Set(brush, new Point(1, 1), new Point(0, 0), startColor, 0, endColor, 1);
					break;
				case LinearGradientType.Vertical:
					// Mirrored top to bottom: start colour at both edges, end colour in the middle.
					Set(brush, top, bottom, startColor, 0, endColor, 0.5);
					brush.GradientStops.Add(new GradientStop(startColor, 1));
					break;
				case LinearGradientType.TopEdgeToBottomEdge:
					// Start colour only at the top and bottom edges.
					Set(brush, top, bottom, startColor, 0, endColor, 0.1);
					brush.GradientStops.Add(new GradientStop(endColor, 0.9));
					brush.GradientStops.Add(new GradientStop(startColor, 1));
					break;
				case LinearGradientType.PrismDown:
					// Hard edge in the middle: upper half start colour, lower half end colour.
					Set(brush, top, bottom, startColor, 0, startColor, 0.5);
					brush.GradientStops.Add(new GradientStop(endColor, 0.5));
					brush.GradientStops.Add(new GradientStop(endColor, 1));
					break;
				case LinearGradientType.EightStop:
					brush.StartPoint = top;
					brush.EndPoint = bottom;
					for (int i = 0; i < 8; i++)
						brush.GradientStops.Add(new GradientStop(i % 2 == 0 ? startColor : endColor, i / 7.0));
					break;
				default: // TopToBottom
					Set(brush, top, bottom, startColor, 0, endColor, 1);
					break;
			}
			brush.Opacity = opacity;
			brush.Freeze();
			return brush;
		}

		private static void Set(LinearGradientBrush brush, Point start, Point end, Color color1, double offset1, Color color2, double offset2) {
			brush.StartPoint = start;
			brush.EndPoint = end;
			brush.GradientStops.Add(new GradientStop(color1, offset1));
			brush.GradientStops.Add(new GradientStop(color2, offset2));
		}
	}
}
