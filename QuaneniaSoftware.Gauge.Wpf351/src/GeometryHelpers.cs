/*
 * Turns shape descriptions into WPF geometries for the gauge's LEDs, needles, tick marks, markers,
 * caps, frames and bars, and leaves the drawing to ShapeBuilder. Each ShapeDefinition subclass
 * keeps one shape's parameters in readonly fields set by its constructor, and its Build method
 * hands them to the matching ShapeBuilder method. The static factory classes are thin entry
 * points: some call ShapeBuilder directly from a center and radius or a rectangle, and the rest
 * just call Build on the definition they are given. Directions reach ShapeBuilder as
 * ArrowDirection, either cast by value from enums declared in the same order or chosen from a
 * placement or cardinal direction.
 */
namespace QuaneniaSoftware.Windows.Controls.Gauge
{
	using System;
	using System.Windows;
	using System.Windows.Media;
	using QuaneniaSoftware.Windows.Controls.Gauge.Internal;

	/// <summary>Describes one of the gauge's predefined shapes.</summary>
	internal abstract class ShapeDefinition
	{
		/// <summary>
		/// Each implementation builds only from its own readonly fields, so building the same
		/// definition twice gives the same shape.
		/// </summary>
		internal abstract Geometry Build();
	}

	/// <summary>Creates the LED shapes, each filling the square of the given radius around a center.</summary>
	internal static class GeometryEngine
	{
		/// <summary>
		/// Arrow, rectangle, sword, teardrop and triangle LEDs are laid out in Square(center,
		/// radius), which runs from center minus radius to center plus radius; e.g. center (10, 10)
		/// and radius 5 give the rectangle (5, 5, 10, 10).
		/// </summary>
		public static Geometry CreateArrowGeometry(Point center, double radius, ArrowDirection direction) { return ShapeBuilder.Arrow(ShapeBuilder.Square(center, radius), direction); }
		public static Geometry CreateDiamondGeometry(Rect bounds) { return ShapeBuilder.Diamond(bounds); }
		/// <summary>
		/// Fan and semicircle put the apex of a sector of the given radius at the center, so they
		/// cover only the upper part of that square and do not fill it.
		/// </summary>
		public static Geometry CreateFanGeometry(Point center, double radius) { return ShapeBuilder.Fan(center, radius); }
		/// <summary>
		/// radius sizes the square, while radiusX and radiusY size the corner cuts or roundings
		/// inside it.
		/// </summary>
		public static Geometry CreateRectangleGeometry(Point center, double radius, double radiusX, double radiusY, bool clipped) { return ShapeBuilder.Rectangle(ShapeBuilder.Square(center, radius), radiusX, radiusY, clipped); }
		public static Geometry CreateSemicircularGeometry(Point center, double radius) { return ShapeBuilder.Semicircle(center, radius); }
		/// <summary>
		/// Only SwordModifier.Sharp gives the single-point tip; Blunt ends in a flat tip between
		/// points at 30% and 70% across.
		/// </summary>
		public static Geometry CreateSwordGeometry(Point center, double radius, SwordModifier modifier, ArrowDirection direction) { return ShapeBuilder.Sword(ShapeBuilder.Square(center, radius), modifier == SwordModifier.Sharp, direction); }
		public static Geometry CreateTeardropGeometry(Point center, double radius, ArrowDirection direction) { return ShapeBuilder.Teardrop(ShapeBuilder.Square(center, radius), direction); }
		/// <summary>
		/// A blunt triangle ends in a flat tip running from 35% to 65% across.
		/// </summary>
		public static Geometry CreateTriangleGeometry(Point center, double radius, SwordModifier modifier, ArrowDirection direction) { return ShapeBuilder.Triangle(ShapeBuilder.Square(center, radius), modifier == SwordModifier.Sharp, direction); }
	}

