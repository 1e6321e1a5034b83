/*
 * Renders one character as a 5-column by 7-row dot matrix into a WPF DrawingContext. DrawSymbol
 * fills a local grid from a large switch on the character, where each cell holds 0, 1 or one of
 * two stop markers. It then paints all 35 dots with the dimmed brush and paints the lit ones again
 * with the foreground brush under the LED opacity. DrawRequiredElement places each dot inside its
 * cell of the target rectangle and makes it square or round from the shape type stored by the
 * constructor. Letters match in either case, and a character with no case leaves the grid empty,
 * so only the dimmed dots appear.
 */
namespace QuaneniaSoftware.Windows.Controls.Gauge.Primitives
{
	using System;
	using System.Windows;
	using System.Windows.Media;

	/// <summary>
	/// Represents a digital label that mimics a 5x7 dot matrix display.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode")]
	internal class DigitalLabelDotMatrix5by7 : DigitalLabelBase
	{
		/// <summary>
		/// Set once in the constructor and passed to every DrawRequiredElement call; only the value
		/// Ellipse gives the dots rounded corners.
		/// </summary>
		private DotMatrixShapeType shapeType;

		/// <summary>
		/// Initializes a new instance of the <see cref="DigitalLabelDotMatrix5by7"/> class.
		/// </summary>
		/// <param name="shapeType">A <see cref="DotMatrixShapeType"/> indicating the shape type that is used to render the DotMatrix.</param>
		internal DigitalLabelDotMatrix5by7(DotMatrixShapeType shapeType)
			: base()
		{
			// Stored as given. Any value other than Ellipse draws square dots, because only
			// Ellipse sets a corner radius.
			this.shapeType = shapeType;
		}

		/// <summary>
		/// Draws a required element.
		/// </summary>
		/// <param name="drawingContext">The <see cref="DrawingContext"/> into which the element is drawn.</param>
		/// <param name="dotMatrix">The <see cref="Rect"/> that defines the dot matrix.</param>
		/// <param name="brush">A <see cref="Brush"/> used to render the shape.</param>
		/// <param name="column">An <see cref="int"/> indicating the column to draw.</param>
		/// <param name="row">An <see cref="int"/> indicating the row to draw.</param>
		/// <param name="shapeType">A <see cref="DotMatrixShapeType"/> indicating the shape type to draw.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode")]
		private static void DrawRequiredElement(DrawingContext drawingContext, Rect dotMatrix, Brush brush, int column, int row, DotMatrixShapeType shapeType)
		{
			// Calculate rectangles
			double elementWidth = dotMatrix.Width / 5 * 0.9;
			// Each dot takes 90 percent of its cell in each direction, and the two directions
			// scale independently, so dots stretch into ovals or bars when the target rectangle is
			// not in a 5:7 ratio.
			double elementHeight = dotMatrix.Height / 7 * 0.9;
			// Cell pitch: the rectangle split into 5 equal columns and 7 equal rows, used to step
			// from one dot's cell to the next.
			double columnWidth = dotMatrix.Width / 5;
			double rowHeight = dotMatrix.Height / 7;
			// A leading gap of 5 percent of a cell; with the 90 percent dot, the same 5 percent is
			// left on the trailing side, the three parts add up to a whole cell, and each dot sits
			// centred with 10 percent of a cell between neighbours.
			double gapWidth = dotMatrix.Width / 5 * 0.05;
			double gapHeight = dotMatrix.Height / 7 * 0.05;
			// Example: a 50 by 70 rectangle at (0, 0) gives 10 by 10 cells, 9 by 9 dots and a 0.5
			// gap, so column 2, row 3 lands at (20.5, 30.5) with size 9 by 9. Column and row are
			// not range checked; DrawSymbol only passes 0 to 4 and 0 to 6.
			Rect elementBounds = new Rect(dotMatrix.Left + gapWidth + columnWidth * column, dotMatrix.Top + gapHeight + rowHeight * row, elementWidth, elementHeight);
			
			// Check the shape type
			double shapeWidth = 0;
			// Corner radii default to zero, which makes DrawRoundedRectangle draw a plain
			// rectangle for every shape type except Ellipse.
			double shapeHeight = 0;
			if (shapeType == DotMatrixShapeType.Ellipse)
			{
				// Calculate radius
				shapeWidth = elementWidth / 2;
				// Radii of half the dot width and height make the rounded corners meet, so the
				// rounded rectangle becomes a full ellipse; the 9 by 9 dot above gets radii of 4.5
				// each.
				shapeHeight = elementHeight / 2;
			}

			// With a null pen only the fill is drawn, so the dot has no outline.
			drawingContext.DrawRoundedRectangle(brush, null, elementBounds, shapeWidth, shapeHeight);
		}

		/// <summary>
		/// Returns a value indicating whether the value is valid.
		/// </summary>
		/// <param name="value">An object that represents the value to validate.</param>
		/// <returns>A <see cref="bool"/> indicating if the value is valid.</returns>
		protected override bool IsNarrowSymbol(char value)
		{
			// All supported
			return false;
		}

