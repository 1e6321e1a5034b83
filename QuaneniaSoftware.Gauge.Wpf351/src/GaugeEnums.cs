namespace QuaneniaSoftware.Windows.Controls.Gauge
{
	/// <summary>When the tick at an end of the scale is shown.</summary>
	public enum TickVisibility { Always, Never, OnInterval }

	/// <summary>The lit state of a LED.</summary>
	public enum LedState { Off, On, Flashing }

	/// <summary>The shape of a <see cref="Led"/>.</summary>
	public enum LedType
	{
		Circle, ArrowDown, ArrowLeft, ArrowRight, ArrowUp, ClippedRectangle, CustomGeometry, Diamond, Fan, Rectangle, RoundedRectangle, Semicircular,
		SwordBluntDown, SwordBluntLeft, SwordBluntRight, SwordBluntUp, SwordSharpDown, SwordSharpLeft, SwordSharpRight, SwordSharpUp,
		TeardropDown, TeardropLeft, TeardropRight, TeardropUp,
		TriangleBluntDown, TriangleBluntLeft, TriangleBluntRight, TriangleBluntUp, TriangleSharpDown, TriangleSharpLeft, TriangleSharpRight, TriangleSharpUp
	}

	/// <summary>The point of an element that its X/Y coordinates give.</summary>
	public enum CoordinateOrigin { TopLeft, CenterTop, TopRight, MiddleLeft, Center, MiddleRight, BottomLeft, CenterBottom, BottomRight }

	/// <summary>Where an element stands relative to the scale bar.</summary>
	public enum ScalePlacement
	{
		Inside, Outside, Overlay,
		/// <summary>After the bar (below a horizontal bar): the inside.</summary>
		After = Inside,
		/// <summary>The side opposite the inside.</summary>
		Opposite = Outside
	}

	/// <summary>How tick intervals are stepped.</summary>
	public enum IntervalType { Default, Auto, Logarithmic }

	/// <summary>The value from which tick intervals are counted.</summary>
	public enum IntervalOrigin { Minimum, Maximum, Zero }

	/// <summary>How tick label values are rounded.</summary>
	public enum RoundMode { Precision, NearestInteger }

	/// <summary>How tick label text is turned along the scale.</summary>
	public enum TextOrientation { Normal, Rotated, RotatedAdjusted }

	public enum TickMarkType { Rectangle, RoundedRectangle, Ellipse, Diamond, SwordBlunt, SwordSharp, TriangleBlunt, TriangleSharp, CustomGeometry, CustomImage }

	public enum PointerNeedleType
	{
		Rectangle, RoundedRectangle, SwordBlunt, SwordSharp, Teardrop, TriangleBlunt, TriangleSharp,
		PivotRectangle, PivotRoundedRectangle, PivotSwordBlunt, PivotSwordSharp, PivotTeardrop, PivotTriangleBlunt, PivotTriangleSharp,
		Knob, CustomGeometry, CustomImage
	}

	public enum PointerCapType { CircleConcave, CircleConvex, CircleFlat, CircleShiny, GearConcave, GearConvex, GearFlat, GearShiny, CustomGeometry, CustomImage }

	public enum PointerMarkerType { Circle, Diamond, DoubleCircleBar, DoubleRectangleBar, DoubleTriangleBar, Ellipse, Rectangle, RoundedRectangle, SwordBlunt, SwordSharp, TriangleBlunt, TriangleSharp, CustomGeometry, CustomImage }

	public enum PointerBarType { Rectangle, RoundedRectangle, CircleBulbRectangle, CircleBulbRoundedRectangle, SegmentedRectangle, SegmentedRoundedRectangle }

	/// <summary>The value from which a bar pointer is drawn.</summary>
	public enum PointerBarOrigin { Minimum, Maximum, Zero }

	/// <summary>The way a pointer on a full circle turns to its new value.</summary>
	public enum CircularPointerDirection { Normal, Clockwise, Counterclockwise, ShortestDistance }

	public enum CircularBackgroundType
	{
		None, CircularDarkEdge, CircularEclipseShade, CircularOrb, CircularSideGradient, CircularTopGradient, FanSideGradient, FanTopGradient,
		SemicircularOrb, SemicircularSideGradient, SemicircularTopGradient, CustomBackgroundGeometry, CustomBackgroundImage
	}

	public enum CircularFrameType
	{
		None, CircularDarkEdge, CircularEclipseShade, CircularGear, CircularOrb, CircularThickRim, CircularThickRimEclipse, CircularTopGradient,
		ClippedRectangle, RoundedRectangle, FanClippedRectangle, FanRoundedRectangle, SemicircularClippedRectangle, SemicircularRoundedRectangle, SemicircularThickRim, SemicircularThinRim
	}

	public enum CircularRimType
	{
		None, CircularGearRim, CircularMediumRim, CircularNoRimMediumGradient, CircularNoRimSideGradient, CircularThickRim, CircularThinRim,
		ClippedRectangle, RoundedRectangle, FanClippedRectangle, FanRoundedRectangle, SemicircularClippedRectangle, SemicircularRoundedRectangle,
		SemicircularThickRim, SemicircularThinRim, CustomRimGeometry, CustomRimImage
	}

	public enum CircularGlassType { None, Circular, CircularGear, Fan, Semicircular }

	public enum RectangularBackgroundType { None, ClippedRectangle, RoundedRectangleDarkGradient, RoundedRectangleLightGradient, RoundedSide, CustomBackgroundGeometry, CustomBackgroundImage }

	public enum RectangularFrameType { None, ClippedRectangle, RectangleGradient, RoundedRectangleDarkerGradient, RoundedRectangleLightGradient, RoundedRectangleThinRim, RoundedSideThickRim, RoundedSideThinRim }

	public enum RectangularRimType
	{
		None, ClippedRectangle, RectangleGradient, RoundedRectangleDarkerGradient, RoundedRectangleLightGradient, RoundedRectangleThinRim,
		RoundedSideThickRim, RoundedSideThinRim, CustomRimGeometry, CustomRimImage
	}

	public enum RectangularGlassType { None }

	public enum DigitalCharacterType { Segment7Normal, Segment7Trapezoid, Segment14Normal, DotMatrix5By7Ellipse, DotMatrix5By7Rectangle }

	/// <summary>Whether text longer than the character count scrolls through the display.</summary>
	public enum DigitalCharacterScrollState { Stopped, Scrolling }

	/// <summary>Which end of a text longer than the character count is shown.</summary>
	public enum DigitalCharacterOverflowAlignment { Left, Right }

	public enum DotMatrixShapeType { Rectangle, Ellipse }

	public enum ToggleSwitchType { Circular, Flat }

	/// <summary>The side that a colour shape points to.</summary>
	public enum ColorShapeDirection { Top, Bottom, Left, Right }

	/// <summary>Whether a colour shape is drawn with its reflection.</summary>
	public enum ColorReflection { None, Reflected }

	// Directions and tips of the drawn shapes; all direction enums share the order Up, Down, Left, Right and
	// all tip enums the order Blunt, Sharp (GeometryEngine converts between them by value).
	public enum ArrowDirection { Up, Down, Left, Right }
	public enum ShapeDirection { Up, Down, Left, Right }
	public enum TickMarkDirection { Up, Down, Left, Right }
	public enum SwordModifier { Blunt, Sharp }
	public enum TipStyle { Blunt, Sharp }
	public enum TickMarkTipStyle { Blunt, Sharp }
	public enum MarkTipType { Blunt, Sharp }
	/// <summary>The side of the scale that a circular tick mark stands on (its tip points at the scale).</summary>
	public enum MarkPlacement { Inside, Outside }
	/// <summary>The direction that a circular marker's tip points to, drawn at angle 0 (East: away from the centre).</summary>
	public enum CardinalDirection { East, West }
	/// <summary>The tip of a needle: flat end points or sides curving into a point.</summary>
	public enum ArrowBaseMode { EndPoints, CurveToBase }
	/// <summary>How a needle's sides bulge.</summary>
	public enum ArrowArcBulgeMode { Concave }
}