	/// <summary>Creates the geometries of the tick marks of a linear scale.</summary>
	internal static class DrawingHelper
	{
		/// <summary>A ring band <paramref name="thickness"/> wide inside <paramref name="radius"/>.</summary>
		public static Geometry GetCircularShellGeometry(Point center, double radius, double thickness, double startAngle, double sweepAngle) { return ShapeBuilder.Band(center, radius, radius - thickness, radius, radius - thickness, startAngle, sweepAngle); }
		/// <summary>
		/// Radii change linearly with the angle: a start outer radius of 100 and an end outer
		/// radius of 80 over a 90° sweep give 90 at 45°. The band gets one step per started degree
		/// of sweep, with at least two, so a 90° sweep makes 91 outer and 91 inner points.
		/// </summary>
		public static Geometry GetCircularShellGeometry(Point center, double startOuterRadius, double startInnerRadius, double endOuterRadius, double endInnerRadius, double startAngle, double sweepAngle) { return ShapeBuilder.Band(center, startOuterRadius, startInnerRadius, endOuterRadius, endInnerRadius, startAngle, sweepAngle); }
		public static Geometry GetDiamondGeometry(Rect rect) { return ShapeBuilder.Diamond(rect); }
		public static Geometry GetFanGeometry(Point center, double radius) { return ShapeBuilder.Fan(center, radius); }
		/// <summary>
		/// The first corner sits at angle degrees on the ellipse of rect, clockwise from the
		/// positive X axis; e.g. 4 sides at 0° give a diamond touching the middle of each edge.
		/// </summary>
		public static Geometry GetRegularPolygonGeometry(Rect rect, double angle, int sides) { return ShapeBuilder.RegularPolygon(rect, angle, sides); }
		public static Geometry GetSemicircularGeometry(Point center, double radius) { return ShapeBuilder.Semicircle(center, radius); }
		/// <summary>
		/// The cast maps by value, so reordering TickMarkDirection would turn these marks the wrong
		/// way.
		/// </summary>
		public static Geometry GetSwordGeometry(Rect rect, TickMarkTipStyle tip, TickMarkDirection direction) { return ShapeBuilder.Sword(rect, tip == TickMarkTipStyle.Sharp, (ArrowDirection)direction); }
		public static Geometry GetTriangleGeometry(Rect rect, TickMarkTipStyle tip, TickMarkDirection direction) { return ShapeBuilder.Triangle(rect, tip == TickMarkTipStyle.Sharp, (ArrowDirection)direction); }
	}

	/// <summary>Creates the geometry of a shape description (needles, tick marks, rims).</summary>
	internal static class GeometryHelper
	{
		/// <summary>
		/// Every entry point here only calls Build, so the choice of entry point never changes the
		/// shape; the definition alone decides it.
		/// </summary>
		public static Geometry Create(ShapeDefinition definition) { return definition.Build(); }
		public static Geometry CreateGeometry(ShapeDefinition definition) { return definition.Build(); }
		public static Geometry CreatePolarGeometry(ShapeDefinition definition) { return definition.Build(); }
		public static Geometry GetDiamond(ShapeDefinition definition) { return definition.Build(); }
		public static Geometry GetSword(ShapeDefinition definition) { return definition.Build(); }
		public static Geometry GetTriangle(ShapeDefinition definition) { return definition.Build(); }
	}

	/// <summary>Creates the geometry of a frame or background shape.</summary>
	internal static class GeometryFactory
	{
		public static Geometry Create(ShapeDefinition shape) { return shape.Build(); }
	}

	/// <summary>Creates the geometry of a linear marker shape.</summary>
	internal static class ShapeGeometryFactory
	{
		public static Geometry Create(ShapeDefinition shape) { return shape.Build(); }
	}

	/// <summary>Rounding of tick label values and the gear geometry of pointer caps.</summary>
	internal static class MathHelper
	{
		/// <summary>Rounds to the nearest integer, or to 10 decimals so that sums of intervals lose their binary noise.</summary>
		public static double Round(RoundMode mode, double value)
		{
			// Math.Round without a MidpointRounding rounds halves to the even integer, so 2.5
			// gives 2. In Precision mode, 0.1 + 0.2, stored as 0.30000000000000004, becomes 0.3.
			return (mode == RoundMode.NearestInteger) ? Math.Round(value) : Math.Round(value, 10);
		}

		public static Geometry CreateGearGeometry(GearParameters parameters) { return parameters.Build(); }
	}

