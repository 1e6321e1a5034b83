/*
 * Draws one character cell of a digital label as a seven-segment LED glyph inside a given
 * rectangle. DrawSymbol maps the character to a list of segment numbers, paints all seven segments
 * with the dimmed brush as an unlit backdrop, then repaints the listed segments with the
 * foreground brush under the LED opacity. DrawSegment turns a segment number into one thick line
 * whose position and thickness are scaled from the rectangle height. Dots and colons skip the
 * segment path and are drawn as filled circles, and IsNarrowSymbol reports just those two
 * characters.
 */
using System.Windows;
using System.Windows.Media;
using System.Diagnostics.CodeAnalysis;
using QuaneniaSoftware.Products.Gauge;

namespace QuaneniaSoftware.Windows.Controls.Gauge.Primitives {
	/// <summary>
	/// Renders characters in the style of a normal seven-segment display.
	/// </summary>
	internal class DigitalLabelSegment7Normal : DigitalLabelBase {
		/// <summary>
		/// Draws one segment as a straight line with triangular caps, so callers pass a number from
		/// 1 to 7 in the numbering below. All geometry comes from rect alone, so a cell of any size
		/// keeps the same proportions.
		/// </summary>
		private static void DrawSegment(DrawingContext drawingContext, Rect rect, Brush brush, int segment) {

			// NOTE: The segments are numbered as follows:
			// Top-Horizontal(1)
			// Left-Top-Vertical(2), Right-Top-Vertical(3)
			// Middle-Horizontal(7)
			// Left-Bottom-Vertical(4), Right-Bottom-Vertical(5)
			// Bottom-Horizontal(6)

			double dblCenterHorizontal = rect.Top + rect.Height / 2;
			// The height is split into 21 units, and this unit serves as both the stroke thickness
			// and the inset. For a rect 42 high the unit is 2, so the top segment runs at Top+1
			// from Left+3 to Right-3, and the left top vertical runs from Top+3 down to the centre
			// minus 2.
			double dblSegmentLength = rect.Height / 21;

			Pen pen = new Pen();
			pen.Brush = brush;
			// Triangle caps extend each end by half the thickness into a point, so neighbouring
			// segments taper toward each other across the 1.5-unit inset rather than meeting as
			// square ends.
			pen.EndLineCap = PenLineCap.Triangle;
			pen.StartLineCap = PenLineCap.Triangle;
			pen.Thickness = dblSegmentLength;

			Point pLocationTopLeft = new Point();
			Point pLocationBottomRight = new Point();

			switch (segment) {
				case 1: // Horizontal top
					// Horizontal segments are inset 1.5 units from each side to leave room for the
					// vertical strokes, whose centres sit 0.5 unit in from the edge.
					pLocationTopLeft.X = rect.Left + dblSegmentLength * 1.5;
					pLocationTopLeft.Y = rect.Top + (dblSegmentLength * 0.5);

					pLocationBottomRight.X = rect.Right - (dblSegmentLength * 1.5);
					pLocationBottomRight.Y = pLocationTopLeft.Y;
					break;
				case 2: // Vertical left top
					pLocationTopLeft.X = rect.Left + (dblSegmentLength * 0.5);
					pLocationTopLeft.Y = rect.Top + (dblSegmentLength * 1.5);

					pLocationBottomRight.X = pLocationTopLeft.X;
					// Verticals stop one unit short of the centre line, which leaves a gap around
					// the middle horizontal segment.
					pLocationBottomRight.Y = dblCenterHorizontal - dblSegmentLength;
					break;
				case 4: // Vertical left bottom
					pLocationTopLeft.X = rect.Left + (dblSegmentLength * 0.5);
					pLocationTopLeft.Y = dblCenterHorizontal + dblSegmentLength;

					pLocationBottomRight.X = pLocationTopLeft.X;
					pLocationBottomRight.Y = rect.Bottom - (dblSegmentLength * 1.5);
					break;
				case 7: // Horizontal middle
					pLocationTopLeft.X = rect.Left + dblSegmentLength * 1.5;
					pLocationTopLeft.Y = dblCenterHorizontal;

					pLocationBottomRight.X = rect.Right - (dblSegmentLength * 1.5);
					pLocationBottomRight.Y = pLocationTopLeft.Y;
					break;
				case 3: // Vertical right top
					pLocationTopLeft.X = rect.Right - (dblSegmentLength * 0.5);
					pLocationTopLeft.Y = rect.Top + (dblSegmentLength * 1.5);

					pLocationBottomRight.X = pLocationTopLeft.X;
					pLocationBottomRight.Y = dblCenterHorizontal - dblSegmentLength;
					break;
				case 5: // Vertical right bottom
					pLocationTopLeft.X = rect.Right - (dblSegmentLength * 0.5);
					pLocationTopLeft.Y = dblCenterHorizontal + dblSegmentLength;

					pLocationBottomRight.X = pLocationTopLeft.X;
					pLocationBottomRight.Y = rect.Bottom - (dblSegmentLength * 1.5);
					break;
				case 6: // Horizontal bottom
					pLocationTopLeft.X = rect.Left + dblSegmentLength * 1.5;
					pLocationTopLeft.Y = rect.Bottom - (dblSegmentLength * 0.5);

					pLocationBottomRight.X = rect.Right - (dblSegmentLength * 1.5);
					pLocationBottomRight.Y = pLocationTopLeft.Y;
					break;
			}
			drawingContext.DrawLine(pen, pLocationTopLeft, pLocationBottomRight);
		}
		/// <summary>
		/// Determines if the specified character is potentially supported (not necessarily verified) by
		/// the underlying style that handles rendering.
		/// </summary>
		/// <param name="character">The character to verify.</param>
		/// <returns>
		/// <c>true</c> if the character is supported; otherwise <c>false</c>.
		/// </returns>
		protected override bool IsNarrowSymbol(char character) {
			// Only '.' and ':' are reported here. Letters, digits and the dash fallback are still
			// rendered by DrawSymbol whatever this returns.
			return ((character == '.') || (character == ':'));
		}

