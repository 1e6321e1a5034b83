/*
 * Renders one character cell of a fourteen-segment alphanumeric display into a WPF DrawingContext.
 * DrawSymbol receives the cell rectangle and a character. Periods and colons are drawn as filled
 * dots; every other character is mapped to a set of segment numbers. DrawSegment turns one segment
 * number into a stroked line whose position and width scale with the cell. For segment characters
 * the cell first gets all fourteen segments in DimmedBrush, then the lit ones in Foreground under
 * LedOpacity. IsNarrowSymbol reports the two dot-only characters to the base class.
 */
namespace QuaneniaSoftware.Windows.Controls.Gauge.Primitives
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// An alpha numerical digital display.
    /// </summary>
    internal class DigitalLabelSegment14Normal : DigitalLabelBase
    {
        /// <summary>
        /// Draws one segment as a straight line between two points taken from the cell. The
        /// numbering is: 1 top bar; 2 and 3 upper left and right sides; 4 and 5 lower left and
        /// right sides; 6 bottom bar; 7 and 9 upper diagonals; 8 upper centre stroke; 10 and 11
        /// left and right halves of the middle bar; 12 and 14 lower diagonals; 13 lower centre
        /// stroke.
        /// </summary>
        private static void DrawSegment(DrawingContext drawingContext, Rect rect, Brush brush, int segment)
        {
            double cX = rect.Left + (rect.Width / 2);
            double cY = rect.Top + (rect.Height / 2);
            // The stroke width is tied to the cell height, so the whole figure scales with the
            // rectangle. A cell 20 wide and 42 high at the origin gives thickness 2, cX 10 and cY
            // 21; the examples below use that cell.
            double thickness = rect.Height / 21;

            Pen pen = new Pen();
            pen.Brush = brush;
            // The triangle caps give each stroke pointed ends that reach past its end points. The
            // insets below keep the pointed ends of neighbouring segments from running into each
            // other.
            pen.EndLineCap = PenLineCap.Triangle;
            pen.StartLineCap = PenLineCap.Triangle;
            pen.Thickness = thickness;
            Point p1 = new Point(0, 0);
            Point p2 = new Point(0, 0);

            switch (segment)
            {
                // Outer bars sit half a thickness in from the edge, so the whole stroke stays
                // inside rect. They are also shortened by 1.5 thickness at each end to leave room
                // for the side segments. In the example cell, segment 1 runs at y 1 from x 3 to x
                // 17.
                case 1:
                    p1.X = rect.Left + (thickness * 1.5);
                    p1.Y = rect.Top + (thickness * 0.5);
                    p2.X = rect.Right - (thickness * 1.5);
                    p2.Y = p1.Y;
                    break;
                // Side segments stop one thickness short of the centre line. In the example cell,
                // segment 2 runs at x 1 from y 3 to y 19, and segment 4 runs from y 23 to y 39.
                // This leaves a gap around the middle bar at y 21.
                case 2:
                    p1.X = rect.Left + (thickness * 0.5);
                    p1.Y = rect.Top + (thickness * 1.5);
                    p2.X = p1.X;
                    p2.Y = cY - thickness;
                    break;
                case 3:
                    p1.X = rect.Right - (thickness * 0.5);
                    p1.Y = rect.Top + (thickness * 1.5);
                    p2.X = p1.X;
                    p2.Y = cY - thickness;
                    break;
                case 4:
                    p1.X = rect.Left + (thickness * 0.5);
                    p1.Y = cY + thickness;
                    p2.X = p1.X;
                    p2.Y = rect.Bottom - (thickness * 1.5);
                    break;
                case 5:
                    p1.X = rect.Right - (thickness * 0.5);
                    p1.Y = cY + thickness;
                    p2.X = p1.X;
                    p2.Y = rect.Bottom - (thickness * 1.5);
                    break;
                case 6:
                    p1.X = rect.Left + (thickness * 1.5);
                    p1.Y = rect.Bottom - (thickness * 0.5);
                    p2.X = rect.Right - (thickness * 1.5);
                    p2.Y = p1.Y;
                    break;
                // Diagonals run from an inner corner to a point one thickness off the centre on
                // both axes. In the example cell, segment 7 runs from (3, 3) to (8, 19), and
                // segment 9 runs from (17, 3) to (12, 19).
                case 7:
                    p1.X = rect.Left + (thickness * 1.5);
                    p1.Y = rect.Top + (thickness * 1.5);
                    p2.X = cX - thickness;
                    p2.Y = cY - thickness;
                    break;
                case 8:
                    // The centre strokes sit exactly on cX and stop one thickness short of cY,
                    // matching the side segments. In the example cell, segment 8 runs from y 3 to
                    // y 19.
                    p1.X = cX;
                    p1.Y = rect.Top + (thickness * 1.5);
                    p2.X = p1.X;
                    p2.Y = cY - thickness;
                    break;
                case 9:
                    p1.X = rect.Right - (thickness * 1.5);
                    p1.Y = rect.Top + (thickness * 1.5);
                    p2.X = cX + thickness;
                    p2.Y = cY - thickness;
                    break;
                // The middle bar is split in two at cY, and each half stops one thickness before
                // cX. In the example cell, segment 10 runs from x 3 to x 8, and segment 11 runs
                // from x 17 to x 12.
                case 10:
                    p1.X = rect.Left + (thickness * 1.5);
                    p1.Y = cY;
                    p2.X = cX - thickness;
                    p2.Y = p1.Y;
                    break;
                case 11:
                    p1.X = rect.Right - (thickness * 1.5);
                    p1.Y = cY;
                    p2.X = cX + thickness;
                    p2.Y = p1.Y;
                    break;
                case 12:
                    p1.X = cX - thickness;
                    p1.Y = cY + thickness;
                    p2.X = rect.Left + (thickness * 1.5);
                    p2.Y = rect.Bottom - (thickness * 1.5);
                    break;
                case 13:
                    p1.X = cX;
                    p1.Y = cY + thickness;
                    p2.X = p1.X;
                    p2.Y = rect.Bottom - (thickness * 1.5);
                    break;
                case 14:
                    p1.X = cX + thickness;
                    p1.Y = cY + thickness;
                    p2.X = rect.Right - (thickness * 1.5);
                    p2.Y = rect.Bottom - (thickness * 1.5);
                    break;
            }

            // A segment number outside 1 to 14 matches no case, so both points stay at (0, 0) when
            // this line is drawn.
            drawingContext.DrawLine(pen, p1, p2);
        }

        /// <summary>
        /// Determines whether the symbol is drawn as dots only.
        /// </summary>
        /// <param name="symbol">The symbol.</param>
        /// <returns><c>true</c> for a period or a colon; otherwise <c>false</c>.</returns>
        protected override bool IsNarrowSymbol(char symbol)
        {
            // These are the only two characters that DrawSymbol renders as dots instead of
            // segments.
            return symbol == '.' || symbol == ':';
        }

        /// <summary>
        /// Draws the symbol.
        /// </summary>
        /// <param name="drawingContext">The drawing context.</param>
        /// <param name="rect">The rect.</param>
        /// <param name="symbol">The symbol.</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode")]
        protected override void DrawSymbol(DrawingContext drawingContext, Rect rect, char symbol)
        {
            // The period returns early, so no dimmed segments are drawn behind it. The '.' label
            // in the switch below is never reached.
            if (symbol == '.')
            {
                // The dot's diameter is used as both width and height: a cell 10 wide gets a 6
                // wide dot starting 2 in from the left, which centres it.
                double dotDiameter = rect.Width * 0.6;
                double left = rect.Left + (rect.Width * 0.2);

                // Opacity is pushed before drawing and popped in finally. This keeps the drawing
                // context's push stack balanced even if drawing throws.
                drawingContext.PushOpacity(LedOpacity);
                try
                {
                    // The dot's square is aligned to the cell bottom. For a cell 10 wide and 40
                    // high at the origin, the diameter is 6 and the square spans x 2 to 8 and y 34
                    // to 40.
                    EllipseGeometry eg = new EllipseGeometry(new Rect(left, rect.Bottom - dotDiameter, dotDiameter, dotDiameter));
                    drawingContext.DrawGeometry(this.Foreground, null, eg);
                }
                finally
                {
                    drawingContext.Pop();
                }
                return;
            }

            // The colon also returns early, so the ':' label in the switch is dead for the same
            // reason.
            if (symbol == ':')
            {
                double dotDiameter = rect.Width * 0.6;
                double left = rect.Left + (rect.Width * 0.2);

                drawingContext.PushOpacity(LedOpacity);
                try
                {
                    // The two dots are centred at a quarter and three quarters of the height. For
                    // a cell 40 high at the origin with diameter 6, their squares start at y 7 and
                    // y 27.
                    EllipseGeometry eg = new EllipseGeometry(new Rect(left, rect.Top + (rect.Height / 4) - (dotDiameter / 2), dotDiameter, dotDiameter));
                    drawingContext.DrawGeometry(this.Foreground, null, eg);
                    eg = new EllipseGeometry(new Rect(left, rect.Top + (rect.Height * 0.75) - (dotDiameter / 2), dotDiameter, dotDiameter));
                    drawingContext.DrawGeometry(this.Foreground, null, eg);
                }
                finally
                {
                    drawingContext.Pop();
                }
                return;
            }

            int[] segments;

            // Maps the character to the segments that are lit. Upper and lower case letters share
            // labels, so case is ignored. Some shapes coincide: '0' and 'O' light the same six
            // segments, and '5' and 'S' also match. The order inside each array does not affect
            // the picture, because every listed segment is drawn with the same brush and opacity.
            switch (symbol)
            {
                case '/':
                    segments = new int[] { 9, 12 };
                    break;
                case '\\':
                    segments = new int[] { 7, 14 };
                    break;
                case '0':
                    segments = new int[] { 1, 2, 4, 6, 3, 5 };
                    break;
                case '1':
                    segments = new int[] { 3, 5 };
                    break;
                case '2':
                    segments = new int[] { 1, 3, 10, 11, 4, 6 };
                    break;
                case '3':
                    segments = new int[] { 1, 3, 5, 6, 10, 11 };
                    break;
                case '4':
                    segments = new int[] { 2, 10, 11, 3, 5 };
                    break;
                case '5':
                    segments = new int[] { 1, 2, 10, 11, 5, 6 };
                    break;
                case '6':
                    segments = new int[] { 1, 2, 4, 6, 5, 10, 11 };
                    break;
                case '7':
                    segments = new int[] { 1, 3, 5 };
                    break;
                case '8':
                    segments = new int[] { 1, 2, 4, 6, 3, 5, 10, 11 };
                    break;
                case '9':
                    segments = new int[] { 1, 2, 10, 11, 3, 5, 6 };
                    break;
                case 'A':
                case 'a':
                    segments = new int[] { 1, 2, 3, 4, 5, 10, 11 };
                    break;
                case 'B':
                case 'b':
                    segments = new int[] { 1, 13, 8, 6, 3, 5, 11, 10 };
                    break;
                case 'C':
                case 'c':
                    segments = new int[] { 1, 2, 4, 6 };
                    break;
                case 'D':
                case 'd':
                    segments = new int[] { 1, 6, 3, 5, 8, 13 };
                    break;
                case 'E':
                case 'e':
                    segments = new int[] { 1, 2, 4, 6, 10 };
                    break;
                case 'F':
                case 'f':
                    segments = new int[] { 1, 2, 4, 10 };
                    break;
                case 'G':
                case 'g':
                    segments = new int[] { 1, 2, 4, 6, 5, 11 };
                    break;
                case 'H':
                case 'h':
                    segments = new int[] { 10, 2, 4, 11, 3, 5 };
                    break;
                case 'I':
                case 'i':
                    segments = new int[] { 1, 8, 13, 6 };
                    break;
                case 'J':
                case 'j':
                    segments = new int[] { 3, 5, 6, 4 };
                    break;
                case 'K':
                case 'k':
                    segments = new int[] { 2, 4, 10, 9, 14 };
                    break;
                case 'L':
                case 'l':
                    segments = new int[] { 2, 4, 6 };
                    break;
                case 'M':
                case 'm':
                    segments = new int[] { 2, 4, 7, 9, 3, 5 };
                    break;
                case 'N':
                case 'n':
                    segments = new int[] { 2, 4, 7, 14, 3, 5 };
                    break;
                case 'O':
                case 'o':
                    segments = new int[] { 1, 2, 4, 6, 3, 5 };
                    break;
                case 'P':
                case 'p':
                    segments = new int[] { 1, 3, 10, 11, 2, 4 };
                    break;
                case 'Q':
                case 'q':
                    segments = new int[] { 1, 2, 10, 11, 3, 5 };
                    break;
                case 'R':
                case 'r':
                    segments = new int[] { 1, 2, 4, 9, 10, 14 };
                    break;
                case 'S':
                case 's':
                    segments = new int[] { 1, 2, 10, 11, 5, 6 };
                    break;
                case 'T':
                case 't':
                    segments = new int[] { 1, 8, 13 };
                    break;
                case 'U':
                case 'u':
                    segments = new int[] { 2, 4, 6, 3, 5 };
                    break;
                case 'V':
                case 'v':
                    segments = new int[] { 2, 4, 12, 9 };
                    break;
                case 'W':
                case 'w':
                    segments = new int[] { 2, 4, 12, 14, 5, 3 };
                    break;
                case 'X':
                case 'x':
                    segments = new int[] { 7, 14, 9, 12 };
                    break;
                case 'Y':
                case 'y':
                    segments = new int[] { 7, 9, 13 };
                    break;
                case 'Z':
                case 'z':
                    segments = new int[] { 1, 9, 12, 6 };
                    break;
                // A space lights nothing, so the cell shows only the dimmed background segments.
                case ' ':
                    segments = new int[0];
                    break;
                // Each listed punctuation character falls through to default along with any
                // unlisted character. All of them light only segment 11, the right half of the
                // middle bar.
                case ':':
                case '!':
                case '"':
                case '#':
                case '$':
                case '%':
                case '&':
                case '\'':
                case '(':
                case ')':
                case '*':
                case '+':
                case ',':
                case '-':
                case '.':
                case ';':
                case '<':
                case '=':
                case '>':
                case '?':
                case '@':
                case '[':
                case ']':
                case '^':
                case '_':
                case '`':
                default:
                    segments = new int[] { 11 };
                    break;
            }

            // All fourteen segments are drawn dimmed first, so the unlit positions of the display
            // stay visible. The lit segments are drawn afterwards so they land on top of their
            // dimmed copies.
            for (int segmentIndex = 1; segmentIndex <= 14; segmentIndex++)
                DrawSegment(drawingContext, rect, DimmedBrush, segmentIndex);

            // LedOpacity applies only to the lit segments, not to the dimmed background. The
            // matching Pop in finally restores the context for the next cell.
            drawingContext.PushOpacity(LedOpacity);
            try
            {
                foreach (int segment in segments)
                    DrawSegment(drawingContext, rect, this.Foreground, segment);
            }
            finally
            {
                drawingContext.Pop();
            }
        }
    }
}