	// Needles (pointing right from the left edge of the rectangle)
	internal sealed class SwordGeometryDefinition : ShapeDefinition
	{
		readonly Rect rect; readonly ArrowBaseMode baseMode; readonly ArrowArcBulgeMode bulgeMode;
		public SwordGeometryDefinition(Rect rect, ArrowBaseMode baseMode, ArrowArcBulgeMode bulgeMode) { this.rect = rect; this.baseMode = baseMode; this.bulgeMode = bulgeMode; }
		/// <summary>
		/// CurveToBase is passed as the sharp flag, so it gives the single-point tip, and EndPoints
		/// gives the flat tip. With Concave, the edges into the tip become quadratic curves: the
		/// sharp edge from (0.7, 0) to (1, 0.5) gets its control point at u 0.85 and v 0.375,
		/// pulled halfway from the edge midpoint's v of 0.25 toward the centre line.
		/// </summary>
		internal override Geometry Build() { return ShapeBuilder.Sword(rect, baseMode == ArrowBaseMode.CurveToBase, ArrowDirection.Right, bulgeMode == ArrowArcBulgeMode.Concave); }
	}

	internal sealed class ArrowGeometryDefinition : ShapeDefinition
	{
		readonly Rect rect; readonly ArrowBaseMode baseMode; readonly ArrowArcBulgeMode bulgeMode;
		public ArrowGeometryDefinition(Rect rect, ArrowBaseMode baseMode, ArrowArcBulgeMode bulgeMode) { this.rect = rect; this.baseMode = baseMode; this.bulgeMode = bulgeMode; }
		/// <summary>
		/// Uses the same tip and bulge mapping as the sword needle, on the triangle whose long
		/// sides both run into the tip.
		/// </summary>
		internal override Geometry Build() { return ShapeBuilder.Triangle(rect, baseMode == ArrowBaseMode.CurveToBase, ArrowDirection.Right, bulgeMode == ArrowArcBulgeMode.Concave); }
	}

	internal sealed class TearDropGeometryDefinition : ShapeDefinition
	{
		readonly Rect rect; readonly ArrowArcBulgeMode bulgeMode;
		public TearDropGeometryDefinition(Rect rect, ArrowArcBulgeMode bulgeMode) { this.rect = rect; this.bulgeMode = bulgeMode; }
		/// <summary>
		/// The bulb stays round while the height is at most 60% of the length. E.g. a 100 by 20
		/// needle gets a bulb of 0.2 of its length (a 20 by 20 circle), and the tapering part
		/// starts at the bulb's middle, u 0.1.
		/// </summary>
		internal override Geometry Build() { return ShapeBuilder.Teardrop(rect, ArrowDirection.Right, bulgeMode == ArrowArcBulgeMode.Concave); }
	}

	internal sealed class StarPopGeometryDefinition : ShapeDefinition
	{
		readonly Rect rect; readonly double depth; readonly int points;
		public StarPopGeometryDefinition(Rect rect, double depth, int points) { this.rect = rect; this.depth = depth; this.points = points; }
		/// <summary>
		/// points counts the outer tips: 5 gives 10 corners 36° apart, starting at the top (270°),
		/// with every second corner drawn depth inside the ellipse.
		/// </summary>
		internal override Geometry Build() { return ShapeBuilder.Star(rect, depth, points); }
	}

	internal sealed class GearParameters : ShapeDefinition
	{
		readonly Rect rect; readonly double depth; readonly int teeth;
		public GearParameters(Rect rect, double depth, int teeth) { this.rect = rect; this.depth = depth; this.teeth = teeth; }
		/// <summary>
		/// Each tooth spans one step of 360/teeth degrees, starting at the top: a root at 0%, a
		/// crest from 20% to 50%, and a root again at 70%. So 12 teeth of 30° have crests from 6°
		/// to 15° past each tooth's start, and the roots lie depth inside the ellipse.
		/// </summary>
		internal override Geometry Build() { return ShapeBuilder.Gear(rect, depth, teeth); }
	}

	// Circular tick marks, drawn at angle 0: the tip points at the scale
	internal sealed class DiamondMarkParams : ShapeDefinition
	{
		readonly Rect rect;
		public DiamondMarkParams(Rect rect) { this.rect = rect; }
		internal override Geometry Build() { return ShapeBuilder.Diamond(rect); }
	}