		/// <summary>
		/// Occurs when the member element is rendered within the specified <see cref="DrawingContext"/>.
		/// </summary>
		/// <param name="drawingContext">The <see cref="DrawingContext"/> for rendering the member element.</param>
		/// <param name="rect">The bounds representing the area to be rendered within.</param>
		/// <param name="character">The character to render.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode")]
		protected override void DrawSymbol(DrawingContext drawingContext, Rect rect, char character) {
			// Each case either fills numbers with the segments to light or draws directly and
			// returns. The order within an array only sets painting order.
			int[] numbers;
			switch (character) {
				case '0':
					// For example, '0' lights every segment except the middle horizontal one (7).
					numbers = new int[] { 1, 2, 4, 6, 3, 5 };
					break;
				case '1':
					numbers = new int[] { 3, 5 };
					break;
				case '2':
					numbers = new int[] { 1, 3, 7, 4, 6 };
					break;
				case '3':
					numbers = new int[] { 1, 3, 7, 5, 6 };
					break;
				case '4':
					numbers = new int[] { 2, 7, 3, 5 };
					break;
				case '5':
					numbers = new int[] { 1, 2, 7, 5, 6 };
					break;
				case '6':
					numbers = new int[] { 1, 2, 7, 4, 5, 6 };
					break;
				case '7':
					numbers = new int[] { 1, 3, 5 };
					break;
				case '8':
					numbers = new int[] { 1, 2, 3, 4, 5, 6, 7 };
					break;
				case '9':
					numbers = new int[] { 1, 2, 3, 7, 5, 6 };
					break;
				case ' ':
					// An empty list leaves just the dimmed backdrop, so a space shows as an unlit
					// cell.
					numbers = new int[] { };
					break;
				case '.': {
					// The dot is 60% of the cell width and is offset 20% from the left, so it is
					// centred horizontally and rests on the bottom edge. It is drawn without the
					// dimmed segment backdrop.
					double dblDotWidth = rect.Width * 0.6;
					double dblDotLeft = rect.Left + (rect.Width * 0.2);
					drawingContext.PushOpacity(LedOpacity);
					try {
						drawingContext.DrawGeometry(Foreground, null,
							new EllipseGeometry(new Rect(dblDotLeft, rect.Bottom - dblDotWidth, dblDotWidth, dblDotWidth))
						);
					}
					finally {
						// Pop in finally keeps PushOpacity balanced even if drawing throws, so
						// later drawing in the same context is not left at the reduced opacity.
						drawingContext.Pop();
					}
					return;
				}
				case ':': {
					double dblDotWidth = rect.Width * 0.6;
					double dblDotLeft = rect.Left + (rect.Width * 0.2);
					drawingContext.PushOpacity(LedOpacity);
					try {
						// The two dots are centred at a quarter and at three quarters of the
						// height. Subtracting half the dot width moves each bounding rectangle up
						// so that its centre lands on that line.
						drawingContext.DrawGeometry(Foreground, null,
							new EllipseGeometry(new Rect(dblDotLeft, rect.Top + (rect.Height / 4) - (dblDotWidth / 2), dblDotWidth, dblDotWidth))
						);
						drawingContext.DrawGeometry(Foreground, null,
							new EllipseGeometry(new Rect(dblDotLeft, rect.Top + (rect.Height * 0.75) - (dblDotWidth / 2), dblDotWidth, dblDotWidth))
						);
					}
					finally {
						drawingContext.Pop();
					}
					return;
				}
				// Upper and lower case letters share one pattern here.
				case 'A':
				case 'a':
					numbers = new int[] { 1, 2, 3, 4, 5, 7 };
					break;
				case 'O':
				case 'o':
					numbers = new int[] { 1, 2, 4, 6, 3, 5 };
					break;
				case 'E':
				case 'e':
					numbers = new int[] { 1, 2, 4, 6, 7 };
					break;
				case 'S':
				case 's':
					numbers = new int[] { 1, 2, 7, 5, 6 };
					break;
				case 'F':
				case 'f':
					numbers = new int[] { 1, 2, 4, 7 };
					break;
				case 'G':
				case 'g':
					numbers = new int[] { 1, 2, 4, 6, 5 };
					break;
				case 'H':
				case 'h':
					numbers = new int[] { 2, 4, 3, 5, 7 };
					break;
				case 'I':
				case 'i':
					numbers = new int[] { 3, 5 };
					break;
				case 'J':
				case 'j':
					numbers = new int[] { 3, 5, 6, 4 };
					break;
				case 'K':
				case 'k':
					numbers = new int[] { 2, 4, 7, 6 };
					break;
				case 'L':
				case 'l':
					numbers = new int[] { 2, 4, 6 };
					break;
				case 'M':
				case 'm':
					numbers = new int[] { 1, 2, 4, 3, 5 };
					break;
				case 'N':
				case 'n':
					numbers = new int[] { 4, 7, 5 };
					break;
				case 'D':
				case 'd':
					numbers = new int[] { 3, 5, 6, 4, 7 };
					break;
				case 'R':
				case 'r':
					numbers = new int[] { 7, 4 };
					break;
				case 'T':
				case 't':
					numbers = new int[] { 1, 3, 5 };
					break;
				case 'U':
				case 'u':
					numbers = new int[] { 4, 6, 5, 2, 3 };
					break;
				case 'P':
				case 'p':
					numbers = new int[] { 1, 2, 4, 7, 3 };
					break;
				case 'Q':
				case 'q':
					numbers = new int[] { 1, 2, 7, 3, 5 };
					break;
				case 'W':
				case 'w':
					numbers = new int[] { 4, 6, 5 };
					break;
				case 'V':
				case 'v':
					numbers = new int[] { 4, 6, 5 };
					break;
				case 'X':
				case 'x':
					numbers = new int[] { 4, 6, 5 };
					break;
				case 'B':
				case 'b':
					numbers = new int[] { 2, 4, 6, 5, 7 };
					break;
				case 'Y':
				case 'y':
					numbers = new int[] { 2, 7, 3, 5, 6 };
					break;
				case 'Z':
				case 'z':
					numbers = new int[] { 1, 3, 7, 4, 6 };
					break;
				case 'C':
				case 'c':
					numbers = new int[] { 1, 2, 4, 6 };
					break;
				default:
					// Characters without a dedicated pattern are shown as a dash
					numbers = new int[] { 7 };
					break;
			}
			// All seven segments are first painted with the dimmed brush at full opacity, so unlit
			// segments stay faintly visible. This pass must come before the lit pass so that the
			// foreground strokes end up on top.
			for (int i = 1; i < 8; i++) {
				DrawSegment(drawingContext, rect, DimmedBrush, i);
			}
			// One opacity push covers the whole lit pass, and the matching Pop in finally restores
			// the context.
			drawingContext.PushOpacity(LedOpacity);
			try {
				foreach (var segment in numbers) {
					DrawSegment(drawingContext, rect, Foreground, segment);
				}
			}
			finally {
				drawingContext.Pop();
			}

		}
	}
}
