/*
 * Builds a teardrop-shaped outline that fills a bounding rectangle. One point sits on the edge
 * named by Direction, and a half-ellipse rounds off the opposite side. The result is returned as a
 * WPF PathGeometry from the OnGetGeometry override of ColoredShape. The rectangle is passed in
 * directly or spanned by two points AlgorithmHelper computes around a center. The geometry is
 * rebuilt from the current properties on every call.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.Gauge
{
	internal class DotColorShape : ColoredShape
	{
		#region Fields
		private ColorShapeDirection direction;
		private Rect baseRect;
		#endregion

		#region Constructors
		public DotColorShape(Rect baseRectangle, ColorShapeDirection direction)
		{
			this.BaseRectangle = baseRectangle;
			this.Direction = direction;
		}

		/// <summary>
		/// The two computed points become opposite corners; Rect(Point, Point) orders them itself.
		/// </summary>
		public DotColorShape(Point center, double radius, ColorShapeDirection direction)
		{
			Point p1 = AlgorithmHelper.GetPoint(center, radius, 225);
			Point p2 = AlgorithmHelper.GetPoint(center, radius, 45);
			this.BaseRectangle = new Rect(p1, p2);
			this.Direction = direction;
		}
		#endregion

		#region Properties
		#region Direction
		/// <summary>
		/// Gets or sets the direction in which the shape points.
		/// </summary>
		/// <value>A <see cref="ColorShapeDirection" /> enumeration value.</value>
		public ColorShapeDirection Direction
		{
			get { return this.direction; }
			set { this.direction = value; }
		}
		#endregion

		#region BaseRectangle
		public Rect BaseRectangle
		{
			get { return this.baseRect; }
			set { this.baseRect = value; }
		}
		#endregion
		#endregion

		#region Methods

		public override Geometry OnGetGeometry()
		{
			Rect rect = this.BaseRectangle;
			PathFigure pathFigure = new PathFigure();
			// Each case draws one straight line from the tip to one end of the rounded part. An
			// elliptical arc runs to the other end, and a line returns to the tip. The arc's
			// ellipse is centered three quarters of the way from the tip, so it reaches exactly to
			// the far edge.
			switch (this.Direction)
			{
				case ColorShapeDirection.Top:
					{
						pathFigure.StartPoint =
							new Point(rect.Left + rect.Width / 2, rect.Top);
						pathFigure.Segments.Add(new LineSegment(
							new Point(rect.Right, rect.Top + rect.Height * .75), true));
						// Example with rect (0,0,40,40): start (20,0), line to (40,30), then a
						// clockwise arc with radii (20,10) to (0,30). Clockwise on screen, where y
						// grows downward, makes it bulge down to y = 40.
						pathFigure.Segments.Add(new ArcSegment(
							new Point(rect.Left, rect.Top + rect.Height * .75),
							new Size(rect.Width / 2, rect.Height * .25),
							0, true, SweepDirection.Clockwise, true));
						pathFigure.Segments.Add(new LineSegment(
							pathFigure.StartPoint, true));
						break;
					}
				case ColorShapeDirection.Left:
					{
						pathFigure.StartPoint =
							new Point(rect.Left, rect.Top + rect.Height / 2);
						pathFigure.Segments.Add(new LineSegment(
							new Point(rect.Left + rect.Width * .75, rect.Top), true));
						// Going clockwise from the top end to the bottom end makes the arc bulge
						// right, reaching the right edge.
						pathFigure.Segments.Add(new ArcSegment(
							new Point(rect.Left + rect.Width * .75, rect.Bottom),
							new Size(rect.Width * .25, rect.Height / 2),
							0, true, SweepDirection.Clockwise, true));
						pathFigure.Segments.Add(new LineSegment(
							pathFigure.StartPoint, true));
						break;
					}
				case ColorShapeDirection.Right:
					{
						pathFigure.StartPoint =
							new Point(rect.Right, rect.Top + rect.Height / 2);
						pathFigure.Segments.Add(new LineSegment(
							new Point(rect.Left + rect.Width * .25, rect.Bottom), true));
						// Here the arc goes clockwise from the bottom end to the top end, so it
						// bulges left to the left edge.
						pathFigure.Segments.Add(new ArcSegment(
							new Point(rect.Left + rect.Width * .25, rect.Top),
							new Size(rect.Width * .25, rect.Height / 2),
							0, true, SweepDirection.Clockwise, true));
						pathFigure.Segments.Add(new LineSegment(
							pathFigure.StartPoint, true));
						break;
					}
				case ColorShapeDirection.Bottom:
					{
						pathFigure.StartPoint =
							new Point(rect.Left + rect.Width / 2, rect.Bottom);
						pathFigure.Segments.Add(new LineSegment(
							new Point(rect.Left, rect.Top + rect.Height * .25), true));
						pathFigure.Segments.Add(new ArcSegment(
							new Point(rect.Right, rect.Top + rect.Height * .25),
							new Size(rect.Width / 2, rect.Height * .25),
							0, true, SweepDirection.Clockwise, true));
						pathFigure.Segments.Add(new LineSegment(
							pathFigure.StartPoint, true));
						break;
					}
				// An unlisted direction leaves the figure without segments, so nothing visible is
				// drawn.
				default:
					{
						break;
					}
			}
			pathFigure.IsClosed = true;
			PathGeometry pathGeometry = new PathGeometry();
			pathGeometry.Figures.Add(pathFigure);
			return pathGeometry;
		}

		#endregion
	}
}
