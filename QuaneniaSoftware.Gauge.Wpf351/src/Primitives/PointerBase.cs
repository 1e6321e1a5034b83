using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using QuaneniaSoftware.Windows.Controls.Gauge.Automation.Peers;

namespace QuaneniaSoftware.Windows.Controls.Gauge.Primitives
{
	/// <summary>
	/// The base of the gauge pointers: a value on the scale of its tick set, which the mouse can drag.
	/// </summary>
	[DesignTimeVisible(false)]
	public abstract class PointerBase : GaugeElement
	{
		#region Dependency Properties

		public static readonly DependencyProperty BackgroundProperty = ScaleBase.BackgroundProperty.AddOwner(typeof(PointerBase),
			new FrameworkPropertyMetadata(Brushes.Red, FrameworkPropertyMetadataOptions.AffectsRender));
		public static readonly DependencyProperty BorderBrushProperty = ScaleBase.BorderBrushProperty.AddOwner(typeof(PointerBase),
			new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.AffectsRender));
		public static readonly DependencyProperty BorderDashStyleProperty = ScaleBase.BorderDashStyleProperty.AddOwner(typeof(PointerBase),
			new FrameworkPropertyMetadata(DashStyles.Solid, FrameworkPropertyMetadataOptions.AffectsRender));
		public static readonly DependencyProperty BorderWidthProperty = ScaleBase.BorderWidthProperty.AddOwner(typeof(PointerBase),
			new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));
		public static readonly DependencyProperty DampeningMaximumDurationProperty = DependencyProperty.Register("DampeningMaximumDuration", typeof(Duration), typeof(PointerBase),
			new FrameworkPropertyMetadata(new Duration(TimeSpan.FromMilliseconds(1000))));
		public static readonly DependencyProperty DampeningMinimumDurationProperty = DependencyProperty.Register("DampeningMinimumDuration", typeof(Duration), typeof(PointerBase),
			new FrameworkPropertyMetadata(new Duration(TimeSpan.FromMilliseconds(200))));
		static readonly DependencyPropertyKey DisplayValuePropertyKey = DependencyProperty.RegisterReadOnly("DisplayValue", typeof(double), typeof(PointerBase),
			new FrameworkPropertyMetadata(0.0));
		public static readonly DependencyProperty DisplayValueProperty = DisplayValuePropertyKey.DependencyProperty;
		public static readonly DependencyProperty HasDropShadowProperty = ToolTipService.HasDropShadowProperty.AddOwner(typeof(PointerBase),
			new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));
		public static readonly DependencyProperty IsDraggingAnimatedProperty = DependencyProperty.Register("IsDraggingAnimated", typeof(bool), typeof(PointerBase),
			new FrameworkPropertyMetadata(false));
		public static readonly DependencyProperty PointerAscentProperty = DependencyProperty.Register("PointerAscent", typeof(Unit), typeof(PointerBase),
			new FrameworkPropertyMetadata(Unit.Pixel(10), FrameworkPropertyMetadataOptions.AffectsRender), new ValidateValueCallback(Unit.ValidateIsPositive));
		public static readonly DependencyProperty PointerExtentProperty = DependencyProperty.Register("PointerExtent", typeof(Unit), typeof(PointerBase),
			new FrameworkPropertyMetadata(Unit.Pixel(10), FrameworkPropertyMetadataOptions.AffectsRender), new ValidateValueCallback(Unit.ValidateIsPositive));
		public static readonly DependencyProperty ScaleOffsetProperty = TickBase.ScaleOffsetProperty.AddOwner(typeof(PointerBase),
			new FrameworkPropertyMetadata(Unit.Pixel(0), FrameworkPropertyMetadataOptions.AffectsRender));
		public static readonly DependencyProperty ScalePlacementProperty = TickBase.ScalePlacementProperty.AddOwner(typeof(PointerBase),
			new FrameworkPropertyMetadata(ScalePlacement.Overlay, FrameworkPropertyMetadataOptions.AffectsRender));
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(PointerBase),
			new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		#endregion

		bool isDragging;

		/// <summary>
		/// Returns the value of the scale at the specified point of this element.
		/// </summary>
		protected abstract double CalculateValue(Point point);

		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new PointerBaseAutomationPeer(this);
		}

		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);
			if (!e.Handled && this.CaptureMouse())
			{
				this.isDragging = true;
				this.Value = this.CalculateValue(e.GetPosition(this));
				e.Handled = true;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (this.isDragging)
				this.Value = this.CalculateValue(e.GetPosition(this));
		}

		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonUp(e);
			if (this.isDragging)
			{
				e.Handled = true;
				this.ReleaseMouseCapture();
			}
		}

		protected override void OnLostMouseCapture(MouseEventArgs e)
		{
			base.OnLostMouseCapture(e);
			this.isDragging = false;
		}

		#region Properties

		public Brush Background
		{
			get { return (Brush)this.GetValue(BackgroundProperty); }
			set { this.SetValue(BackgroundProperty, value); }
		}

		public Brush BorderBrush
		{
			get { return (Brush)this.GetValue(BorderBrushProperty); }
			set { this.SetValue(BorderBrushProperty, value); }
		}

		public DashStyle BorderDashStyle
		{
			get { return (DashStyle)this.GetValue(BorderDashStyleProperty); }
			set { this.SetValue(BorderDashStyleProperty, value); }
		}

		public double BorderWidth
		{
			get { return (double)this.GetValue(BorderWidthProperty); }
			set { this.SetValue(BorderWidthProperty, value); }
		}

		/// <summary>Gets or sets the animation time of a move across the whole scale.</summary>
		public Duration DampeningMaximumDuration
		{
			get { return (Duration)this.GetValue(DampeningMaximumDurationProperty); }
			set { this.SetValue(DampeningMaximumDurationProperty, value); }
		}

		/// <summary>Gets or sets the shortest animation time of a move.</summary>
		public Duration DampeningMinimumDuration
		{
			get { return (Duration)this.GetValue(DampeningMinimumDurationProperty); }
			set { this.SetValue(DampeningMinimumDurationProperty, value); }
		}

		/// <summary>Gets the value at which the pointer is drawn, which follows <see cref="Value"/> while it animates.</summary>
		public double DisplayValue
		{
			get { return (double)this.GetValue(DisplayValueProperty); }
			protected set { this.SetValue(DisplayValuePropertyKey, value); }
		}

		public bool HasDropShadow
		{
			get { return (bool)this.GetValue(HasDropShadowProperty); }
			set { this.SetValue(HasDropShadowProperty, value); }
		}

		/// <summary>Gets whether the mouse is dragging the pointer.</summary>
		public bool IsDragging
		{
			get { return this.isDragging; }
		}

		/// <summary>Gets or sets whether the pointer animates while it is dragged.</summary>
		public bool IsDraggingAnimated
		{
			get { return (bool)this.GetValue(IsDraggingAnimatedProperty); }
			set { this.SetValue(IsDraggingAnimatedProperty, value); }
		}

		protected bool IsLogarithmic
		{
			get { return (bool)this.GetValue(TickSetBase.IsLogarithmicProperty); }
		}

		protected bool IsReversed
		{
			get { return (bool)this.GetValue(TickSetBase.IsReversedProperty); }
		}

		protected double LogarithmicBase
		{
			get { return (double)this.GetValue(TickSetBase.LogarithmicBaseProperty); }
		}

		public double Maximum
		{
			get { return (double)this.GetValue(TickSetBase.MaximumProperty); }
		}

		public double Minimum
		{
			get { return (double)this.GetValue(TickSetBase.MinimumProperty); }
		}

		public Unit PointerAscent
		{
			get { return (Unit)this.GetValue(PointerAscentProperty); }
			set { this.SetValue(PointerAscentProperty, value); }
		}

		public Unit PointerExtent
		{
			get { return (Unit)this.GetValue(PointerExtentProperty); }
			set { this.SetValue(PointerExtentProperty, value); }
		}

		public Unit ScaleOffset
		{
			get { return (Unit)this.GetValue(ScaleOffsetProperty); }
			set { this.SetValue(ScaleOffsetProperty, value); }
		}

		public ScalePlacement ScalePlacement
		{
			get { return (ScalePlacement)this.GetValue(ScalePlacementProperty); }
			set { this.SetValue(ScalePlacementProperty, value); }
		}

		public double Value
		{
			get { return (double)this.GetValue(ValueProperty); }
			set { this.SetValue(ValueProperty, value); }
		}

		#endregion
	}
}
