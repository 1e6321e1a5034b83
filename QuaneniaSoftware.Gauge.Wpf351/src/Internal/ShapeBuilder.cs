namespace QuaneniaSoftware.Windows.Controls.Gauge.Internal
{
	using System;
	using System.Windows;
	using System.Windows.Media;

	/// <summary>
	/// Builds the geometries of the gauge's predefined shapes. Shapes with a direction are described in
	/// (u, v) coordinates: u runs from the base (0) to the tip (1), v across the shape (0 to 1).
	/// </summary>
	internal static class ShapeBuilder
	{
		internal static Point Map(Rect rect, ArrowDirection direction, double u, double v)
		{
			switch (direction)
			{
				case ArrowDirection.Left: return new Point(rect.Right - u * rect.Width, rect.Top + v * rect.Height);
				case ArrowDirection.Up: return new Point(rect.Left + v * rect.Width, rect.Bottom - u * rect.Height);
				case ArrowDirection.Down: return new Point(rect.Left + v * rect.Width, rect.Top + u * rect.Height);
				default: return new Point(rect.Left + u * rect.Width, rect.Top + v * rect.Height);
			}
		}

		/// <summary>A closed polygon of (u, v) pairs; with <paramref name="concave"/> the edges that run into the tip (u = 1) curve inwards.</summary>
		internal static Geometry Polygon(Rect rect, ArrowDirection direction, bool concave, params double[] uv)
		{
			PathFigure figure = new PathFigure { StartPoint = Map(rect, direction, uv[0], uv[1]), IsClosed = true, IsFilled = true };
			int count = uv.Length / 2;
			for (int i = 1; i <= count; i++)
			{
				double pu = uv[2 * (i - 1)], pv = uv[2 * (i - 1) + 1];
				double qu = uv[2 * (i % count)], qv = uv[2 * (i % count) + 1];
				Point end = Map(rect, direction, qu, qv);
				if (concave && (pu != qu) && ((pu == 1) || (qu == 1)))
				{
					double mv = (pv + qv) / 2;
					figure.Segments.Add(new QuadraticBezierSegment(Map(rect, direction, (pu + qu) / 2, mv + (0.5 - mv) * 0.5), end, true));
				}
				else
					figure.Segments.Add(new LineSegment(end, true));
			}
			return new PathGeometry(new[] { figure });
		}

		internal static Geometry Polygon(Point[] points)
		{
			PathFigure figure = new PathFigure { StartPoint = points[0], IsClosed = true, IsFilled = true };
			figure.Segments.Add(new PolyLineSegment(points, true));
			return new PathGeometry(new[] { figure });
		}

		internal static Rect Square(Point center, double radius)
		{
			return new Rect(center.X - radius, center.Y - radius, radius * 2, radius * 2);
		}

		internal static Geometry Triangle(Rect rect, bool sharp, ArrowDirection direction, bool concave = false)
		{
			return sharp ? Polygon(rect, direction, concave, 0, 0, 1, 0.5, 0, 1) : Polygon(rect, direction, concave, 0, 0, 1, 0.35, 1, 0.65, 0, 1);
		}

		internal static Geometry Sword(Rect rect, bool sharp, ArrowDirection direction, bool concave = false)
		{
			return sharp ? Polygon(rect, direction, concave, 0, 0, 0.7, 0, 1, 0.5, 0.7, 1, 0, 1) : Polygon(rect, direction, concave, 0, 0, 0.7, 0, 1, 0.3, 1, 0.7, 0.7, 1, 0, 1);
		}

		internal static Geometry Arrow(Rect rect, ArrowDirection direction)
		{
			return Polygon(rect, direction, false, 0, 0.3, 0.5, 0.3, 0.5, 0, 1, 0.5, 0.5, 1, 0.5, 0.7, 0, 0.7);
		}

		internal static Geometry Diamond(Rect rect)
		{
			return Polygon(rect, ArrowDirection.Right, false, 0, 0.5, 0.5, 0, 1, 0.5, 0.5, 1);
		}

		/// <summary>A round bulb at the base (as wide as the shape, at most 60% of its length) tapering to the tip.</summary>
		internal static Geometry Teardrop(Rect rect, ArrowDirection direction, bool concave = false)
		{
			bool horizontal = (direction == ArrowDirection.Left) || (direction == ArrowDirection.Right);
			double along = horizontal ? rect.Width : rect.Height, across = horizontal ? rect.Height : rect.Width;
			double bulb = (along > 0) ? Math.Min(across / along, 0.6) : 0.6;
			Geometry ellipse = new EllipseGeometry(new Rect(Map(rect, direction, 0, 0), Map(rect, direction, bulb, 1)));
			return Geometry.Combine(ellipse, Polygon(rect, direction, concave, bulb / 2, 0, 1, 0.5, bulb / 2, 1), GeometryCombineMode.Union, null);
		}

		/// <summary>A pie slice; angles in degrees, clockwise from the positive X axis.</summary>
		internal static Geometry Sector(Point center, double radius, double startAngle, double sweepAngle)
		{
			PathFigure figure = new PathFigure { StartPoint = center, IsClosed = true, IsFilled = true };
			figure.Segments.Add(new LineSegment(AlgorithmHelper.GetPoint(center, radius, startAngle), true));
			figure.Segments.Add(new ArcSegment(AlgorithmHelper.GetPoint(center, radius, startAngle + sweepAngle), new Size(radius, radius), 0, sweepAngle > 180, SweepDirection.Clockwise, true));
			return new PathGeometry(new[] { figure });
		}

		/// <summary>The quarter circle opening upwards.</summary>
		internal static Geometry Fan(Point center, double radius)
		{
			return Sector(center, radius, 225, 90);
		}

		/// <summary>The upper half circle.</summary>
		internal static Geometry Semicircle(Point center, double radius)
		{
			return Sector(center, radius, 180, 180);
		}

		/// <summary>A band along an arc whose outer and inner radii change evenly from the start to the end angle.</summary>
		internal static Geometry Band(Point center, double startOuterRadius, double startInnerRadius, double endOuterRadius, double endInnerRadius, double startAngle, double sweepAngle)
		{
			int steps = Math.Max(2, (int)Math.Ceiling(Math.Abs(sweepAngle)));
			Point[] points = new Point[(steps + 1) * 2];
			for (int i = 0; i <= steps; i++)
			{
				double f = (double)i / steps, angle = startAngle + sweepAngle * f;
				points[i] = AlgorithmHelper.GetPoint(center, startOuterRadius + (endOuterRadius - startOuterRadius) * f, angle);
				points[points.Length - 1 - i] = AlgorithmHelper.GetPoint(center, startInnerRadius + (endInnerRadius - startInnerRadius) * f, angle);
			}
			return Polygon(points);
		}

		/// <summary>A rectangle whose corners are cut off (<paramref name="clipped"/>) or rounded by the given radii.</summary>
		internal static Geometry Rectangle(Rect rect, double radiusX, double radiusY, bool clipped)
		{
			if (!clipped)
				return new RectangleGeometry(rect, radiusX, radiusY);
			return Polygon(new[] {
				new Point(rect.Left + radiusX, rect.Top), new Point(rect.Right - radiusX, rect.Top), new Point(rect.Right, rect.Top + radiusY),
				new Point(rect.Right, rect.Bottom - radiusY), new Point(rect.Right - radiusX, rect.Bottom), new Point(rect.Left + radiusX, rect.Bottom),
				new Point(rect.Left, rect.Bottom - radiusY), new Point(rect.Left, rect.Top + radiusY) });
		}

		/// <summary>A regular polygon inscribed in the ellipse of <paramref name="rect"/>, its first corner at <paramref name="angle"/> degrees.</summary>
		internal static Geometry RegularPolygon(Rect rect, double angle, int sides)
		{
			Point[] points = new Point[sides];
			for (int i = 0; i < sides; i++)
				points[i] = OnEllipse(rect, 0, angle + 360.0 * i / sides);
			return Polygon(points);
		}

		/// <summary>A star with <paramref name="count"/> points whose inner corners lie <paramref name="depth"/> inside the outer ones.</summary>
		internal static Geometry Star(Rect rect, double depth, int count)
		{
			Point[] points = new Point[count * 2];
			for (int i = 0; i < points.Length; i++)
				points[i] = OnEllipse(rect, (i % 2 == 0) ? 0 : depth, 270 + 180.0 * i / count);
			return Polygon(points);
		}

		/// <summary>A gear wheel with <paramref name="teeth"/> flat-topped teeth <paramref name="depth"/> deep.</summary>
		internal static Geometry Gear(Rect rect, double depth, int teeth)
		{
			Point[] points = new Point[teeth * 4];
			double step = 360.0 / teeth;
			for (int i = 0; i < teeth; i++)
			{
				double angle = 270 + i * step;
				points[i * 4] = OnEllipse(rect, depth, angle);
				points[i * 4 + 1] = OnEllipse(rect, 0, angle + step * 0.2);
				points[i * 4 + 2] = OnEllipse(rect, 0, angle + step * 0.5);
				points[i * 4 + 3] = OnEllipse(rect, depth, angle + step * 0.7);
			}
			return Polygon(points);
		}

		static Point OnEllipse(Rect rect, double inset, double angle)
		{
			double radians = angle * AlgorithmHelper.DEG_TO_RAD;
			return new Point(rect.Left + rect.Width / 2 + (rect.Width / 2 - inset) * Math.Cos(radians), rect.Top + rect.Height / 2 + (rect.Height / 2 - inset) * Math.Sin(radians));
		}
	}
}
