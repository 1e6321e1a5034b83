/*
 * Draws one character cell of a segment display. DrawSymbol turns a character into a list of
 * segment indexes, and DrawSegment turns each index into a filled polygon scaled to the cell's
 * rectangle. Indexes 1 to 7 are the seven digit bars, 8 to 13 are slashes, plus bars and equals
 * bars, and 14 to 21 are small pieces that form a percent sign together with the slash. Every
 * character except '.' and ':' first gets bars 1 to 7 painted with DimmedBrush, then its own
 * segments painted with Foreground under LedOpacity. The CODE_ANALYSIS define keeps the
 * SuppressMessage attributes, which are conditional on that symbol, in the compiled code.
 */
#define CODE_ANALYSIS

namespace QuaneniaSoftware.Windows.Controls.Gauge.Primitives {
  using System.Diagnostics.CodeAnalysis;
  using System.Windows;
  using System.Windows.Media;

  /// <summary>
  /// Represents a digital label that draws its characters with slanted, trapezoid-shaped segments.
  /// </summary>
  [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode")]
  internal class DigitalLabelSegment7Trapezoid : DigitalLabelBase {
		/// <summary>
		/// Draws the segment.
		/// </summary>
		/// <param name="drawingContext">The context to write to.</param>
		/// <param name="logicalRectangle">The logical rectangle in which to draw.</param>
		/// <param name="brush">A <see cref="Brush"/>.</param>
		/// <param name="index">The segment index.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode")]
		private static void DrawSegment(DrawingContext drawingContext, Rect logicalRectangle, Brush brush, int index) {
			// The glyph spans 80% of the cell width and starts 8% in (0.1 of slantedWidth),
			// leaving 8% on the left and 12% on the right. The worked numbers below use a 100 by
			// 120 cell: slantedWidth 80, left = Left + 8, slantedHeight 120.
			double slantedWidth = logicalRectangle.Width * 0.8;
			double slantedHeight = logicalRectangle.Height;
			double left = logicalRectangle.Left + slantedWidth * 0.1;
			double top = logicalRectangle.Top;
			// Horizontal bars are shortened by this amount at each end. Their slanted ends run
			// parallel to the slanted ends of the vertical bars, so a thin seam separates them.
			// For width 100 the amount is 1.25.
			double thicknessDelta = logicalRectangle.Width * 0.0125;

			// Stays null for any index outside 1 to 21, such as 0 or 22, and then nothing is
			// drawn.
			PathFigure pathFigure = null;
			switch (index) {
				// Trapezoid one sixth of the height tall and wider at the top. With the worked
				// numbers, its top edge runs from left+1.25 to left+78.75 and its lower edge from
				// left+27.92 to left+52.08.
				case 1: { // top
					pathFigure = new PathFigure();
					pathFigure.StartPoint = new Point(left + thicknessDelta, top);
					pathFigure.Segments.Add(new LineSegment(new Point(left - thicknessDelta + slantedWidth * 2 / 3 + slantedWidth / 3, top), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left - thicknessDelta + slantedWidth * 2 / 3, top + slantedHeight / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + thicknessDelta + slantedWidth / 3, top + slantedHeight / 6), true));
					pathFigure.Segments.Add(new LineSegment(pathFigure.StartPoint, true));
					pathFigure.IsClosed = true;

					break;
				}
				// Column one third of slantedWidth wide covering the upper half. Its top edge
				// slants parallel to the top bar's end, and its lower end comes to a point at
				// (left + slantedWidth/6, mid-height), the same point where case 4 starts.
				case 2: { // upper left
					pathFigure = new PathFigure();
					pathFigure.StartPoint = new Point(left, top);
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth / 3, top + slantedHeight / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth / 3, top + slantedHeight * 2.5 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth / 2 / 3, top + slantedHeight * 3 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left, top + slantedHeight * 2 / 6), true));
					pathFigure.Segments.Add(new LineSegment(pathFigure.StartPoint, true));
					pathFigure.IsClosed = true;

					break;
				}
				// Mirror of case 2 in the right third. Its pointed lower end is at (left + 5/6
				// slantedWidth, mid-height), which case 5 shares.
				case 3: { // upper right
					pathFigure = new PathFigure();
					pathFigure.StartPoint = new Point(left + slantedWidth * 2 / 3, top + slantedHeight / 6);
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 2 / 3 + slantedWidth / 3, top), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 2 / 3 + slantedWidth / 3, top + slantedHeight * 2 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 2 / 3 + slantedWidth / 2 / 3, top + slantedHeight * 3 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 2 / 3, top + slantedHeight * 2.5 / 6), true));
					pathFigure.Segments.Add(new LineSegment(pathFigure.StartPoint, true));
					pathFigure.IsClosed = true;

					break;
				}
				// Case 2 flipped vertically. It starts at the shared mid-height point and runs
				// down to the bottom-left corner.
				case 4: { // lower left
					pathFigure = new PathFigure();
					pathFigure.StartPoint = new Point(left + slantedWidth * 1 / 2 / 3, top + slantedHeight * 3 / 6);
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 1 / 3, top + slantedHeight * 3.5 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 1 / 3, top + slantedHeight * 5 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left, top + slantedHeight), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left, top + slantedHeight * 4 / 6), true));
					pathFigure.Segments.Add(new LineSegment(pathFigure.StartPoint, true));
					pathFigure.IsClosed = true;

					break;
				}
				// Case 3 flipped vertically. It starts at the point shared with case 3 and ends at
				// the bottom-right corner.
				case 5: { // lower right
					pathFigure = new PathFigure();
					pathFigure.StartPoint = new Point(left + slantedWidth * 2 / 3 + slantedWidth * 1 / 2 / 3, top + slantedHeight * 3 / 6);
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 2 / 3 + slantedWidth / 3, top + slantedHeight * 4 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 2 / 3 + slantedWidth / 3, top + slantedHeight), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 2 / 3, top + slantedHeight * 5 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 2 / 3, top + slantedHeight * 3.5 / 6), true));
					pathFigure.Segments.Add(new LineSegment(pathFigure.StartPoint, true));
					pathFigure.IsClosed = true;

					break;
				}
				// Case 1 flipped vertically: narrow along its top edge at 5/6 of the height and
				// full width, less thicknessDelta at each end, along the bottom.
				case 6: { // bottom
					pathFigure = new PathFigure();
					pathFigure.StartPoint = new Point(left + thicknessDelta + slantedWidth / 3, top + slantedHeight * 5 / 6);
					pathFigure.Segments.Add(new LineSegment(new Point(left - thicknessDelta + slantedWidth * 2 / 3, top + slantedHeight * 5 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left - thicknessDelta + slantedWidth * 2 / 3 + slantedWidth / 3, top + slantedHeight), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + thicknessDelta, top + slantedHeight), true));
					pathFigure.Segments.Add(new LineSegment(pathFigure.StartPoint, true));
					pathFigure.IsClosed = true;

					break;
				}
				// Hexagon between 2.5/6 and 3.5/6 of the height. Its pointed ends sit
				// thicknessDelta inside the points where the upper and lower verticals meet, so it
				// stays separated from them.
				case 7: { // middle
					pathFigure = new PathFigure();
					pathFigure.StartPoint = new Point(left - thicknessDelta + slantedWidth * 2 / 3 + slantedWidth / 2 / 3, top + slantedHeight * 3 / 6);
					pathFigure.Segments.Add(new LineSegment(new Point(left - thicknessDelta + slantedWidth * 2 / 3, top + slantedHeight * 2.5 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + thicknessDelta + slantedWidth / 3, top + slantedHeight * 2.5 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + thicknessDelta + slantedWidth / 2 / 3, top + slantedHeight * 3 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + thicknessDelta + slantedWidth / 3, top + slantedHeight * 3.5 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left - thicknessDelta + slantedWidth * 2 / 3, top + slantedHeight * 3.5 / 6), true));
					pathFigure.Segments.Add(new LineSegment(pathFigure.StartPoint, true));
					pathFigure.IsClosed = true;

					break;
				}
				// Two arms, one from the centre to the top-right corner and one from the centre to
				// the bottom-left corner, traced as a single closed figure. The figure passes
				// through the centre point (left + slantedWidth/2, mid-height) twice.
				case 8: { // forward slash
					pathFigure = new PathFigure();
					pathFigure.StartPoint = new Point(left + slantedWidth * 1.5 / 3, top + slantedHeight * 2 / 6);
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 2.5 / 3, top), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 3 / 3, top + slantedHeight * 1 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 2 / 3, top + slantedHeight * 3 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 1.5 / 3, top + slantedHeight * 3 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 1.5 / 3, top + slantedHeight * 4 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 0.5 / 3, top + slantedHeight), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left, top + slantedHeight * 5 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth / 3, top + slantedHeight * 3 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 1.5 / 3, top + slantedHeight * 3 / 6), true));
					pathFigure.Segments.Add(new LineSegment(pathFigure.StartPoint, true));
					pathFigure.IsClosed = true;

					break;
				}
				// Mirror of case 8: arms from the centre to the top-left and from the centre to
				// the bottom-right, again joined at the centre point.
				case 9: { // backslash
					pathFigure = new PathFigure();
					pathFigure.StartPoint = new Point(left + slantedWidth * 1 / 3, top + slantedHeight * 3 / 6);
					pathFigure.Segments.Add(new LineSegment(new Point(left, top + slantedHeight * 1 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 0.5 / 3, top), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 1.5 / 3, top + slantedHeight * 2 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 1.5 / 3, top + slantedHeight * 3 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 2 / 3, top + slantedHeight * 3 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 3 / 3, top + slantedHeight * 5 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 2.5 / 3, top + slantedHeight * 6 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 1.5 / 3, top + slantedHeight * 4 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 1.5 / 3, top + slantedHeight * 3 / 6), true));
					pathFigure.Segments.Add(new LineSegment(pathFigure.StartPoint, true));
					pathFigure.IsClosed = true;

					break;
				}
				case 10: { // plus vertical
					// The bar is slantedWidth/6 wide and centred on left + slantedWidth/2; for
					// slantedWidth 80 its edges are left+33.33 and left+46.67. Between 2/6 and 4/6
					// of the height both sides taper to the centre point, so it touches the case
					// 11 bar only there.
					double rightEdge = left + slantedWidth * 3.5 * 0.5 / 3;
					double leftEdge = left + slantedWidth * 2.5 * 0.5 / 3;

					pathFigure = new PathFigure();
					pathFigure.StartPoint = new Point(rightEdge, top + slantedHeight * 2 / 6);
					pathFigure.Segments.Add(new LineSegment(new Point(rightEdge, top), true));
					pathFigure.Segments.Add(new LineSegment(new Point(leftEdge, top), true));
					pathFigure.Segments.Add(new LineSegment(new Point(leftEdge, top + slantedHeight * 2 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 1.5 / 3, top + slantedHeight * 3 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(leftEdge, top + slantedHeight * 4 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(leftEdge, top + slantedHeight * 6 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(rightEdge, top + slantedHeight * 6 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(rightEdge, top + slantedHeight * 4 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 1.5 / 3, top + slantedHeight * 3 / 6), true));
					pathFigure.Segments.Add(new LineSegment(pathFigure.StartPoint, true));
					pathFigure.IsClosed = true;

					break;
				}
				case 11: { // plus horizontal
					// Band one sixth of the height tall across the full slantedWidth. It is
					// pinched to the centre point between one third and two thirds of the width.
					// '-' uses this bar on its own.
					double upperEdge = top + slantedHeight * 2.5 / 6;
					double lowerEdge = top + slantedHeight * 3.5 / 6;

					pathFigure = new PathFigure();
					pathFigure.StartPoint = new Point(left + slantedWidth * 1 / 3, upperEdge);
					pathFigure.Segments.Add(new LineSegment(new Point(left, upperEdge), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left, lowerEdge), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 1 / 3, lowerEdge), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 1.5 / 3, top + slantedHeight * 3 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 2 / 3, lowerEdge), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 3 / 3, lowerEdge), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 3 / 3, upperEdge), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 2 / 3, upperEdge), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 1.5 / 3, top + slantedHeight * 3 / 6), true));
					pathFigure.Segments.Add(new LineSegment(pathFigure.StartPoint, true));
					pathFigure.IsClosed = true;

					break;
				}
				case 12: { // equals upper bar
					// Case 11 moved up by 0.75/6, one eighth of the height. For height 120 the
					// shift is 15, so the band spans top+35 to top+55 instead of top+50 to top+70.
					double pxVertical = slantedHeight * 0.75 / 6;
					double upperEdge = top - pxVertical + slantedHeight * 2.5 / 6;
					double lowerEdge = top - pxVertical + slantedHeight * 3.5 / 6;

					pathFigure = new PathFigure();
					pathFigure.StartPoint = new Point(left + slantedWidth * 1 / 3, upperEdge);
					pathFigure.Segments.Add(new LineSegment(new Point(left, upperEdge), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left, lowerEdge), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 1 / 3, lowerEdge), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 1.5 / 3, top - pxVertical + slantedHeight * 3 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 2 / 3, lowerEdge), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 3 / 3, lowerEdge), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 3 / 3, upperEdge), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 2 / 3, upperEdge), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 1.5 / 3, top - pxVertical + slantedHeight * 3 / 6), true));
					pathFigure.Segments.Add(new LineSegment(pathFigure.StartPoint, true));
					pathFigure.IsClosed = true;

					break;
				}
				case 13: { // equals lower bar
					// Case 11 moved down by the same eighth of the height. For height 120 the band
					// spans top+65 to top+85.
					double pxVertical = slantedHeight * 0.75 / 6;
					double upperEdge = top + pxVertical + slantedHeight * 2.5 / 6;
					double lowerEdge = top + pxVertical + slantedHeight * 3.5 / 6;

					pathFigure = new PathFigure();
					pathFigure.StartPoint = new Point(left + slantedWidth * 1 / 3, upperEdge);
					pathFigure.Segments.Add(new LineSegment(new Point(left, upperEdge), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left, lowerEdge), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 1 / 3, lowerEdge), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 1.5 / 3, top + pxVertical + slantedHeight * 3 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 2 / 3, lowerEdge), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 3 / 3, lowerEdge), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 3 / 3, upperEdge), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 2 / 3, upperEdge), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 1.5 / 3, top + pxVertical + slantedHeight * 3 / 6), true));
					pathFigure.Segments.Add(new LineSegment(pathFigure.StartPoint, true));
					pathFigure.IsClosed = true;

					break;
				}
				// Flat hexagon from slantedWidth/6 to about 0.29 slantedWidth across and from 1/12
				// to 1/6 of the height down. It is the top piece of the upper-left ring of the
				// percent sign.
				case 14: { // percent part
					pathFigure = new PathFigure();
					pathFigure.StartPoint = new Point(left + slantedWidth * 0.5 / 3, top + slantedHeight * 0.5 / 6);
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 1.5 * 0.5 / 3, top + slantedHeight * 0.5 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 1.75 * 0.5 / 3, top + slantedHeight * 0.75 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 1.5 * 0.5 / 3, top + slantedHeight * 1 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 0.5 / 3, top + slantedHeight * 1 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + slantedWidth * 0.75 * 0.5 / 3, top + slantedHeight * 0.75 / 6), true));
					pathFigure.Segments.Add(new LineSegment(pathFigure.StartPoint, true));
					pathFigure.IsClosed = true;

					break;
				}
				// These cases share one upright hexagon, slantedWidth/12 to slantedWidth/6 across
				// and 0.75/6 to 1.75/6 of the height down, moved by a per-case offset. 15 and 16
				// are the left and right sides of the upper ring, and 19 and 20 are the sides of
				// the lower ring. With slantedWidth 80, case 15 spans left+6.67 to left+13.33 and
				// case 16 spans left+20 to left+26.67.
				case 15: // percent parts
				case 16:
				case 19:
				case 20: {
					double pxHorizontal;
					double pxVertical;
					switch (index) {
						case 15:
							pxHorizontal = slantedWidth * 0 * 0.5 / 3;
							pxVertical = slantedHeight * 0 / 6;
							break;
						case 16:
							pxHorizontal = slantedWidth * 1 * 0.5 / 3;
							pxVertical = slantedHeight * 0 / 6;
							break;
						case 19:
							pxHorizontal = slantedWidth * 4.5 * 0.5 / 3;
							pxVertical = slantedHeight * 3.5 / 6;
							break;
						// Only 20 reaches this branch, because the outer cases admit just 15, 16,
						// 19 and 20.
						default:
							// Case 20's right side reaches 13/12 of slantedWidth, past the glyph
							// width, but it stays inside the cell because the glyph starts 8% in.
							// For width 100 that side is at left+86.67, which is Left+94.67.
							pxHorizontal = slantedWidth * 5.5 * 0.5 / 3;
							pxVertical = slantedHeight * 3.5 / 6;
							break;
					}

					pathFigure = new PathFigure();
					pathFigure.StartPoint = new Point(left + pxHorizontal + slantedWidth * 0.5 * 0.5 / 3, top + pxVertical + slantedHeight * 1 / 6);
					pathFigure.Segments.Add(new LineSegment(new Point(left + pxHorizontal + slantedWidth * 0.5 * 0.5 / 3, top + pxVertical + slantedHeight * 1.5 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + pxHorizontal + slantedWidth * 0.75 * 0.5 / 3, top + pxVertical + slantedHeight * 1.75 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + pxHorizontal + slantedWidth * 0.5 / 3, top + pxVertical + slantedHeight * 1.5 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + pxHorizontal + slantedWidth * 1 * 0.5 / 3, top + pxVertical + slantedHeight * 1 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + pxHorizontal + slantedWidth * 0.75 * 0.5 / 3, top + pxVertical + slantedHeight * 0.75 / 6), true));
					pathFigure.Segments.Add(new LineSegment(pathFigure.StartPoint, true));
					pathFigure.IsClosed = true;

					break;
				}
				// These cases reuse the case 14 hexagon with an offset. 17 is case 14 moved down
				// one sixth of the height, which closes the upper ring. 18 and 21 are the top and
				// bottom of the lower ring, moved 0.75 slantedWidth right and 3.5/6 and 4.5/6 of
				// the height down.
				case 17: // percent parts
				case 18:
				case 21: {
					double pxHorizontal;
					double pxVertical;
					switch (index) {
						case 17:
							pxHorizontal = 0;
							pxVertical = slantedHeight * 1 / 6;
							break;
						case 18:
							pxHorizontal = slantedWidth * 4.5 * 0.5 / 3;
							pxVertical = slantedHeight * 3.5 / 6;
							break;
						// Only 21 reaches this branch.
						default:
							pxHorizontal = slantedWidth * 4.5 * 0.5 / 3;
							pxVertical = slantedHeight * 4.5 / 6;
							break;
					}

					pathFigure = new PathFigure();
					pathFigure.StartPoint = new Point(left + pxHorizontal + slantedWidth * 0.5 / 3, top + pxVertical + slantedHeight * 0.5 / 6);
					pathFigure.Segments.Add(new LineSegment(new Point(left + pxHorizontal + slantedWidth * 1.5 * 0.5 / 3, top + pxVertical + slantedHeight * 0.5 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + pxHorizontal + slantedWidth * 1.75 * 0.5 / 3, top + pxVertical + slantedHeight * 0.75 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + pxHorizontal + slantedWidth * 1.5 * 0.5 / 3, top + pxVertical + slantedHeight * 1 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + pxHorizontal + slantedWidth * 0.5 / 3, top + pxVertical + slantedHeight * 1 / 6), true));
					pathFigure.Segments.Add(new LineSegment(new Point(left + pxHorizontal + slantedWidth * 0.75 * 0.5 / 3, top + pxVertical + slantedHeight * 0.75 / 6), true));
					pathFigure.Segments.Add(new LineSegment(pathFigure.StartPoint, true));
					pathFigure.IsClosed = true;

					break;
				}
			}

			// Reached with null only for an index outside 1 to 21.
			if (pathFigure != null) {
				PathGeometry pathGeometry = new PathGeometry();
				pathGeometry.Figures.Add(pathFigure);
				// The null pen means the figure is filled with brush and not outlined.
				drawingContext.DrawGeometry(brush, null, pathGeometry);
			}
		}

		/// <summary>
		/// Returns whether the specified character is a valid decimal point for the display.
		/// </summary>
		/// <param name="character">The character to check.</param>
		/// <returns>
		/// <c>true</c> if <paramref name="character"/> is a valid decimal point for the
		/// display; otherwise, <c>false</c>.
		/// </returns>
		protected override bool IsNarrowSymbol(char character) {
			// Both '.' and ':' are handled as decimal points. DrawSymbol draws them as round
			// dots instead of segments.
			return ((character == '.') || (character == ':'));
		}

		/// <summary>
		/// Draws the specified character in the specified rectangle for the display.
		/// </summary>
		/// <param name="drawingContext">The context to write to.</param>
		/// <param name="logicalRectangle">The logical rectangle in which to draw.</param>
		/// <param name="character">The character to draw.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode")]
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		protected override void DrawSymbol(DrawingContext drawingContext, Rect logicalRectangle, char character) {
			// Dot characters are handled first and return early, so they skip the dimmed bar
			// background that every other character gets.
			switch (character) {
				case '.': {
					// Draw the dot
					double dotWidth = logicalRectangle.Width * 0.6;
					// Equal width and height make the ellipse a circle 60% of the cell width
					// across. Starting 20% in centres it horizontally, and it rests on the cell's
					// bottom edge. For a cell 20 wide the circle is 12 across at Left+4.
					double dotHeight = dotWidth;
					double dotLeft = logicalRectangle.Left + logicalRectangle.Width * 0.2;
					// PushOpacity is paired with Pop in a finally block, so the context's push
					// stack stays balanced even if drawing throws.
					drawingContext.PushOpacity(LedOpacity);
					try {
						EllipseGeometry ellipseGeometry = new EllipseGeometry(new Rect(dotLeft, logicalRectangle.Bottom - dotHeight, dotWidth, dotHeight));
						drawingContext.DrawGeometry(Foreground, null, ellipseGeometry);
					}
					finally {
						drawingContext.Pop();
					}
					return;
				}
				case ':': {
					// Draw the dots
					double dotWidth = logicalRectangle.Width * 0.6;
					double dotHeight = dotWidth;
					double dotLeft = logicalRectangle.Left + logicalRectangle.Width * 0.2;
					drawingContext.PushOpacity(LedOpacity);
					try {
						// The two dots are centred at one quarter and three quarters of the cell
						// height. For height 40 and a dot 12 across, their tops are at Top+4 and
						// Top+24.
						EllipseGeometry ellipseGeometry = new EllipseGeometry(new Rect(dotLeft, logicalRectangle.Top + logicalRectangle.Height / 4 - dotHeight / 2, dotWidth, dotHeight));
						drawingContext.DrawGeometry(Foreground, null, ellipseGeometry);
						ellipseGeometry = new EllipseGeometry(new Rect(dotLeft, logicalRectangle.Top + logicalRectangle.Height * 3 / 4 - dotHeight / 2, dotWidth, dotHeight));
						drawingContext.DrawGeometry(Foreground, null, ellipseGeometry);
					}
					finally {
						drawingContext.Pop();
					}
					return;
				}
			}

			// Order within each array changes only the painting order of the lit segments.
			int[] indexes;

			switch (character) {
				// An empty list leaves only the dimmed bars visible.
				case ' ': // - All segments off.
					indexes = new int[0];
					break;
				case '%':
					// The slash plus two rings of four small pieces: 14 to 17 above left and 18 to
					// 21 below right.
					indexes = new int[] { 8, 14, 15, 16, 17, 18, 19, 20, 21 };
					break;
				case '*':
					indexes = new int[] { 8, 9 };
					break;
				case '+':
					indexes = new int[] { 10, 11 };
					break;
				case '-':
					indexes = new int[] { 11 };
					break;
				case '/':
					indexes = new int[] { 8 };
					break;
				case '0':
					indexes = new int[] { 1, 2, 4, 6, 3, 5 };
					break;
				case '1':
					indexes = new int[] { 3, 5 };
					break;
				case '2':
					indexes = new int[] { 1, 3, 7, 4, 6 };
					break;
				case '3':
					indexes = new int[] { 1, 3, 7, 5, 6 };
					break;
				case '4':
					indexes = new int[] { 2, 7, 3, 5 };
					break;
				case '5':
					indexes = new int[] { 1, 2, 7, 5, 6 };
					break;
				case '6':
					indexes = new int[] { 1, 2, 7, 4, 5, 6 };
					break;
				case '7':
					indexes = new int[] { 1, 3, 5 };
					break;
				case '8':
					indexes = new int[] { 1, 2, 3, 4, 5, 6, 7 };
					break;
				case '9':
					indexes = new int[] { 1, 2, 3, 7, 5, 6 };
					break;
				case '=':
					indexes = new int[] { 12, 13 };
					break;
				case 'A':
				case 'a':
					indexes = new int[] { 1, 2, 3, 4, 5, 7 };
					break;
				case 'B':
				case 'b':
					indexes = new int[] { 2, 4, 6, 5, 7 };
					break;
				case 'C':
				case 'c':
					indexes = new int[] { 1, 2, 4, 6 };
					break;
				case 'D':
				case 'd':
					indexes = new int[] { 3, 5, 6, 4, 7 };
					break;
				case 'E':
				case 'e':
					indexes = new int[] { 1, 2, 4, 6, 7 };
					break;
				case 'F':
				case 'f':
					indexes = new int[] { 1, 2, 4, 7 };
					break;
				case 'G':
				case 'g':
					indexes = new int[] { 1, 2, 4, 6, 5 };
					break;
				case 'H':
				case 'h':
					indexes = new int[] { 2, 4, 3, 5, 7 };
					break;
				// Several characters map to the same segments as another: 'I' matches '1', 'O'
				// matches '0', 'S' matches '5', 'T' matches '7', 'X' matches '*', and 'V' matches
				// 'W'. The display therefore draws each of these pairs identically.
				case 'I':
				case 'i':
					indexes = new int[] { 3, 5 };
					break;
				case 'J':
				case 'j':
					indexes = new int[] { 3, 5, 6, 4 };
					break;
				case 'K':
				case 'k':
					indexes = new int[] { 2, 4, 7, 6 };
					break;
				case 'L':
				case 'l':
					indexes = new int[] { 2, 4, 6 };
					break;
				case 'M':
				case 'm':
					indexes = new int[] { 1, 2, 4, 3, 5 };
					break;
				case 'N':
				case 'n':
					indexes = new int[] { 4, 7, 5 };
					break;
				case 'O':
				case 'o':
					indexes = new int[] { 1, 2, 4, 6, 3, 5 };
					break;
				case 'P':
				case 'p':
					indexes = new int[] { 1, 2, 4, 7, 3 };
					break;
				case 'Q':
				case 'q':
					indexes = new int[] { 1, 2, 7, 3, 5 };
					break;
				case 'R':
				case 'r':
					indexes = new int[] { 7, 4 };
					break;
				case 'S':
				case 's':
					indexes = new int[] { 1, 2, 7, 5, 6 };
					break;
				case 'T':
				case 't':
					indexes = new int[] { 1, 3, 5 };
					break;
				case 'U':
				case 'u':
					indexes = new int[] { 4, 6, 5, 2, 3 };
					break;
				case 'V':
				case 'v':
					indexes = new int[] { 4, 6, 5 };
					break;
				case 'W':
				case 'w':
					indexes = new int[] { 4, 6, 5 };
					break;
				case 'X':
				case 'x':
					indexes = new int[] { 8, 9 };
					break;
				case 'Y':
				case 'y':
					indexes = new int[] { 2, 7, 3, 5, 6 };
					break;
				case 'Z':
				case 'z':
					indexes = new int[] { 1, 3, 7, 4, 6 };
					break;
				case '\\':
					indexes = new int[] { 9 };
					break;
				default: // - Unsupported characters show the middle segment.
					indexes = new int[] { 7 };
					break;
			}

			#region Draw Dimmed

			// Only bars 1 to 7 get a dimmed copy, so segments 8 to 21 have no unlit shape behind
			// them. The dimmed bars are drawn first and without LedOpacity, so the lit segments
			// drawn next paint over them.
			for (int i = 1; i <= 7; i++)
				DrawSegment(drawingContext, logicalRectangle, DimmedBrush, i);

			#endregion

			#region Draw indexes

			// Lit segments share one LedOpacity push, which is popped in finally so the push stack
			// stays balanced if a draw throws.
			drawingContext.PushOpacity(LedOpacity);
			try {
				for (int i = 0; i < indexes.Length; i++) {
					int index = indexes[i];

					DrawSegment(drawingContext, logicalRectangle, Foreground, index);
				}
			}
			finally {
				drawingContext.Pop();
			}

			#endregion
		}
	}
}
