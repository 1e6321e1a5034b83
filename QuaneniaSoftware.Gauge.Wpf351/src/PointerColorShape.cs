/*
 * Builds a pointer outline that fills a bounding rectangle and is returned as a WPF PathGeometry
 * from the OnGetGeometry override of ColoredShape. The default ColorReflection value gives a
 * triangle whose apex is at the middle of the edge named by Direction. Any other value gives a
 * trapezoid whose narrow side spans 30% to 70% of that edge. The rectangle is passed in directly
 * or spanned by two points AlgorithmHelper computes around a center. Each call rebuilds the
 * outline from the current property values, so later property changes affect the next geometry.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.Gauge
{
	internal class PointerColorShape : ColoredShape
	{
		#region Fields
		private ColorShapeDirection direction;
		/// <summary>
		/// All vertices are corners of this rectangle or points on its edges. A zero-size rectangle
		/// degenerates the outline to a line or point.
		/// </summary>
		private Rect baseRect;
		private ColorReflection colorReflection;
		#endregion

		#region Constructors
		public PointerColorShape(Rect baseRectangle, ColorReflection colorReflection, ColorShapeDirection direction)
		{
			this.BaseRectangle = baseRectangle;
			this.ColorReflectionProperty = colorReflection;
			this.Direction = direction;
		}

		/// <summary>
		/// Rect(Point, Point) spans both computed points regardless of their order.
		/// </summary>
		public PointerColorShape(Point center, double radius, ColorReflection colorReflection, ColorShapeDirection direction)
		{
			Point p1 = AlgorithmHelper.GetPoint(center, radius, 225);
			Point p2 = AlgorithmHelper.GetPoint(center, radius, 45);
			this.BaseRectangle = new Rect(p1, p2);
			this.ColorReflectionProperty = colorReflection;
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
		/// <summary>
		/// The bounding box read on each OnGetGeometry call.
		/// </summary>
		public Rect BaseRectangle
		{
			get { return this.baseRect; }
			set { this.baseRect = value; }
		}
		#endregion

		#region ColorReflectionProperty
		/// <summary>
		/// Gets or sets the <see cref="ColorReflection" /> property.
		/// </summary>
		/// <value>A <see cref="ColorReflection" /> property value.</value>
		public ColorReflection ColorReflectionProperty
		{
			get { return this.colorReflection; }
			set { this.colorReflection = value; }
		}
		#endregion
		#endregion

		#region Methods

		/// <summary>
		/// Gets the geometry used for the shape.
		/// </summary>
		/// <returns>The <see cref="Geometry" />.</returns>
		public override Geometry OnGetGeometry()
		{
			Rect rect = this.BaseRectangle;
			PathFigure pathFigure = new PathFigure();
			// Any non-default ColorReflection selects the four-sided variant: the pointing edge is
			// cut to its middle 40% and joined straight to the two far corners. The default value
			// falls to the triangle branch below.
			if (this.ColorReflectionProperty != default(ColorReflection))
			{
				switch (this.Direction)
				{
					case ColorShapeDirection.Top:
						{
							// Example with rect (0,0,100,50): the vertices run (30,0), (70,0),
							// (100,50), (0,50), then back to (30,0).
							pathFigure.StartPoint =
								new Point(rect.Left + rect.Width * .3, rect.Top);
							pathFigure.Segments.Add(new LineSegment(
								new Point(rect.Left + rect.Width * .7, rect.Top), true));
							pathFigure.Segments.Add(new LineSegment(
								rect.BottomRight, true));
							pathFigure.Segments.Add(new LineSegment(
								rect.BottomLeft, true));
							pathFigure.Segments.Add(new LineSegment(
								pathFigure.StartPoint, true));
							break;
						}
					case ColorShapeDirection.Left:
						{
							pathFigure.StartPoint =
								new Point(rect.Left, rect.Top + rect.Height * .7);
							pathFigure.Segments.Add(new LineSegment(
								new Point(rect.Left, rect.Top + rect.Height * .3), true));
							pathFigure.Segments.Add(new LineSegment(
								rect.TopRight, true));
							pathFigure.Segments.Add(new LineSegment(
								rect.BottomRight, true));
							pathFigure.Segments.Add(new LineSegment(
								pathFigure.StartPoint, true));
							break;
						}
					case ColorShapeDirection.Right:
						{
							// The Right case puts the narrow side on the right edge, from 30% to
							// 70% of the height, and widens to the left edge's two corners.
							pathFigure.StartPoint =
								new Point(rect.Right, rect.Top + rect.Height * .3);
							pathFigure.Segments.Add(new LineSegment(
								new Point(rect.Right, rect.Top + rect.Height * .7), true));
							pathFigure.Segments.Add(new LineSegment(
								rect.BottomLeft, true));
							pathFigure.Segments.Add(new LineSegment(
								rect.TopLeft, true));
							pathFigure.Segments.Add(new LineSegment(
								pathFigure.StartPoint, true));
							break;
						}
					case ColorShapeDirection.Bottom:
						{
							pathFigure.StartPoint =
								new Point(rect.Left + rect.Width * .7, rect.Bottom);
							pathFigure.Segments.Add(new LineSegment(
								new Point(rect.Left + rect.Width * .3, rect.Bottom), true));
							pathFigure.Segments.Add(new LineSegment(
								rect.TopLeft, true));
							pathFigure.Segments.Add(new LineSegment(
								rect.TopRight, true));
							pathFigure.Segments.Add(new LineSegment(
								pathFigure.StartPoint, true));
							break;
						}
					// An unlisted direction adds no segments, so the figure has only its default
					// StartPoint and draws nothing visible.
					default:
						{
							break;
						}
				}
			}
			else
			{
				switch (this.Direction)
				{
					case ColorShapeDirection.Top:
						{
							// Example with rect (0,0,100,50): the triangle runs (50,0), (0,50),
							// (100,50), then back to (50,0).
							pathFigure.StartPoint =
								new Point(rect.Left + rect.Width / 2, rect.Top);
							pathFigure.Segments.Add(new LineSegment(
								rect.BottomLeft, true));
							pathFigure.Segments.Add(new LineSegment(
								rect.BottomRight, true));
							pathFigure.Segments.Add(new LineSegment(
								pathFigure.StartPoint, true));
							break;
						}
					case ColorShapeDirection.Left:
						{
							// The apex is at the vertical middle of the left edge and the base is
							// the whole right edge.
							pathFigure.StartPoint =
								new Point(rect.Left, rect.Top + rect.Height / 2);
							pathFigure.Segments.Add(new LineSegment(
								rect.BottomRight, true));
							pathFigure.Segments.Add(new LineSegment(
								rect.TopRight, true));
							pathFigure.Segments.Add(new LineSegment(
								pathFigure.StartPoint, true));
							break;
						}
					case ColorShapeDirection.Right:
						{
							pathFigure.StartPoint =
								new Point(rect.Right, rect.Top + rect.Height / 2);
							pathFigure.Segments.Add(new LineSegment(
								rect.TopLeft, true));
							pathFigure.Segments.Add(new LineSegment(
								rect.BottomLeft, true));
							pathFigure.Segments.Add(new LineSegment(
								pathFigure.StartPoint, true));
							break;
						}
					case ColorShapeDirection.Bottom:
						{
							pathFigure.StartPoint =
								new Point(rect.Left + rect.Width / 2, rect.Bottom);
							pathFigure.Segments.Add(new LineSegment(
								rect.TopRight, true));
							pathFigure.Segments.Add(new LineSegment(
								rect.TopLeft, true));
							pathFigure.Segments.Add(new LineSegment(
								pathFigure.StartPoint, true));
							break;
						}
					// As in the first switch, an unlisted direction yields an empty figure.
					default:
						{
							break;
						}
				}
			}
			// The path already ends at its start. IsClosed makes the stroke join there instead of
			// ending with open caps.
			pathFigure.IsClosed = true;
			PathGeometry pathGeometry = new PathGeometry();
			pathGeometry.Figures.Add(pathFigure);

			return pathGeometry;
		}
		#endregion
	}
}
