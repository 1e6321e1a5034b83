using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using QuaneniaSoftware.Windows;
using QuaneniaSoftware.Windows.Controls;
using QuaneniaSoftware.Windows.Controls.Gauge.Primitives;

namespace QuaneniaSoftware.Windows.Controls.Gauge.Primitives
{
	/// <summary>
	/// Represents the abstract base class for a gauge element that is represented visually as a filled range.
	/// </summary>
	[DesignTimeVisible(false)]
	public abstract class RangeBase : GaugeElement
	{

		#region Dependency Properties

		/// <summary>
		/// Identifies the Background dependency property.
		/// </summary>
		public static readonly DependencyProperty BackgroundProperty = ScaleBase.BackgroundProperty.AddOwner(typeof(RangeBase),
			new FrameworkPropertyMetadata(Brushes.DarkGoldenrod, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>
		/// Identifies the BorderBrush dependency property.
		/// </summary>
		public static readonly DependencyProperty BorderBrushProperty = ScaleBase.BorderBrushProperty.AddOwner(typeof(RangeBase),
			new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>
		/// Identifies the BorderDashStyle dependency property.
		/// </summary>
		public static readonly DependencyProperty BorderDashStyleProperty = ScaleBase.BorderDashStyleProperty.AddOwner(typeof(RangeBase),
			new FrameworkPropertyMetadata(DashStyles.Solid, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>
		/// Identifies the BorderWidth dependency property.
		/// </summary>
		public static readonly DependencyProperty BorderWidthProperty = ScaleBase.BorderWidthProperty.AddOwner(typeof(RangeBase),
			new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>
		/// Identifies the EndValue dependency property.
		/// </summary>
		public static readonly DependencyProperty EndValueProperty =
			DependencyProperty.Register("EndValue", typeof(double), typeof(RangeBase), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>
		/// Identifies the HasDropShadow dependency property.
		/// </summary>
		public static readonly DependencyProperty HasDropShadowProperty = ToolTipService.HasDropShadowProperty.AddOwner(typeof(RangeBase),
			new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>
		/// Identifies the ScaleOffset dependency property.
		/// </summary>
		public static readonly DependencyProperty ScaleOffsetProperty = TickBase.ScaleOffsetProperty.AddOwner(typeof(RangeBase),
			new FrameworkPropertyMetadata(Unit.Pixel(0), FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>
		/// Identifies the ScalePlacement dependency property.
		/// </summary>
		public static readonly DependencyProperty ScalePlacementProperty = TickBase.ScalePlacementProperty.AddOwner(typeof(RangeBase),
			new FrameworkPropertyMetadata(ScalePlacement.Overlay, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>
		/// Identifies the StartValue dependency property.
		/// </summary>
		public static readonly DependencyProperty StartValueProperty =
			DependencyProperty.Register("StartValue", typeof(double), typeof(RangeBase), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));

		#endregion

		/// <summary>
		/// Gets or sets the range background.
		/// </summary>
		public Brush Background
		{
			get { return (Brush)this.GetValue(BackgroundProperty); }
			set { this.SetValue(BackgroundProperty, value); }
		}

		/// <summary>
		/// Gets or sets the range border brush.
		/// </summary>
		public Brush BorderBrush
		{
			get { return (Brush)this.GetValue(BorderBrushProperty); }
			set { this.SetValue(BorderBrushProperty, value); }
		}

		/// <summary>
		/// Gets or sets the range border dash style.
		/// </summary>
		public DashStyle BorderDashStyle
		{
			get { return (DashStyle)this.GetValue(BorderDashStyleProperty); }
			set { this.SetValue(BorderDashStyleProperty, value); }
		}

		/// <summary>
		/// Gets or sets the range border width.
		/// </summary>
		public double BorderWidth
		{
			get { return (double)this.GetValue(BorderWidthProperty); }
			set { this.SetValue(BorderWidthProperty, value); }
		}

		/// <summary>
		/// Gets or sets the end value for the range.
		/// </summary>
		public double EndValue
		{
			get { return (double)this.GetValue(EndValueProperty); }
			set { this.SetValue(EndValueProperty, value); }
		}

		/// <summary>
		/// Gets or sets whether the ToolTip drop shadow effect is displayed.
		/// </summary>
		public bool HasDropShadow
		{
			get { return (bool)this.GetValue(RangeBase.HasDropShadowProperty); }
			set { this.SetValue(RangeBase.HasDropShadowProperty, value); }
		}

		/// <summary>
		/// Gets whether the scale is logarithmic.
		/// </summary>
		protected bool IsLogarithmic
		{
			get { return (bool)this.GetValue(TickSetBase.IsLogarithmicProperty); }
		}

		/// <summary>
		/// Gets whether the scale is reversed.
		/// </summary>
		protected bool IsReversed
		{
			get { return (bool)this.GetValue(TickSetBase.IsReversedProperty); }
		}

		/// <summary>
		/// Gets the logarithmic base.
		/// </summary>
		/// <value>The logarithmic base.</value>
		protected double LogarithmicBase
		{
			get { return (double)this.GetValue(TickSetBase.LogarithmicBaseProperty); }
		}

		/// <summary>
		/// Gets the maximum value for the scale.
		/// </summary>
		protected double Maximum
		{
			get { return (double)this.GetValue(TickSetBase.MaximumProperty); }
		}

		/// <summary>
		/// Gets the minimum value for the scale.
		/// </summary>
		protected double Minimum
		{
			get { return (double)this.GetValue(TickSetBase.MinimumProperty); }
		}

		/// <summary>
		/// Gets or sets an offset value for the scale when used with radial gauges.
		/// </summary>
		public Unit ScaleOffset
		{
			get { return (Unit)this.GetValue(RangeBase.ScaleOffsetProperty); }
			set { this.SetValue(RangeBase.ScaleOffsetProperty, value); }
		}

		/// <summary>
		/// Gets or sets the placement of the scale relative to a radial automation element.
		/// </summary>
		public ScalePlacement ScalePlacement
		{
			get { return (ScalePlacement)this.GetValue(RangeBase.ScalePlacementProperty); }
			set { this.SetValue(RangeBase.ScalePlacementProperty, value); }
		}

		/// <summary>
		/// Gets or sets the start value for the range.
		/// </summary>
		public double StartValue
		{
			get { return (double)this.GetValue(StartValueProperty); }
			set { this.SetValue(StartValueProperty, value); }
		}
	}
}
