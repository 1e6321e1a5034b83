using QuaneniaSoftware.Windows.Data;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.Gauge.Primitives
{
	/// <summary>Represents a base class for gauge ticks.</summary>
	[DesignTimeVisible(false)]
	public abstract class TickBase : GaugeElement
	{
		/// <summary>Identifies the <see cref="Angle"/> dependency property.</summary>
		public static readonly DependencyProperty AngleProperty;

		/// <summary>Identifies the <see cref="BorderBrush"/> dependency property.</summary>
		public static readonly DependencyProperty BorderBrushProperty;

		/// <summary>Identifies the <see cref="BorderDashStyle"/> dependency property.</summary>
		public static readonly DependencyProperty BorderDashStyleProperty;

		/// <summary>Identifies the <see cref="BorderWidth"/> dependency property.</summary>
		public static readonly DependencyProperty BorderWidthProperty;

		/// <summary>Identifies the <see cref="HasDropShadow"/> dependency property.</summary>
		public static readonly DependencyProperty HasDropShadowProperty;

		/// <summary>Identifies the <see cref="IntervalOrigin"/> dependency property.</summary>
		public static readonly DependencyProperty IntervalOriginProperty;
		
		/// <summary>Identifies the <see cref="MajorInterval"/> dependency property.</summary>
		public static readonly DependencyProperty MajorIntervalProperty;

		/// <summary>Identifies the <see cref="MajorIntervalType"/> dependency property.</summary>
		public static readonly DependencyProperty MajorIntervalTypeProperty;

		/// <summary>Identifies the <see cref="MinorInterval"/> dependency property.</summary>
		public static readonly DependencyProperty MinorIntervalProperty;

		/// <summary>Identifies the <see cref="MinorIntervalType"/> dependency property.</summary>
		public static readonly DependencyProperty MinorIntervalTypeProperty;
		
		/// <summary>Identifies the <see cref="ScaleOffset"/> dependency property.</summary>
		public static readonly DependencyProperty ScaleOffsetProperty;

		/// <summary>Identifies the <see cref="ScalePlacement"/> dependency property.</summary>
		public static readonly DependencyProperty ScalePlacementProperty;

		static TickBase()
		{
			AngleProperty = DependencyProperty.Register(
				"Angle",
				typeof(double),
				typeof(TickBase),
				new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsRender));

			BorderBrushProperty = ScaleBase.BorderBrushProperty.AddOwner(
				typeof(TickBase),
				new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.AffectsRender));

			BorderDashStyleProperty = ScaleBase.BorderDashStyleProperty.AddOwner(
				typeof(TickBase),
				new FrameworkPropertyMetadata(DashStyles.Solid, FrameworkPropertyMetadataOptions.AffectsRender));

			BorderWidthProperty = ScaleBase.BorderWidthProperty.AddOwner(
				typeof(TickBase),
				new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsRender));

			HasDropShadowProperty = ToolTipService.HasDropShadowProperty.AddOwner(
				typeof(TickBase),
				new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

			IntervalOriginProperty = TickSetBase.IntervalOriginProperty.AddOwner(typeof(TickBase));

			MajorIntervalProperty = TickSetBase.MajorIntervalProperty.AddOwner(typeof(TickBase));					

			MajorIntervalTypeProperty = TickSetBase.MajorIntervalTypeProperty.AddOwner(typeof(TickBase));

			MinorIntervalProperty = TickSetBase.MinorIntervalProperty.AddOwner(typeof(TickBase));

			MinorIntervalTypeProperty = TickSetBase.MinorIntervalTypeProperty.AddOwner(typeof(TickBase));

			ScaleOffsetProperty = DependencyProperty.Register(
				"ScaleOffset",
				typeof(Unit),
				typeof(TickBase),
				new FrameworkPropertyMetadata(Unit.Pixel(0), FrameworkPropertyMetadataOptions.AffectsRender));

			ScalePlacementProperty = DependencyProperty.Register(
				"ScalePlacement",
				typeof(ScalePlacement),
				typeof(TickBase),
				new FrameworkPropertyMetadata(ScalePlacement.Overlay, FrameworkPropertyMetadataOptions.AffectsRender));
	
		}

		/// <summary>Gets or sets the angle of the tick.</summary>
		public double Angle
		{
			get { return (double)GetValue(AngleProperty); }
			set { SetValue(AngleProperty, value); }
		}

		/// <summary>Gets or sets the border brush.</summary>
		public Brush BorderBrush
		{
			get { return (Brush)GetValue(BorderBrushProperty); }
			set { SetValue(BorderBrushProperty, value); }
		}

		/// <summary>Gets or sets the border <see cref="DashStyle"/>.</summary>
		public DashStyle BorderDashStyle
		{
			get { return (DashStyle)GetValue(BorderDashStyleProperty); }
			set { SetValue(BorderDashStyleProperty, value); }
		}

		/// <summary>Gets or sets the border width.</summary>
		public double BorderWidth
		{
			get { return (double)GetValue(BorderWidthProperty); }
			set { SetValue(BorderWidthProperty, value); }
		}

		/// <summary>Gets or sets a value indicating whether drop shadows are enabled.</summary>
		public bool HasDropShadow
		{
			get { return (bool)GetValue(HasDropShadowProperty); }
			set { SetValue(HasDropShadowProperty, value); }
		}

		/// <summary>Gets or sets a value that indicates the origin of the ticks interval.</summary>
		public IntervalOrigin IntervalOrigin
		{
			get { return (IntervalOrigin)GetValue(IntervalOriginProperty); }
			set { SetValue(IntervalOriginProperty, value); }
		}

		/// <summary>Gets a value indicating whether the scale is logarithmic.</summary>
		protected bool IsLogarithmic
		{
			get { return (bool)GetValue(TickSetBase.IsLogarithmicProperty); }
		}

		/// <summary>Gets a value indicating whether the scale is reversed.</summary>
		protected bool IsReversed
		{
			get { return (bool)GetValue(TickSetBase.IsReversedProperty); }
		}

		/// <summary>Gets the logarithmic base.</summary>
		protected double LogarithmicBase
		{
			get { return (double)GetValue(TickSetBase.LogarithmicBaseProperty); }
		}

		/// <summary>Gets or sets the major tick interval.</summary>
		public double MajorInterval
		{
			get { return (double)GetValue(MajorIntervalProperty); }
			set { SetValue(MajorIntervalProperty, value); }
		}

		/// <summary>Gets or sets a value that indicates how <see cref="MajorInterval"/> is applied.</summary>
		public IntervalType MajorIntervalType
		{
			get { return (IntervalType)GetValue(MajorIntervalTypeProperty); }
			set { SetValue(MajorIntervalTypeProperty, value); }
		}

		/// <summary>Gets the maximum value.</summary>
		protected double Maximum
		{
			get { return (double)GetValue(TickSetBase.MaximumProperty); }
		}

		/// <summary>Gets the minimum value.</summary>
		protected double Minimum
		{
			get { return (double)GetValue(TickSetBase.MinimumProperty); }
		}

		/// <summary>Gets or sets the minor tick interval.</summary>
		public double MinorInterval
		{
			get { return (double)GetValue(MinorIntervalProperty); }
			set { SetValue(MinorIntervalProperty, value); }
		}

		/// <summary>Gets or sets a value that indicates how <see cref="MinorInterval"/> is applied.</summary>
		public IntervalType MinorIntervalType
		{
			get { return (IntervalType)GetValue(MinorIntervalTypeProperty); }
			set { SetValue(MinorIntervalTypeProperty, value); }
		}

		/// <summary>Gets or sets a value that indicates an offset from the scale bar.</summary>
		public Unit ScaleOffset
		{
			get { return (Unit)GetValue(ScaleOffsetProperty); }
			set { SetValue(ScaleOffsetProperty, value); }
		}

		/// <summary>Gets or sets a value that indicates where the tick should be positioned on the scale.</summary>
		public ScalePlacement ScalePlacement
		{
			get { return (ScalePlacement)GetValue(ScalePlacementProperty); }
			set { SetValue(ScalePlacementProperty, value); }
		}
		
	}
}