		/// <summary>
		/// Draws the content for the specified value.
		/// </summary>
		/// <param name="drawingContext">The <see cref="DrawingContext"/> into which the content is drawn.</param>
		/// <param name="dotMatrix">A <see cref="Rect"/> indicating the area to draw in.</param>
		/// <param name="value">An <see cref="Char"/> value to draw.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1814:PreferJaggedArraysOverMultidimensional")]
		protected override void DrawSymbol(DrawingContext drawingContext, Rect dotMatrix, char value)
		{
			// Define the array
			int[,] shape = new int[5, 7];

			// Based on value
			switch (value) 
			{
				// Space
				case ' ':
					// Space sets no cells, so the grid stays all zero and only the dimmed dots are
					// drawn; a character that matches no case below gives the same result.
					break;
				// ! (exclamation mark)
				case '!':
					// Setup dot matrix
					shape[2, 0] = 1;
					// The grid is indexed [column, row]. The 3 in column 3 ends the scan of row 0
					// right after the lit dot in column 2, so columns 3 and 4 of that row are
					// never read; rows 1 to 3 repeat this pairing.
					shape[3, 0] = 3;
					shape[2, 1] = 1;
					shape[3, 1] = 3;
					shape[2, 2] = 1;
					shape[3, 2] = 3;
					shape[2, 3] = 1;
					shape[3, 3] = 3;
					// Rows 4 and 5 hold no marker, so they are scanned in full and stay dark; the
					// 2 in column 3 of row 6 stops drawing after the bottom dot.
					shape[2, 6] = 1;
					shape[3, 6] = 2;
					break;
				// * (asterisk)
				case '*':
					// Setup dot matrix
					shape[2, 1] = 1;
					// Row 0 has no set cells, so all its columns are read and none light; the
					// first marker is in row 1, right after the single centre dot.
					shape[3, 1] = 3;
					shape[0, 2] = 1;
					shape[2, 2] = 1;
					shape[4, 2] = 1;
					shape[1, 3] = 1;
					shape[2, 3] = 1;
					shape[3, 3] = 1;
					shape[0, 4] = 1;
					shape[2, 4] = 1;
					shape[4, 4] = 1;
					shape[2, 5] = 1;
					// The 2 after the row 5 dot ends the scan, so row 6 is never read.
					shape[3, 5] = 2;
					break;
				// + (addition)
				case '+':
					// Setup dot matrix
					shape[0, 0] = 3;
					shape[2, 1] = 1;
					shape[3, 1] = 3;
					shape[2, 2] = 1;
					shape[3, 2] = 3;
					// Row 3 has no marker, so all five columns are read and all five dots light.
					shape[0, 3] = 1;
					shape[1, 3] = 1;
					shape[2, 3] = 1;
					shape[3, 3] = 1;
					shape[4, 3] = 1;
					shape[2, 4] = 1;
					shape[3, 4] = 3;
					shape[2, 5] = 1;
					shape[3, 5] = 2;
					break;
				// , (comma)
				case ',':
					// Setup dot matrix
					shape[0, 0] = 3;
					shape[0, 1] = 3;
					shape[0, 2] = 3;
					shape[0, 3] = 3;
					shape[1, 4] = 1;
					shape[2, 4] = 1;
					shape[3, 4] = 3;
					shape[3, 5] = 1;
					shape[2, 6] = 1;
					shape[3, 6] = 2;
					break;
				// - (subtraction)
				case '-':
					// Setup dot matrix
					shape[0, 0] = 3;
					shape[0, 1] = 3;
					shape[0, 2] = 3;
					shape[0, 3] = 3;
					shape[0, 4] = 1;
					shape[1, 4] = 1;
					shape[2, 4] = 1;
					shape[3, 4] = 1;
					shape[4, 4] = 1;
					break;
				// . (full stop)
				case '.':
					// Setup dot matrix
					shape[0, 0] = 3;
					shape[0, 1] = 3;
					shape[0, 2] = 3;
					shape[0, 3] = 3;
					shape[0, 4] = 3;
					shape[1, 5] = 1;
					shape[2, 5] = 1;
					shape[3, 5] = 3;
					shape[1, 6] = 1;
					shape[2, 6] = 1;
					shape[3, 6] = 2;
					break;
				// / (forward slash)
				case '/':
					// Setup dot matrix
					shape[0, 0] = 3;
					shape[4, 1] = 1;
					shape[3, 2] = 1;
					shape[2, 3] = 1;
					shape[3, 3] = 3;
					shape[1, 4] = 1;
					shape[2, 4] = 3;
					shape[0, 5] = 1;
					shape[1, 5] = 2;
					break;
				// 0 (zero)
				case '0':
					// Setup dot matrix
					shape[1, 0] = 1;
					shape[2, 0] = 1;
					shape[3, 0] = 1;
					shape[0, 1] = 1;
					shape[4, 1] = 1;
					shape[0, 2] = 1;
					shape[3, 2] = 1;
					shape[4, 2] = 1;
					shape[0, 3] = 1;
					shape[2, 3] = 1;
					shape[4, 3] = 1;
					shape[0, 4] = 1;
					shape[1, 4] = 1;
					shape[4, 4] = 1;
					shape[0, 5] = 1;
					shape[4, 5] = 1;
					shape[1, 6] = 1;
					shape[2, 6] = 1;
					shape[3, 6] = 1;
					// A 2 in the very last cell, column 4 of row 6, has nothing left to skip; that
					// cell is still not lit, because only the value 1 draws.
					shape[4, 6] = 2;
					break;
				// 1
				case '1':
					// Setup dot matrix
					shape[2, 0] = 1;
					shape[3, 0] = 3;
					// Row 1 lights columns 1 and 2 before its 3 in column 3; a cell can hold only
					// one value, so a marker cell is never lit itself.
					shape[1, 1] = 1;
					shape[2, 1] = 1;
					shape[3, 1] = 3;
					shape[2, 2] = 1;
					shape[3, 2] = 3;
					shape[2, 3] = 1;
					shape[3, 3] = 3;
					shape[2, 4] = 1;
					shape[3, 4] = 3;
					shape[2, 5] = 1;
					shape[3, 5] = 3;
					shape[1, 6] = 1;
					shape[2, 6] = 1;
					shape[3, 6] = 1;
					shape[4, 6] = 2;
					break;
				// 2
				case '2':
					// Setup dot matrix
					shape[1, 0] = 1;
					shape[2, 0] = 1;
					shape[3, 0] = 1;
					shape[0, 1] = 1;
					shape[4, 1] = 1;
					shape[4, 2] = 1;
					shape[3, 3] = 1;
					shape[2, 4] = 1;
					// Rows 4 and 5 put the 3 right after their lit dot; row 6 has no 2 and is
					// scanned in full, so all five bottom dots light.
					shape[3, 4] = 3;
					shape[1, 5] = 1;
					shape[2, 5] = 3;
					shape[0, 6] = 1;
					shape[1, 6] = 1;
					shape[2, 6] = 1;
					shape[3, 6] = 1;
					shape[4, 6] = 1;
					break; 
				// 3
				case '3':
					// Setup dot matrix
					shape[0, 0] = 1;
					shape[1, 0] = 1;
					shape[2, 0] = 1;
					shape[3, 0] = 1;
					shape[4, 0] = 1;
					shape[3, 1] = 1;
					shape[2, 2] = 1;
					// The 3 here cuts row 2 short after the dot in column 2; rows 3 to 5 have no
					// marker and are read across all five columns.
					shape[3, 2] = 3;
					shape[3, 3] = 1;
					shape[4, 4] = 1;
					shape[0, 5] = 1;
					shape[4, 5] = 1;
					shape[1, 6] = 1;
					shape[2, 6] = 1;
					shape[3, 6] = 1;
					shape[4, 6] = 2;
					break;
				// 4
				case '4':
					// Setup dot matrix
					shape[3, 0] = 1;
					shape[2, 1] = 1;
					shape[3, 1] = 1;
					shape[1, 2] = 1;
					shape[3, 2] = 1;
					shape[0, 3] = 1;
					shape[3, 3] = 1;
					shape[0, 4] = 1;
					shape[1, 4] = 1;
					shape[2, 4] = 1;
					shape[3, 4] = 1;
					shape[4, 4] = 1;
					shape[3, 5] = 1;
					shape[3, 6] = 1;
					// Row 6 lights column 3, and the 2 in column 4 is the last cell anyway.
					shape[4, 6] = 2;
					break;
				// 5
				case '5':
					// Setup dot matrix
					shape[0, 0] = 1;
					shape[1, 0] = 1;
					shape[2, 0] = 1;
					shape[3, 0] = 1;
					shape[4, 0] = 1;
					shape[0, 1] = 1;
					// A 3 right after column 0 limits row 1 to its single left dot.
					shape[1, 1] = 3;
					shape[0, 2] = 1;
					shape[1, 2] = 1;
					shape[2, 2] = 1;
					shape[3, 2] = 1;
					shape[4, 3] = 1;
					shape[4, 4] = 1;
					shape[0, 5] = 1;
					shape[4, 5] = 1;
					shape[1, 6] = 1;
					shape[2, 6] = 1;
					shape[3, 6] = 1;
					shape[4, 6] = 2;
					break;
				// 6
				case '6':
					// Setup dot matrix
					shape[2, 0] = 1;
					shape[3, 0] = 1;
					shape[1, 1] = 1;
					// In rows 1 and 2 the 3 follows the one lit dot, stepping one column left from
					// row 1 to row 2.
					shape[2, 1] = 3;
					shape[0, 2] = 1;
					shape[1, 2] = 3;
					shape[0, 3] = 1;
					shape[1, 3] = 1;
					shape[2, 3] = 1;
					shape[3, 3] = 1;
					shape[0, 4] = 1;
					shape[4, 4] = 1;
					shape[0, 5] = 1;
					shape[4, 5] = 1;
					shape[1, 6] = 1;
					shape[2, 6] = 1;
					shape[3, 6] = 1;
					shape[4, 6] = 2;
					break;
				// 7
				case '7':
					// Setup dot matrix
					shape[0, 0] = 1;
					shape[1, 0] = 1;
					shape[2, 0] = 1;
					shape[3, 0] = 1;
					shape[4, 0] = 1;
					shape[4, 1] = 1;
					shape[3, 2] = 1;
					shape[2, 3] = 1;
					// From row 3 down, each row holds one lit dot followed by a 3, moving left as
					// the rows go down.
					shape[3, 3] = 3;
					shape[1, 4] = 1;
					shape[2, 4] = 3;
					shape[1, 5] = 1;
					shape[2, 5] = 3;
					shape[1, 6] = 1;
					shape[2, 6] = 2;
					break;
				// 8
				case '8':
					// Setup dot matrix
					shape[1, 0] = 1;
					shape[2, 0] = 1;
					shape[3, 0] = 1;
					shape[0, 1] = 1;
					shape[4, 1] = 1;
					shape[0, 2] = 1;
					shape[4, 2] = 1;
					// Row 3 lights columns 1 to 3 with no marker, so column 4 is read as zero and
					// stays dark.
					shape[1, 3] = 1;
					shape[2, 3] = 1;
					shape[3, 3] = 1;
					shape[0, 4] = 1;
					shape[4, 4] = 1;
					shape[0, 5] = 1;
					shape[4, 5] = 1;
					shape[1, 6] = 1;
					shape[2, 6] = 1;
					shape[3, 6] = 1;
					shape[4, 6] = 2;
					break;
				// 9
				case '9':
					// Setup dot matrix
					shape[1, 0] = 1;
					shape[2, 0] = 1;
					shape[3, 0] = 1;
					shape[0, 1] = 1;
					shape[4, 1] = 1;
					shape[0, 2] = 1;
					shape[4, 2] = 1;
					shape[1, 3] = 1;
					shape[2, 3] = 1;
					shape[3, 3] = 1;
					shape[4, 3] = 1;
					shape[4, 4] = 1;
					shape[3, 5] = 1;
					shape[1, 6] = 1;
					shape[2, 6] = 1;
					// The 2 in column 3 ends the scan before column 4 of row 6 is read.
					shape[3, 6] = 2;
					break;
				// : (colon)
				case ':':
					// Setup dot matrix
					shape[0, 0] = 3;
					// Row 0 is skipped by its leading 3; the dot pairs in rows 1 and 2 end with a
					// 3 in column 3.
					shape[1, 1] = 1;
					shape[2, 1] = 1;
					shape[3, 1] = 3;
					shape[1, 2] = 1;
					shape[2, 2] = 1;
					shape[3, 2] = 3;
					shape[1, 4] = 1;
					shape[2, 4] = 1;
					// This 3 in column 4 comes after a zero in column 3, so it skips nothing. Row
					// 3 is all zero and is scanned without drawing.
					shape[4, 4] = 3;
					shape[1, 5] = 1;
					shape[2, 5] = 1;
					shape[3, 5] = 2;
					break;
				// ; (semicolon)
				case ';':
					// Setup dot matrix
					shape[0, 0] = 3;
					shape[1, 1] = 1;
					shape[2, 1] = 1;
					shape[3, 1] = 3;
					shape[1, 2] = 1;
					shape[2, 2] = 1;
					shape[3, 2] = 3;
					// Row 3 is skipped at once by the 3 in column 0, just as row 0 is.
					shape[0, 3] = 3;
					shape[1, 4] = 1;
					shape[2, 4] = 1;
					shape[3, 4] = 3;
					shape[2, 5] = 1;
					shape[3, 5] = 3;
					shape[1, 6] = 1;
					shape[2, 6] = 2;
					break;
				// < (less than)
				case '<':
					// Setup dot matrix
					shape[3, 0] = 1;
					shape[2, 1] = 1;
					shape[3, 1] = 3;
					shape[1, 2] = 1;
					shape[2, 2] = 3;
					shape[0, 3] = 1;
					// The middle row lights only column 0 and skips the rest with a 3 in column 1.
					shape[1, 3] = 3;
					shape[1, 4] = 1;
					shape[2, 4] = 3;
					shape[2, 5] = 1;
					shape[3, 5] = 3;
					shape[3, 6] = 1;
					shape[4, 6] = 2;
					break;
				// = (equals)
				case '=':
					// Setup dot matrix
					shape[0, 0] = 3;
					// Rows 0, 1 and 3 are skipped from column 0, leaving full bars in rows 2 and
					// 4.
					shape[0, 1] = 3;
					shape[0, 2] = 1;
					shape[1, 2] = 1;
					shape[2, 2] = 1;
					shape[3, 2] = 1;
					shape[4, 2] = 1;
					shape[0, 3] = 3;
					shape[0, 4] = 1;
					shape[1, 4] = 1;
					shape[2, 4] = 1;
					shape[3, 4] = 1;
					shape[4, 4] = 1;
					// The 2 in column 0 of row 5 ends the whole scan before any other cell of rows
					// 5 and 6 is read.
					shape[0, 5] = 2;
					break;
				// > (greater than)
				case '>':
					// Setup dot matrix
					shape[1, 0] = 1;
					// The 3 in column 2 ends row 0 after the dot in column 1.
					shape[2, 0] = 3;
					shape[2, 1] = 1;
					shape[3, 1] = 3;
					shape[3, 2] = 1;
					// Row 3 has no marker and is read across to its only dot in column 4.
					shape[4, 3] = 1;
					shape[3, 4] = 1;
					shape[2, 5] = 1;
					shape[3, 5] = 3;
					shape[1, 6] = 1;
					shape[2, 6] = 2;
					break;
				// ? (question mark)
				case '?':
					// Setup dot matrix
					shape[1, 0] = 1;
					shape[2, 0] = 1;
					shape[3, 0] = 1;
					shape[0, 1] = 1;
					shape[4, 1] = 1;
					shape[4, 2] = 1;
					shape[3, 3] = 1;
					shape[2, 4] = 1;
					shape[3, 4] = 3;
					// Row 5 is skipped whole by the 3 in column 0, leaving a blank row above the
					// bottom dot.
					shape[0, 5] = 3;
					shape[2, 6] = 1;
					shape[3, 6] = 2;
					break;
				// @ (at)
				case '@':
					// Setup dot matrix
					shape[1, 0] = 1;
					shape[2, 0] = 1;
					shape[3, 0] = 1;
					shape[0, 1] = 1;
					shape[4, 1] = 1;
					shape[4, 2] = 1;
					shape[1, 3] = 1;
					shape[2, 3] = 1;
					// Row 3 lights columns 1, 2 and 4 with no marker; column 3 is read as zero
					// between them.
					shape[4, 3] = 1;
					shape[0, 4] = 1;
					shape[2, 4] = 1;
					shape[4, 4] = 1;
					shape[0, 5] = 1;
					shape[2, 5] = 1;
					shape[4, 5] = 1;
					shape[1, 6] = 1;
					shape[2, 6] = 1;
					shape[3, 6] = 1;
					shape[4, 6] = 2;
					break;
				// A
				case 'a':
				// The stacked case labels make a lowercase letter draw the same pattern as its
				// uppercase form; every letter case below does this.
				case 'A':
					// Setup dot matrix
					shape[1, 0] = 1;
					shape[2, 0] = 1;
					shape[3, 0] = 1;
					shape[0, 1] = 1;
					shape[4, 1] = 1;
					shape[0, 2] = 1;
					shape[4, 2] = 1;
					shape[0, 3] = 1;
					shape[4, 3] = 1;
					shape[0, 4] = 1;
					shape[1, 4] = 1;
					shape[2, 4] = 1;
					shape[3, 4] = 1;
					shape[4, 4] = 1;
					shape[0, 5] = 1;
					shape[4, 5] = 1;
					shape[0, 6] = 1;
					// This glyph holds no 2, so all seven rows are scanned.
					shape[4, 6] = 1;
					break;
				// B
				case 'b':
				case 'B':
					// Setup dot matrix
					shape[0, 0] = 1;
					shape[1, 0] = 1;
					shape[2, 0] = 1;
					shape[3, 0] = 1;
					shape[0, 1] = 1;
					shape[4, 1] = 1;
					shape[0, 2] = 1;
					shape[4, 2] = 1;
					shape[0, 3] = 1;
					shape[1, 3] = 1;
					shape[2, 3] = 1;
					shape[3, 3] = 1;
					shape[0, 4] = 1;
					shape[4, 4] = 1;
					shape[0, 5] = 1;
					shape[4, 5] = 1;
					shape[0, 6] = 1;
					shape[1, 6] = 1;
					shape[2, 6] = 1;
					shape[3, 6] = 1;
					// The 2 in the last cell has nothing left to skip.
					shape[4, 6] = 2;
					break;
				// C
				case 'c':
				case 'C':
					// Setup dot matrix
					shape[1, 0] = 1;
					shape[2, 0] = 1;
					shape[3, 0] = 1;
					shape[0, 1] = 1;
					shape[4, 1] = 1;
					shape[0, 2] = 1;
					// In rows 2 to 4 a 3 in column 1 stops each row after its left dot.
					shape[1, 2] = 3;
					shape[0, 3] = 1;
					shape[1, 3] = 3;
					shape[0, 4] = 1;
					shape[1, 4] = 3;
					shape[0, 5] = 1;
					shape[4, 5] = 1;
					shape[1, 6] = 1;
					shape[2, 6] = 1;
					shape[3, 6] = 1;
					shape[4, 6] = 2;
					break;
				// D
				case 'd':
				case 'D':
					// Setup dot matrix
					shape[0, 0] = 1;
					shape[1, 0] = 1;
					shape[2, 0] = 1;
					// The 3 in column 3 of row 0 comes after the three lit dots and ends that row.
					shape[3, 0] = 3;
					shape[0, 1] = 1;
					shape[3, 1] = 1;
					shape[0, 2] = 1;
					shape[4, 2] = 1;
					shape[0, 3] = 1;
					shape[4, 3] = 1;
					shape[0, 4] = 1;
					shape[4, 4] = 1;
					shape[0, 5] = 1;
					shape[3, 5] = 1;
					shape[0, 6] = 1;
					shape[1, 6] = 1;
					shape[2, 6] = 1;
					shape[3, 6] = 2;
					break;
				// E
				case 'e':
				case 'E':
					// Setup dot matrix
					shape[0, 0] = 1;
					shape[1, 0] = 1;
					shape[2, 0] = 1;
					shape[3, 0] = 1;
					shape[4, 0] = 1;
					shape[0, 1] = 1;
					shape[1, 1] = 3;
					shape[0, 2] = 1;
					shape[1, 2] = 3;
					shape[0, 3] = 1;
					shape[1, 3] = 1;
					shape[2, 3] = 1;
					shape[3, 3] = 1;
					shape[0, 4] = 1;
					// Row 4 has only its column 0 dot and no marker, so its remaining zero cells
					// are read one by one.
					shape[0, 5] = 1;
					shape[1, 5] = 3;
					shape[0, 6] = 1;
					shape[1, 6] = 1;
					shape[2, 6] = 1;
					shape[3, 6] = 1;
					shape[4, 6] = 1;
					break;
				// F
				case 'f':
				case 'F':
					// Setup dot matrix
					shape[0, 0] = 1;
					shape[1, 0] = 1;
					shape[2, 0] = 1;
					shape[3, 0] = 1;
					shape[4, 0] = 1;
					shape[0, 1] = 1;
					shape[1, 1] = 3;
					shape[0, 2] = 1;
					shape[1, 2] = 3;
					shape[0, 3] = 1;
					shape[1, 3] = 1;
					shape[2, 3] = 1;
					shape[3, 3] = 1;
					shape[0, 4] = 1;
					shape[1, 4] = 3;
					shape[0, 5] = 1;
					shape[1, 5] = 3;
					shape[0, 6] = 1;
					// The 2 after the column 0 dot in row 6 ends the glyph.
					shape[1, 6] = 2;
					break;
				// G
				case 'g':
				case 'G':
					// Setup dot matrix
					shape[1, 0] = 1;
					shape[2, 0] = 1;
					shape[3, 0] = 1;
					shape[0, 1] = 1;
					shape[4, 1] = 1;
					shape[0, 2] = 1;
					// Row 2 stops after column 0; row 3 lights columns 0, 2, 3 and 4 with column 1
					// read as zero.
					shape[1, 2] = 3;
					shape[0, 3] = 1;
					shape[2, 3] = 1;
					shape[3, 3] = 1;
					shape[4, 3] = 1;
					shape[0, 4] = 1;
					shape[4, 4] = 1;
					shape[0, 5] = 1;
					shape[4, 5] = 1;
					shape[1, 6] = 1;
					shape[2, 6] = 1;
					shape[3, 6] = 1;
					shape[4, 6] = 1;
					break;
				// H
				case 'h':
				case 'H':
					// Setup dot matrix
					shape[0, 0] = 1;
					shape[4, 0] = 1;
					shape[0, 1] = 1;
					shape[4, 1] = 1;
					shape[0, 2] = 1;
					shape[4, 2] = 1;
					shape[0, 3] = 1;
					// Only row 3 runs a full bar; the other rows light columns 0 and 4 with the
					// zeros in between read and skipped.
					shape[1, 3] = 1;
					shape[2, 3] = 1;
					shape[3, 3] = 1;
					shape[4, 3] = 1;
					shape[0, 4] = 1;
					shape[4, 4] = 1;
					shape[0, 5] = 1;
					shape[4, 5] = 1;
					shape[0, 6] = 1;
					shape[4, 6] = 1;
					break;
				// I
				case 'i':
				case 'I':
					// Setup dot matrix
					shape[1, 0] = 1;
					shape[2, 0] = 1;
					shape[3, 0] = 1;
					shape[2, 1] = 1;
					shape[3, 1] = 3;
					shape[2, 2] = 1;
					shape[3, 2] = 3;
					shape[2, 3] = 1;
					shape[3, 3] = 3;
					shape[2, 4] = 1;
					shape[3, 4] = 3;
					shape[2, 5] = 1;
					shape[3, 5] = 3;
					shape[1, 6] = 1;
					shape[2, 6] = 1;
					shape[3, 6] = 1;
					// The 2 follows the three bottom dots and ends on the last cell.
					shape[4, 6] = 2;
					break;
				// J
				case 'j':
				case 'J':
					// Setup dot matrix
					shape[2, 0] = 1;
					shape[3, 0] = 1;
					shape[4, 0] = 1;
					shape[3, 1] = 1;
					shape[3, 2] = 1;
					shape[3, 3] = 1;
					shape[3, 4] = 1;
					shape[0, 5] = 1;
					shape[3, 5] = 1;
					shape[1, 6] = 1;
					shape[2, 6] = 1;
					shape[3, 6] = 2;
					break;
				// K
				case 'k':
				case 'K':
					// Setup dot matrix
					shape[0, 0] = 1;
					shape[4, 0] = 1;
					shape[0, 1] = 1;
					shape[3, 1] = 1;
					shape[0, 2] = 1;
					shape[2, 2] = 1;
					shape[3, 2] = 3;
					shape[0, 3] = 1;
					shape[1, 3] = 1;
					// The 3 in column 2 of row 3 ends the middle row after columns 0 and 1.
					shape[2, 3] = 3;
					shape[0, 4] = 1;
					shape[2, 4] = 1;
					shape[3, 4] = 3;
					shape[0, 5] = 1;
					shape[3, 5] = 1;
					shape[0, 6] = 1;
					shape[4, 6] = 1;
					break;
				// L
				case 'l':
				case 'L':
					// Setup dot matrix
					shape[0, 0] = 1;
					// Rows 0 to 5 each light column 0 and skip the rest with a 3 in column 1; only
					// row 6 runs across all five columns.
					shape[1, 0] = 3;
					shape[0, 1] = 1;
					shape[1, 1] = 3;
					shape[0, 2] = 1;
					shape[1, 2] = 3;
					shape[0, 3] = 1;
					shape[1, 3] = 3;
					shape[0, 4] = 1;
					shape[1, 4] = 3;
					shape[0, 5] = 1;
					shape[1, 5] = 3;
					shape[0, 6] = 1;
					shape[1, 6] = 1;
					shape[2, 6] = 1;
					shape[3, 6] = 1;
					shape[4, 6] = 1;
					break;
				// M
				case 'm':
				case 'M':
					// Setup dot matrix
					shape[0, 0] = 1;
					shape[4, 0] = 1;
					shape[0, 1] = 1;
					// Row 1 lights columns 0, 1, 3 and 4 with column 2 read as zero.
					shape[1, 1] = 1;
					shape[3, 1] = 1;
					shape[4, 1] = 1;
					shape[0, 2] = 1;
					shape[2, 2] = 1;
					shape[4, 2] = 1;
					shape[0, 3] = 1;
					shape[2, 3] = 1;
					shape[4, 3] = 1;
					shape[0, 4] = 1;
					shape[4, 4] = 1;
					shape[0, 5] = 1;
					shape[4, 5] = 1;
					shape[0, 6] = 1;
					shape[4, 6] = 1;
					break;
				// N
				case 'n':
				case 'N':
					// Setup dot matrix
					shape[0, 0] = 1;
					shape[4, 0] = 1;
					shape[0, 1] = 1;
					shape[4, 1] = 1;
					shape[0, 2] = 1;
					// No markers: each row is read in full and the diagonal moves one column right
					// per row.
					shape[1, 2] = 1;
					shape[4, 2] = 1;
					shape[0, 3] = 1;
					shape[2, 3] = 1;
					shape[4, 3] = 1;
					shape[0, 4] = 1;
					shape[3, 4] = 1;
					shape[4, 4] = 1;
					shape[0, 5] = 1;
					shape[4, 5] = 1;
					shape[0, 6] = 1;
					shape[4, 6] = 1;
					break;
				// O
				case 'o':
				case 'O':
					// Setup dot matrix
					shape[1, 0] = 1;
					shape[2, 0] = 1;
					shape[3, 0] = 1;
					shape[0, 1] = 1;
					shape[4, 1] = 1;
					shape[0, 2] = 1;
					shape[4, 2] = 1;
					shape[0, 3] = 1;
					shape[4, 3] = 1;
					shape[0, 4] = 1;
					shape[4, 4] = 1;
					shape[0, 5] = 1;
					shape[4, 5] = 1;
					shape[1, 6] = 1;
					shape[2, 6] = 1;
					shape[3, 6] = 1;
					// The 2 is in the last cell and only ends the loops where they stop anyway.
					shape[4, 6] = 2;
					break;
				// P
				case 'p':
				case 'P':
					// Setup dot matrix
					shape[0, 0] = 1;
					shape[1, 0] = 1;
					shape[2, 0] = 1;
					shape[3, 0] = 1;
					shape[0, 1] = 1;
					shape[4, 1] = 1;
					shape[0, 2] = 1;
					shape[4, 2] = 1;
					shape[0, 3] = 1;
					shape[1, 3] = 1;
					shape[2, 3] = 1;
					shape[3, 3] = 1;
					shape[0, 4] = 1;
					shape[1, 4] = 3;
					shape[0, 5] = 1;
					shape[1, 5] = 3;
					shape[0, 6] = 1;
					// Rows 4 and 5 stop after column 0, and the 2 in row 6 ends the glyph.
					shape[1, 6] = 2;
					break;
				// Q
				case 'q':
				case 'Q':
					// Setup dot matrix
					shape[1, 0] = 1;
					shape[2, 0] = 1;
					shape[3, 0] = 1;
					shape[0, 1] = 1;
					shape[4, 1] = 1;
					shape[0, 2] = 1;
					shape[4, 2] = 1;
					shape[0, 3] = 1;
					shape[4, 3] = 1;
					shape[0, 4] = 1;
					shape[2, 4] = 1;
					shape[4, 4] = 1;
					shape[0, 5] = 1;
					shape[3, 5] = 1;
					shape[1, 6] = 1;
					shape[2, 6] = 1;
					// No 2 here, so row 6 is read to column 4, which lights.
					shape[4, 6] = 1;
					break;
				// R
				case 'r':
				case 'R':
					// Setup dot matrix
					shape[0, 0] = 1;
					shape[1, 0] = 1;
					shape[2, 0] = 1;
					shape[3, 0] = 1;
					shape[0, 1] = 1;
					shape[4, 1] = 1;
					shape[0, 2] = 1;
					shape[4, 2] = 1;
					shape[0, 3] = 1;
					shape[1, 3] = 1;
					shape[2, 3] = 1;
					shape[3, 3] = 1;
					shape[0, 4] = 1;
					shape[2, 4] = 1;
					// The 3 in column 3 ends row 4 after the dots in columns 0 and 2.
					shape[3, 4] = 3;
					shape[0, 5] = 1;
					shape[3, 5] = 1;
					shape[0, 6] = 1;
					shape[4, 6] = 1;
					break;
				// S
				case 's':
				case 'S':
					// Setup dot matrix
					shape[1, 0] = 1;
					shape[2, 0] = 1;
					shape[3, 0] = 1;
					shape[4, 0] = 1;
					shape[0, 1] = 1;
					// Rows 1 and 2 stop after their left dot.
					shape[1, 1] = 3;
					shape[0, 2] = 1;
					shape[1, 2] = 3;
					shape[1, 3] = 1;
					shape[2, 3] = 1;
					shape[3, 3] = 1;
					shape[4, 4] = 1;
					shape[4, 5] = 1;
					shape[0, 6] = 1;
					shape[1, 6] = 1;
					shape[2, 6] = 1;
					shape[3, 6] = 1;
					shape[4, 6] = 2;
					break;
				// T
				case 't':
				case 'T':
					// Setup dot matrix
					shape[0, 0] = 1;
					shape[1, 0] = 1;
					shape[2, 0] = 1;
					shape[3, 0] = 1;
					shape[4, 0] = 1;
					// Rows 1 to 5 each light column 2 and stop at a 3 in column 3.
					shape[2, 1] = 1;
					shape[3, 1] = 3;
					shape[2, 2] = 1;
					shape[3, 2] = 3;
					shape[2, 3] = 1;
					shape[3, 3] = 3;
					shape[2, 4] = 1;
					shape[3, 4] = 3;
					shape[2, 5] = 1;
					shape[3, 5] = 3;
					shape[2, 6] = 1;
					shape[3, 6] = 2;
					break;
				// U
				case 'u':
				case 'U':
					// Setup dot matrix
					shape[0, 0] = 1;
					shape[4, 0] = 1;
					shape[0, 1] = 1;
					shape[4, 1] = 1;
					shape[0, 2] = 1;
					shape[4, 2] = 1;
					shape[0, 3] = 1;
					shape[4, 3] = 1;
					shape[0, 4] = 1;
					shape[4, 4] = 1;
					shape[0, 5] = 1;
					shape[4, 5] = 1;
					shape[1, 6] = 1;
					shape[2, 6] = 1;
					shape[3, 6] = 1;
					// The last cell holds the 2, so only columns 1 to 3 of row 6 light.
					shape[4, 6] = 2;
					break;
				// V
				case 'v':
				case 'V':
					// Setup dot matrix
					shape[0, 0] = 1;
					shape[4, 0] = 1;
					shape[0, 1] = 1;
					shape[4, 1] = 1;
					shape[0, 2] = 1;
					shape[4, 2] = 1;
					shape[0, 3] = 1;
					shape[4, 3] = 1;
					shape[0, 4] = 1;
					shape[4, 4] = 1;
					shape[1, 5] = 1;
					shape[3, 5] = 1;
					shape[2, 6] = 1;
					// The 2 in column 3 of row 6 ends the scan after the bottom dot.
					shape[3, 6] = 2;
					break;
				// W
				case 'w':
				case 'W':
					// Setup dot matrix
					shape[0, 0] = 1;
					shape[4, 0] = 1;
					shape[0, 1] = 1;
					shape[4, 1] = 1;
					shape[0, 2] = 1;
					shape[4, 2] = 1;
					shape[0, 3] = 1;
					shape[2, 3] = 1;
					shape[4, 3] = 1;
					shape[0, 4] = 1;
					shape[2, 4] = 1;
					shape[4, 4] = 1;
					shape[0, 5] = 1;
					shape[2, 5] = 1;
					shape[4, 5] = 1;
					shape[1, 6] = 1;
					shape[3, 6] = 1;
					// Rows 3 to 5 add a dot in column 2 between the two side columns.
					shape[4, 6] = 2;
					break;
				// X
				case 'x':
				case 'X':
					// Setup dot matrix
					shape[0, 0] = 1;
					shape[4, 0] = 1;
					shape[0, 1] = 1;
					shape[4, 1] = 1;
					shape[1, 2] = 1;
					shape[3, 2] = 1;
					shape[2, 3] = 1;
					shape[3, 3] = 3;
					shape[1, 4] = 1;
					shape[3, 4] = 1;
					shape[0, 5] = 1;
					shape[4, 5] = 1;
					shape[0,6] = 1;
					shape[4, 6] = 1;
					break;
				// Y
				case 'y':
				case 'Y':
					// Setup dot matrix
					shape[0, 0] = 1;
					shape[4, 0] = 1;
					shape[0, 1] = 1;
					shape[4, 1] = 1;
					shape[1, 2] = 1;
					shape[3, 2] = 1;
					shape[2, 3] = 1;
					// From row 3 down the stem lights column 2 and stops each row at column 3.
					shape[3, 3] = 3;
					shape[2, 4] = 1;
					shape[3, 4] = 3;
					shape[2, 5] = 1;
					shape[3, 5] = 3;
					shape[2, 6] = 1;
					shape[3, 6] = 2;
					break;
				// Z
				case 'z':
				case 'Z':
					// Setup dot matrix
					shape[0, 0] = 1;
					shape[1, 0] = 1;
					shape[2, 0] = 1;
					shape[3, 0] = 1;
					shape[4, 0] = 1;
					shape[4, 1] = 1;
					shape[3, 2] = 1;
					shape[2, 3] = 1;
					shape[3, 3] = 3;
					shape[1, 4] = 1;
					// The diagonal steps left by one column per row, each dot followed by a 3.
					shape[2, 4] = 3;
					shape[0, 5] = 1;
					shape[1, 5] = 3;
					shape[0, 6] = 1;
					shape[1, 6] = 1;
					shape[2, 6] = 1;
					shape[3, 6] = 1;
					shape[4, 6] = 1;
					break;
				// [ (open bracket)
				case '[':
					// Setup dot matrix
					shape[1, 0] = 1;
					shape[2, 0] = 1;
					shape[3, 0] = 1;
					shape[1, 1] = 1;
					// Rows 1 to 5 light column 1 and stop at column 2.
					shape[2, 1] = 3;
					shape[1, 2] = 1;
					shape[2, 2] = 3;
					shape[1, 3] = 1;
					shape[2, 3] = 3;
					shape[1, 4] = 1;
					shape[2, 4] = 3;
					shape[1, 5] = 1;
					shape[2, 5] = 3;
					shape[1, 6] = 1;
					shape[2, 6] = 1;
					shape[3, 6] = 1;
					shape[4, 6] = 2;
					break;
				// \ (back slash)
				case '\\':
					// Setup dot matrix
					shape[0, 0] = 3;
					shape[0, 1] = 1;
					shape[1, 1] = 3;
					shape[1, 2] = 1;
					shape[2, 2] = 3;
					shape[2, 3] = 1;
					shape[3, 3] = 3;
					shape[3, 4] = 1;
					shape[4, 5] = 1;
					shape[0, 6] = 2;
					break;
				// ] (close bracket)
				case ']':
					// Setup dot matrix
					shape[1, 0] = 1;
					shape[2, 0] = 1;
					shape[3, 0] = 1;
					shape[3, 1] = 1;
					shape[3, 2] = 1;
					shape[3, 3] = 1;
					shape[3, 4] = 1;
					shape[3, 5] = 1;
					shape[1, 6] = 1;
					shape[2, 6] = 1;
					shape[3, 6] = 1;
					// The bottom row lights columns 1 to 3 and ends with the 2.
					shape[4, 6] = 2;
					break;
				// _ (underscore)
				case '_':
					// Setup dot matrix
					shape[0, 0] = 3;
					shape[0, 1] = 3;
					shape[0, 2] = 3;
					shape[0, 3] = 3;
					shape[0, 4] = 3;
					shape[0, 5] = 3;
					shape[0, 6] = 1;
					shape[1, 6] = 1;
					shape[2, 6] = 1;
					shape[3, 6] = 1;
					shape[4, 6] = 1;
					break;
				// ` (grave)
				case '`':
					// Setup dot matrix
					shape[1, 0] = 1;
					shape[2, 0] = 3;
					shape[2, 1] = 1;
					shape[3, 1] = 3;
					shape[3, 2] = 1;
					// The 2 in column 4 of row 2 ends the glyph, so rows 3 to 6 are never read.
					shape[4, 2] = 2;
					break;
				// ^ (circumflex)
				case '^':
					// Setup dot matrix
					shape[2, 0] = 1;
					shape[3, 0] = 3;
					shape[1, 1] = 1;
					shape[3, 1] = 1;
					shape[0, 2] = 1;
					shape[4, 2] = 1;
					// The 2 in column 0 of row 3 ends the glyph, so rows 3 to 6 stay dark.
					shape[0, 3] = 2;
					break;
				// | (pipe)
				case '|':
					// Setup dot matrix
					shape[2, 0] = 1;
					shape[3, 0] = 3;
					shape[2, 1] = 1;
					shape[3, 1] = 3;
					shape[2, 2] = 1;
					shape[3, 2] = 3;
					// Row 3 is skipped by its leading 3, so no dot lights in that row.
					shape[0, 3] = 3;
					shape[2, 4] = 1;
					shape[3, 4] = 3;
					shape[2, 5] = 1;
					shape[3, 5] = 3;
					shape[2, 6] = 1;
					shape[3, 6] = 2;
					break;
				// ~ (tidle)
				case '~':
					// Setup dot matrix
					shape[0, 0] = 3;
					shape[0, 1] = 3;
					shape[1, 2] = 1;
					shape[2, 2] = 1;
					shape[3, 2] = 3;
					shape[0, 3] = 1;
					shape[3, 3] = 1;
					shape[4, 3] = 1;
					// Rows 0 and 1 are skipped, and the 2 in column 0 of row 4 ends the scan after
					// row 3.
					shape[0, 4] = 2;
					break;
				// ( (open parenthesis)
				case '(':
					// Setup dot matrix
					shape[3, 0] = 1;
					shape[2, 1] = 1;
					shape[3, 1] = 3;
					shape[1, 2] = 1;
					shape[2, 2] = 3;
					shape[1, 3] = 1;
					shape[2, 3] = 3;
					shape[1, 4] = 1;
					shape[2, 4] = 3;
					shape[2, 5] = 1;
					shape[3, 5] = 3;
					shape[3, 6] = 1;
					// Row 6 lights column 3 and ends with the 2 in column 4.
					shape[4, 6] = 2;
					break;
				// ) (close parenthesis)
				case ')':
					// Setup dot matrix
					shape[1, 0] = 1;
					shape[2, 0] = 3;
					shape[2, 1] = 1;
					shape[3, 1] = 3;
					shape[3, 2] = 1;
					shape[3, 3] = 1;
					shape[3, 4] = 1;
					shape[2, 5] = 1;
					shape[3, 5] = 3;
					shape[1, 6] = 1;
					// The 2 follows the single dot in column 1 of row 6.
					shape[2, 6] = 2;
					break;
				// { (open brace)
				case '{':
					// Setup dot matrix
					shape[2, 0] = 1;
					shape[3, 0] = 1;
					shape[1, 1] = 1;
					shape[2, 1] = 3;
					shape[1, 2] = 1;
					shape[2, 2] = 3;
					shape[0, 3] = 1;
					// The middle row lights only column 0 and stops at column 1.
					shape[1, 3] = 3;
					shape[1, 4] = 1;
					shape[2, 4] = 3;
					shape[1, 5] = 1;
					shape[2, 5] = 3;
					shape[2, 6] = 1;
					shape[3, 6] = 1;
					shape[4, 6] = 2;
					break;
				// } (close brace)
				case '}':
					// Setup dot matrix
					shape[1, 0] = 1;
					shape[2, 0] = 1;
					shape[3, 0] = 3;
					shape[3, 1] = 1;
					shape[3, 2] = 1;
					// Row 3 has no marker and is read across to its dot in column 4.
					shape[4, 3] = 1;
					shape[3, 4] = 1;
					shape[3, 5] = 1;
					shape[1, 6] = 1;
					shape[2, 6] = 1;
					shape[3, 6] = 2;
					break;
				// % (percent)
				case '%':
					// Setup dot matrix
					shape[0, 0] = 1;
					shape[1, 0] = 1;
					// The 3 in column 2 ends row 0; row 1 lights columns 0, 1 and 4 with no
					// marker.
					shape[2, 0] = 3;
					shape[0, 1] = 1;
					shape[1, 1] = 1;
					shape[4, 1] = 1;
					shape[3, 2] = 1;
					shape[2, 3] = 1;
					shape[3, 3] = 3;
					shape[1, 4] = 1;
					shape[2, 4] = 3;
					shape[0, 5] = 1;
					shape[3, 5] = 1;
					shape[4, 5] = 1;
					shape[3, 6] = 1;
					shape[4, 6] = 1;
					break;
				// & (ampersand)
				case '&':
					// Setup dot matrix
					shape[1, 0] = 1;
					shape[2, 0] = 1;
					// Row 0 lights columns 1 and 2, then stops at column 3.
					shape[3, 0] = 3;
					shape[0, 1] = 1;
					shape[3, 1] = 1;
					shape[0, 2] = 1;
					shape[2, 2] = 1;
					shape[3, 2] = 3;
					shape[1, 3] = 1;
					shape[2, 3] = 3;
					shape[0, 4] = 1;
					shape[2, 4] = 1;
					shape[4, 4] = 1;
					shape[0, 5] = 1;
					shape[3, 5] = 1;
					shape[1, 6] = 1;
					shape[2, 6] = 1;
					shape[4, 6] = 1;
					break;
				// ' (single quotes)
				case '\'':
					// Setup dot matrix
					shape[2, 0] = 1;
					shape[3, 0] = 3;
					shape[2, 1] = 1;
					shape[3, 1] = 3;
					shape[2, 2] = 1;
					// The 2 in column 3 of row 2 ends the glyph after three dots stacked in column
					// 2.
					shape[3, 2] = 2;
					break;
				// " (double quotes)
				case '"':
					// Setup dot matrix
					shape[1, 0] = 1;
					shape[3, 0] = 1;
					shape[1, 1] = 1;
					shape[3, 1] = 1;
					shape[1, 2] = 1;
					shape[3, 2] = 1;
					// The 2 in column 4 of row 2 is read after the dots in columns 1 and 3 and
					// ends the glyph.
					shape[4, 2] = 2;
					break;
				// # (number)
				case '#':
					// Setup dot matrix
					shape[1, 0] = 1;
					shape[3, 0] = 1;
					shape[1, 1] = 1;
					shape[3, 1] = 1;
					shape[0, 2] = 1;
					shape[1, 2] = 1;
					shape[2, 2] = 1;
					shape[3, 2] = 1;
					shape[4, 2] = 1;
					shape[1, 3] = 1;
					shape[3, 3] = 1;
					shape[0, 4] = 1;
					shape[1, 4] = 1;
					shape[2, 4] = 1;
					shape[3, 4] = 1;
					shape[4, 4] = 1;
					shape[1, 5] = 1;
					shape[3, 5] = 1;
					shape[1, 6] = 1;
					shape[3, 6] = 1;
					// Row 6 lights columns 1 and 3 before the 2 in the last cell.
					shape[4, 6] = 2;
					break;
				// $ (dollar)
				case '$':
					// Setup dot matrix
					shape[2, 0] = 1;
					shape[3, 0] = 3;
					shape[1, 1] = 1;
					shape[2, 1] = 1;
					shape[3, 1] = 1;
					shape[4, 1] = 1;
					shape[0, 2] = 1;
					shape[2, 2] = 1;
					shape[3, 2] = 3;
					shape[1, 3] = 1;
					shape[2, 3] = 1;
					shape[3, 3] = 1;
					shape[2, 4] = 1;
					shape[4, 4] = 1;
					shape[0, 5] = 1;
					shape[1, 5] = 1;
					shape[2, 5] = 1;
					shape[3, 5] = 1;
					shape[2, 6] = 1;
					// The 2 ends the scan after the dot in column 2 of row 6.
					shape[3, 6] = 2;
					break;
			}

			// Draw all elements dimmed
			for (int column = 0; column < 5; column++)
			{
				// First pass: all 35 dots are painted with the dimmed brush, lit or not, so the
				// unlit dots stay visible; this pass runs before the opacity is pushed, so it is
				// not affected by it.
				for (int row = 0; row < 7; row++)
					DrawRequiredElement(drawingContext, dotMatrix, this.DimmedBrush, column, row, this.shapeType);
			}

			// Draw the lit elements (1 = lit, 3 = rest of the row is blank, 2 = rest of the matrix is blank)
			drawingContext.PushOpacity(this.LedOpacity);
			// Each PushOpacity needs exactly one matching Pop. The finally block below does this
			// even if a draw call throws, so later drawing in the same context does not stay at
			// the LED opacity.
			try
			{
				// Set when a 2 is found. The inner break only leaves the column loop, so this flag
				// carries the stop out to the row loop.
				bool isComplete = false;
				// Rows are the outer loop, so markers act in reading order: a 3 skips the rest of
				// its row and a 2 skips the rest of the grid.
				for (int row = 0; row < 7; row++)
				{
					// Checked at the start of the next row, after the column loop has broken out
					// on a 2.
					if (isComplete)
						break;

					// Lit dots are drawn over the dimmed ones from the first pass, so this pass
					// must come second.
					for (int column = 0; column < 5; column++)
					{
						// The grid is indexed [column, row], the reverse of the loop nesting,
						// matching the assignments in the switch.
						int flag = shape[column, row];
						// Only 1 draws. A 0, or any value other than 1, 2 or 3, matches no branch,
						// and the scan moves to the next column.
						if (flag == 1)
						{
							// Draw element
							DrawRequiredElement(drawingContext, dotMatrix, this.Foreground, column, row, this.shapeType);
						}
						else if (flag == 3)
						{
							// Leaves only the column loop; the next row is still scanned from
							// column 0.
							break;
						}
						else if (flag == 2)
						{
							// Tells the row loop to stop before it reads another row.
							isComplete = true;
							break;
						}
					}
				}
			}
			finally
			{	
				// Undoes the PushOpacity made before the try.
				drawingContext.Pop();
			}
		}
	}
}