	internal sealed class SwordMarkParams : ShapeDefinition
	{
		readonly Rect rect; readonly MarkTipType tip; readonly MarkPlacement placement;
		public SwordMarkParams(Rect rect, MarkTipType tip, MarkPlacement placement) { this.rect = rect; this.tip = tip; this.placement = placement; }
		/// <summary>
		/// Outside turns the tip Left, toward the centre when the mark is drawn at angle 0 on the
		/// right of it; Inside turns it Right, away from the centre.
		/// </summary>
		internal override Geometry Build() { return ShapeBuilder.Sword(rect, tip == MarkTipType.Sharp, placement == MarkPlacement.Outside ? ArrowDirection.Left : ArrowDirection.Right); }
	}

	internal sealed class TriangleMarkParams : ShapeDefinition
	{
		readonly Rect rect; readonly MarkTipType tip; readonly MarkPlacement placement;
		public TriangleMarkParams(Rect rect, MarkTipType tip, MarkPlacement placement) { this.rect = rect; this.tip = tip; this.placement = placement; }
		/// <summary>
		/// Uses the same placement-to-direction choice as the sword mark.
		/// </summary>
		internal override Geometry Build() { return ShapeBuilder.Triangle(rect, tip == MarkTipType.Sharp, placement == MarkPlacement.Outside ? ArrowDirection.Left : ArrowDirection.Right); }
	}

	// Linear markers
	internal sealed class DiamondShape : ShapeDefinition
	{
		readonly Rect rect;
		public DiamondShape(Rect rect) { this.rect = rect; }
		internal override Geometry Build() { return ShapeBuilder.Diamond(rect); }
	}

	internal sealed class SwordShape : ShapeDefinition
	{
		readonly Rect rect; readonly TipStyle tip; readonly ShapeDirection direction;
		public SwordShape(Rect rect, TipStyle tip, ShapeDirection direction) { this.rect = rect; this.tip = tip; this.direction = direction; }
		/// <summary>
		/// ShapeDirection is cast by value, so its members must keep the Up, Down, Left, Right
		/// order of ArrowDirection.
		/// </summary>
		internal override Geometry Build() { return ShapeBuilder.Sword(rect, tip == TipStyle.Sharp, (ArrowDirection)direction); }
	}

	internal sealed class TriangleShape : ShapeDefinition
	{
		readonly Rect rect; readonly TipStyle tip; readonly ShapeDirection direction;
		public TriangleShape(Rect rect, TipStyle tip, ShapeDirection direction) { this.rect = rect; this.tip = tip; this.direction = direction; }
		internal override Geometry Build() { return ShapeBuilder.Triangle(rect, tip == TipStyle.Sharp, (ArrowDirection)direction); }
	}

	// Frames, backgrounds and bars
	internal sealed class FanShape : ShapeDefinition
	{
		readonly Point center; readonly double radius;
		public FanShape(Point center, double radius) { this.center = center; this.radius = radius; }
		/// <summary>
		/// The sector runs clockwise from 225° to 315°, a quarter circle centred on straight up,
		/// because the Y axis points down.
		/// </summary>
		internal override Geometry Build() { return ShapeBuilder.Fan(center, radius); }
	}

	internal sealed class SemicircleShape : ShapeDefinition
	{
		readonly Point center; readonly double radius;
		public SemicircleShape(Point center, double radius) { this.center = center; this.radius = radius; }
		internal override Geometry Build() { return ShapeBuilder.Semicircle(center, radius); }
	}

	internal sealed class CircleInfo : ShapeDefinition
	{
		readonly Point center; readonly double radius;
		public CircleInfo(Point center, double radius) { this.center = center; this.radius = radius; }
		internal override Geometry Build() { return new EllipseGeometry(center, radius, radius); }
	}

	/// <summary>The gear outline less the circle two tooth depths inside it.</summary>
	internal sealed class GearRingShape : ShapeDefinition
	{
		readonly Rect rect; readonly double depth; readonly int teeth;
		public GearRingShape(Rect rect, double depth, int teeth) { this.rect = rect; this.depth = depth; this.teeth = teeth; }
		internal override Geometry Build()
		{
			Rect inner = rect;
			// Each side moves in by twice the depth, capped at half the width or height. A 100 by
			// 100 gear with depth 5 leaves an 80 by 80 hole, while a depth of 25 or more shrinks
			// the hole to nothing and leaves the full gear.
			inner.Inflate(-Math.Min(depth * 2, rect.Width / 2), -Math.Min(depth * 2, rect.Height / 2));
			return Geometry.Combine(ShapeBuilder.Gear(rect, depth, teeth), new EllipseGeometry(inner), GeometryCombineMode.Exclude, null);
		}
	}

	internal class RoundedRectangleGeometry : ShapeDefinition
	{
		readonly Rect rect; readonly double radiusX, radiusY; readonly bool clipped;
		public RoundedRectangleGeometry(Rect rect, double radiusX, double radiusY, bool clipped) { this.rect = rect; this.radiusX = radiusX; this.radiusY = radiusY; this.clipped = clipped; }
		/// <summary>
		/// Unless clipped, RectangleGeometry rounds the corners; clipped builds an octagon whose
		/// cuts run radiusX along the top and bottom edges and radiusY along the sides.
		/// </summary>
		internal override Geometry Build() { return ShapeBuilder.Rectangle(rect, radiusX, radiusY, clipped); }
	}

	internal sealed class ClippedRectangleShape : RoundedRectangleGeometry
	{
		/// <summary>
		/// Adds no behaviour of its own: the clipped argument, not the type, decides whether the
		/// corners are cut.
		/// </summary>
		public ClippedRectangleShape(Rect rect, double radiusX, double radiusY, bool clipped) : base(rect, radiusX, radiusY, clipped) { }
	}

	/// <summary>A bar along the arc, <c>extent</c> wide inside <c>radius</c>.</summary>
	internal sealed class PolarGeometryArguments : AlgorithmHelper.ArcPathGeometryParameters
	{
		/// <summary>
		/// All five arguments pass unchanged to the AlgorithmHelper base parameters.
		/// </summary>
		public PolarGeometryArguments(Point center, double radius, double extent, double startAngle, double sweepAngle) : base(center, radius, extent, startAngle, sweepAngle) { }
	}
}

namespace QuaneniaSoftware.Windows.Controls.Gauge.Shapes
{
	using System.Windows;
	using System.Windows.Media;
	using QuaneniaSoftware.Windows.Controls.Gauge.Internal;

	/// <summary>
	/// Used by the circular marker shapes below: Sharp selects the single-point tip and Blunt the
	/// flat one.
	/// </summary>
	internal enum TriangleOrientation { Blunt, Sharp }

	/// <summary>Creates the geometry of a circular marker shape (drawn at angle 0).</summary>
	internal static class PredefinedShapes
	{
		public static Geometry CreateGeometry(ShapeDefinition shape) { return shape.Build(); }

		/// <summary>
		/// Every value other than West, East included, gives Right, the direction away from the
		/// centre at angle 0.
		/// </summary>
		internal static ArrowDirection ToArrow(CardinalDirection direction) { return direction == CardinalDirection.West ? ArrowDirection.Left : ArrowDirection.Right; }
	}

	internal sealed class DiamondShape : ShapeDefinition
	{
		readonly Rect rect;
		public DiamondShape(Rect rect) { this.rect = rect; }
		internal override Geometry Build() { return ShapeBuilder.Diamond(rect); }
	}

	internal sealed class TriangleShape : ShapeDefinition
	{
		readonly Rect rect; readonly TriangleOrientation tip; readonly CardinalDirection direction;
		public TriangleShape(Rect rect, TriangleOrientation tip, CardinalDirection direction) { this.rect = rect; this.tip = tip; this.direction = direction; }
		/// <summary>
		/// The marker triangle and sword reuse the linear ShapeBuilder shapes, turned only left or
		/// right.
		/// </summary>
		internal override Geometry Build() { return ShapeBuilder.Triangle(rect, tip == TriangleOrientation.Sharp, PredefinedShapes.ToArrow(direction)); }
	}

	internal sealed class SwordShape : ShapeDefinition
	{
		readonly Rect rect; readonly TriangleOrientation tip; readonly CardinalDirection direction;
		public SwordShape(Rect rect, TriangleOrientation tip, CardinalDirection direction) { this.rect = rect; this.tip = tip; this.direction = direction; }
		internal override Geometry Build() { return ShapeBuilder.Sword(rect, tip == TriangleOrientation.Sharp, PredefinedShapes.ToArrow(direction)); }
	}
}
