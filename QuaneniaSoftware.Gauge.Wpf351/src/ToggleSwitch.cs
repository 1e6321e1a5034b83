using QuaneniaSoftware.Windows.Controls.Gauge.Automation.Peers;
using QuaneniaSoftware.Windows.Controls.Gauge.Primitives;
using QuaneniaSoftware.Windows.Data;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace QuaneniaSoftware.Windows.Controls.Gauge {
	/// <summary>
	/// Represents a toggle-switch.
	/// </summary>
	public class ToggleSwitch : CircularGaugeBase {
		private Storyboard switchStoryboard;

        /// <summary>
		/// Identifies the Checked routed event.
		/// </summary>
		
		public static readonly RoutedEvent CheckedEvent;
		/// <summary>
		/// Identifies the Indeterminate routed event.
		/// </summary>
		
		public static readonly RoutedEvent IndeterminateEvent;
		/// <summary>
		/// Identifies the Unchecked routed event.
		/// </summary>
		
		public static readonly RoutedEvent UncheckedEvent;
		/// <summary>
		/// Identifies the BallBrush dependency property.
		/// </summary>
		
		public static readonly DependencyProperty BallBrushProperty;
		/// <summary>
		/// Identifies the BaseAccentBrush dependency property.
		/// </summary>
		
		public static readonly DependencyProperty BaseAccentBrushProperty;
		/// <summary>
		/// Identifies the BaseBackground dependency property.
		/// </summary>
		
		public static readonly DependencyProperty BaseBackgroundProperty;
		/// <summary>
		/// Identifies the FocusBrush dependency property.
		/// </summary>
		
		public static readonly DependencyProperty FocusBrushProperty;
		/// <summary>
		/// Identifies the FocusExtent dependency property.
		/// </summary>
		
		public static readonly DependencyProperty FocusExtentProperty;
		/// <summary>
		/// Identifies the IsChecked dependency property.
		/// </summary>
		
		public static readonly DependencyProperty IsCheckedProperty;
		/// <summary>
		/// Identifies the IsSwitchEffectEnabled dependency property.
		/// </summary>
		
		public static readonly DependencyProperty IsSwitchEffectEnabledProperty;
		/// <summary>
		/// Identifies the IsThreeState dependency property.
		/// </summary>
		
		public static readonly DependencyProperty IsThreeStateProperty;
		/// <summary>
		/// Identifies the RenderedFocused dependency property.
		/// </summary>
		
		protected static readonly DependencyProperty RenderedFocusedProperty;
		/// <summary>
		/// Identifies the ShaftBrush dependency property.
		/// </summary>
		
		public static readonly DependencyProperty ShaftBrushProperty;
		/// <summary>
		/// Identifies the SwitchInterval dependency property.
		/// </summary>
		
		public static readonly DependencyProperty SwitchIntervalProperty;
		/// <summary>
		/// Identifies the SwitchOffset dependency property.
		/// </summary>
		
		protected static readonly DependencyProperty SwitchOffsetProperty;
		/// <summary>
		/// Identifies the SwitchRadiusRatio dependency property.
		/// </summary>
		
		public static readonly DependencyProperty SwitchRadiusRatioProperty;
		/// <summary>
		/// Identifies the SwitchType dependency property.
		/// </summary>
		
		public static readonly DependencyProperty SwitchTypeProperty;
		/// <summary>
		/// Identifies the TipBrush dependency property.
		/// </summary>
		
		public static readonly DependencyProperty TipBrushProperty;

		/// <summary>
		/// Occurs when the <see cref="IsChecked"/> property is changed to <c>true</c>.
		/// </summary>
		[Description("Occurs when the IsChecked property is changed to true.")]
		public event RoutedEventHandler Checked {
			add { this.AddHandler(ToggleSwitch.CheckedEvent, value); }
			remove { this.RemoveHandler(ToggleSwitch.CheckedEvent, value); }
		}

		/// <summary>
		/// Occurs when the <see cref="IsChecked"/> property is changed to <c>null</c>.
		/// </summary>
		[Description("Occurs when the IsChecked property is changed to null.")]
		public event RoutedEventHandler Indeterminate {
			add { this.AddHandler(ToggleSwitch.IndeterminateEvent, value); }
			remove { this.RemoveHandler(ToggleSwitch.IndeterminateEvent, value); }
		}

		/// <summary>
		/// Occurs when the <see cref="IsChecked"/> property is changed to <c>false</c>.
		/// </summary>
		[Description("Occurs when the IsChecked property is changed to false.")]
		public event RoutedEventHandler Unchecked {
			add { this.AddHandler(ToggleSwitch.UncheckedEvent, value); }
			remove { this.RemoveHandler(ToggleSwitch.UncheckedEvent, value); }
		}

		/// <summary>
		/// Initializes static members of the <see cref="ToggleSwitch"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "This is the preferred static pattern.")]
		static ToggleSwitch() {
			CheckedEvent = ToggleButton.CheckedEvent.AddOwner(typeof(ToggleSwitch));
			IndeterminateEvent = ToggleButton.IndeterminateEvent.AddOwner(typeof(ToggleSwitch));
			UncheckedEvent = ToggleButton.UncheckedEvent.AddOwner(typeof(ToggleSwitch));

			BallBrushProperty = DependencyProperty.Register("BallBrush", typeof(Brush), typeof(ToggleSwitch), new FrameworkPropertyMetadata(Brushes.DarkGray, FrameworkPropertyMetadataOptions.AffectsRender));
			BaseAccentBrushProperty = DependencyProperty.Register("BaseAccentBrush", typeof(Brush), typeof(ToggleSwitch), new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.AffectsRender));
			BaseBackgroundProperty = DependencyProperty.Register("BaseBackground", typeof(Brush), typeof(ToggleSwitch), new FrameworkPropertyMetadata(Brushes.DarkGray, FrameworkPropertyMetadataOptions.AffectsRender));
			FocusBrushProperty = DependencyProperty.Register("FocusBrush", typeof(Brush), typeof(ToggleSwitch), new FrameworkPropertyMetadata(Brushes.DarkGoldenrod, FrameworkPropertyMetadataOptions.AffectsRender));
			FocusExtentProperty = DependencyProperty.Register("FocusExtent", typeof(Unit), typeof(ToggleSwitch), new FrameworkPropertyMetadata(Unit.Percentage(3), FrameworkPropertyMetadataOptions.AffectsRender), Unit.ValidateIsPositive);
			IsCheckedProperty = ToggleButton.IsCheckedProperty.AddOwner(typeof(ToggleSwitch), new FrameworkPropertyMetadata(false, delegate(DependencyObject dobj, DependencyPropertyChangedEventArgs e) {
				ToggleSwitch obj = dobj as ToggleSwitch; if (obj == null) { return; }
				bool? oldValue = (bool?)e.OldValue;
				bool? newValue = (bool?)e.NewValue;
				obj.UpdateSwitchOffset();
				ToggleSwitchAutomationPeer peer = UIElementAutomationPeer.FromElement(obj) as ToggleSwitchAutomationPeer;
				if (peer != null) { peer.RaiseToggleStatePropertyChangedEvent(oldValue, newValue); }
				if (newValue == true) { obj.OnChecked(new RoutedEventArgs(ToggleSwitch.CheckedEvent)); }
				else if (newValue == null) { obj.OnIndeterminate(new RoutedEventArgs(ToggleSwitch.IndeterminateEvent)); }
				else { obj.OnUnchecked(new RoutedEventArgs(ToggleSwitch.UncheckedEvent)); }
			}));
			IsSwitchEffectEnabledProperty = DependencyProperty.Register("IsSwitchEffectEnabled", typeof(bool), typeof(ToggleSwitch), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));
			IsThreeStateProperty = ToggleButton.IsThreeStateProperty.AddOwner(typeof(ToggleSwitch), new FrameworkPropertyMetadata(false));
			RenderedFocusedProperty = DependencyProperty.Register("RenderedFocused", typeof(bool), typeof(ToggleSwitch), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
			ShaftBrushProperty = DependencyProperty.Register("ShaftBrush", typeof(Brush), typeof(ToggleSwitch), new FrameworkPropertyMetadata(Brushes.Gray, FrameworkPropertyMetadataOptions.AffectsRender));
			SwitchIntervalProperty = DependencyProperty.Register("SwitchInterval", typeof(Duration), typeof(ToggleSwitch), new FrameworkPropertyMetadata(new Duration(TimeSpan.FromMilliseconds(250)), FrameworkPropertyMetadataOptions.AffectsRender), ValidationHelper.ValidateDurationIsPositiveTimeSpan);
			SwitchOffsetProperty = DependencyProperty.Register("SwitchOffset", typeof(double), typeof(ToggleSwitch), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender), delegate(object value) { return ValidationHelper.ValidateDoubleIsBetweenInclusive(value, -1, 1); });
			SwitchRadiusRatioProperty = DependencyProperty.Register("SwitchRadiusRatio", typeof(double), typeof(ToggleSwitch), new FrameworkPropertyMetadata(0.75d, FrameworkPropertyMetadataOptions.AffectsRender), delegate(object value) { return ValidationHelper.ValidateDoubleIsBetweenInclusive(value, 0, 1); });
			SwitchTypeProperty = DependencyProperty.Register("SwitchType", typeof(ToggleSwitchType), typeof(ToggleSwitch), new FrameworkPropertyMetadata(ToggleSwitchType.Circular, FrameworkPropertyMetadataOptions.AffectsRender));
			TipBrushProperty = DependencyProperty.Register("TipBrush", typeof(Brush), typeof(ToggleSwitch), new FrameworkPropertyMetadata(Brushes.Gray, FrameworkPropertyMetadataOptions.AffectsRender));

			CircularGaugeBase.BackgroundTypeProperty.OverrideMetadata(typeof(ToggleSwitch), new FrameworkPropertyMetadata(CircularBackgroundType.None, FrameworkPropertyMetadataOptions.AffectsRender));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ToggleSwitch"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Consistency with WPF generated code.")]
		public ToggleSwitch() {
			MultiBinding mb = new MultiBinding { Converter = new BooleanOrConverter() };
			mb.Bindings.Add(new Binding("IsFocused") { Source = this });
			mb.Bindings.Add(new Binding("IsKeyboardFocused") { Source = this });
			this.SetBinding(ToggleSwitch.RenderedFocusedProperty, mb);

			this.UpdateSwitchOffset();
		}

		/// <summary>
		/// Gets or sets the <see cref="Brush"/> that is used to fill the ball.
		/// </summary>
		public Brush BallBrush {
			get { return (Brush)this.GetValue(ToggleSwitch.BallBrushProperty); }
			set { this.SetValue(ToggleSwitch.BallBrushProperty, value); }
		}

		/// <summary>
		/// Gets or sets the <see cref="Brush"/> that is used as the base accent.
		/// </summary>
		public Brush BaseAccentBrush {
			get { return (Brush)this.GetValue(ToggleSwitch.BaseAccentBrushProperty); }
			set { this.SetValue(ToggleSwitch.BaseAccentBrushProperty, value); }
		}

		/// <summary>
		/// Gets or sets the <see cref="Brush"/> that is used as the base background.
		/// </summary>
		public Brush BaseBackground {
			get { return (Brush)this.GetValue(ToggleSwitch.BaseBackgroundProperty); }
			set { this.SetValue(ToggleSwitch.BaseBackgroundProperty, value); }
		}

		/// <summary>
		/// Gets or sets the <see cref="Brush"/> that is used as the focus background.
		/// </summary>
		public Brush FocusBrush {
			get { return (Brush)this.GetValue(ToggleSwitch.FocusBrushProperty); }
			set { this.SetValue(ToggleSwitch.FocusBrushProperty, value); }
		}

		/// <summary>
		/// Gets or sets the focus extent.
		/// </summary>
		/// <value>The focus extent.</value>
		public Unit FocusExtent {
			get { return (Unit)this.GetValue(ToggleSwitch.FocusExtentProperty); }
			set { this.SetValue(ToggleSwitch.FocusExtentProperty, value); }
		}

		/// <summary>
		/// Gets or sets whether the control is checked.
		/// </summary>
		public bool? IsChecked {
			get { return (bool?)this.GetValue(ToggleSwitch.IsCheckedProperty); }
			set { this.SetValue(ToggleSwitch.IsCheckedProperty, value); }
		}

		/// <summary>
		/// Gets or sets whether the switch effect is enabled.
		/// </summary>
		public bool IsSwitchEffectEnabled {
			get { return (bool)this.GetValue(ToggleSwitch.IsSwitchEffectEnabledProperty); }
			set { this.SetValue(ToggleSwitch.IsSwitchEffectEnabledProperty, value); }
		}

		/// <summary>
		/// Gets or sets whether the control has three states.
		/// </summary>
		public bool IsThreeState {
			get { return (bool)this.GetValue(ToggleSwitch.IsThreeStateProperty); }
			set { this.SetValue(ToggleSwitch.IsThreeStateProperty, value); }
		}

		/// <summary>
		/// Raises the <see cref="Checked"/> event.
		/// </summary>
		/// <param name="e">A <see cref="RoutedEventArgs"/> that contains the event data.</param>
		protected virtual void OnChecked(RoutedEventArgs e) {
			this.RaiseEvent(e);
		}
		/// <summary>
		/// Returns an automation peer for use by the WPF automation infrastructure.
		/// </summary>
		/// <returns>A <see cref="ToggleSwitchAutomationPeer"/> class for the object.</returns>
		protected override AutomationPeer OnCreateAutomationPeer() {
			return new ToggleSwitchAutomationPeer(this);
		}

		/// <summary>
		/// Raises the <see cref="Indeterminate"/> event.
		/// </summary>
		/// <param name="e">A <see cref="RoutedEventArgs"/> that contains the event data.</param>
		protected virtual void OnIndeterminate(RoutedEventArgs e) {
			this.RaiseEvent(e);
		}
		/// <summary>
		/// Invoked when an unhandled <see cref="Mouse.MouseDownEvent"/> attached event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
		/// </summary>
		/// <param name="e">The <see cref="MouseButtonEventArgs"/> that contains the event data. This event data reports details about the mouse button that was pressed and the handled state.</param>
		protected override void OnMouseDown(MouseButtonEventArgs e) {
			if (e == null) throw new ArgumentNullException("e");
			if (e.LeftButton == MouseButtonState.Pressed) {
				e.Handled = true;
				this.Focus();
				this.OnToggle();
			}
			base.OnMouseDown(e);
		}
		/// <summary>
		/// When implemented in a derived class, content is drawn within the bounds of the element and provides
		/// a way to participate in layout and painting.
		/// </summary>
		/// <param name="drawingContext">Any number of drawing-related implementations may be passed to the <see cref="DrawingContext"/>, but must inherit from <see cref="Visual"/>.</param>
		protected override void OnRender(DrawingContext drawingContext) {
			base.OnRender(drawingContext);
			this.RenderToggleSwitch(drawingContext);
		}

		/// <summary>
		/// Occurs when the gauge is toggled and changes state.
		/// </summary>
		protected internal virtual void OnToggle() {
			bool? value = this.IsChecked;
			if (value == true) { this.IsChecked = this.IsThreeState ? default(bool?) : false; }
			else { this.IsChecked = value.HasValue; }
		}
		/// <summary>
		/// Raises the <see cref="Unchecked"/> event.
		/// </summary>
		/// <param name="e">A <see cref="RoutedEventArgs"/> that contains the event data.</param>
		protected virtual void OnUnchecked(RoutedEventArgs e) {
			this.RaiseEvent(e);
		}

		/// <summary>
		/// Gets or sets whether the control is rendered with the focused appearance.
		/// </summary>
		protected bool RenderedFocused {
			get { return (bool)this.GetValue(ToggleSwitch.RenderedFocusedProperty); }
			set { this.SetValue(ToggleSwitch.RenderedFocusedProperty, value); }
		}

		/// <summary>
		/// Occurs when the control is rendered.
		/// </summary>
		/// <param name="drawingContext">The <see cref="DrawingContext"/> to render content to.</param>
		protected virtual void RenderToggleSwitch(DrawingContext drawingContext) {
			if (drawingContext == null) { throw new ArgumentNullException("drawingContext"); }

			//Determine drawing dimensions
			Point center = new Point(this.ActualWidth / 2, this.ActualHeight / 2);
			double radius = this.Radius.GetPixels(Math.Min(center.X, center.Y)) * this.SwitchRadiusRatio;

			//Draw the content
			Pen drawPen = null;
			if (this.RenderedFocused && this.FocusBrush != null) { drawPen = new Pen(this.FocusBrush, this.FocusExtent.GetPixels(radius)); }
			drawingContext.DrawGeometry(this.BaseBackground, drawPen, new EllipseGeometry(center, radius, radius));
			drawingContext.DrawGeometry(this.BaseAccentBrush, null, GeometryHelper.CreateGeometry(new CircleInfo(center, radius * 0.95)));
			Brush brush = this.BallBrush;
			SolidColorBrush scb = brush as SolidColorBrush;
			if (scb != null) {
				if (this.IsSwitchEffectEnabled) {
					RadialGradientBrush rgb = new RadialGradientBrush();
					rgb.GradientOrigin = new Point(0.375, 0.333);
					rgb.GradientStops.Add(new GradientStop(Colors.White, 0));
					rgb.GradientStops.Add(new GradientStop(scb.Color, 0.75));
					brush = rgb;
				} else {
					brush = scb;
				}
			}
			drawingContext.DrawGeometry(brush, null, new EllipseGeometry(center, radius * 0.6, radius * 0.6));
			if (this.SwitchType == ToggleSwitchType.Circular) {
				double top = radius * 0.55 * this.SwitchOffset;
				double r = radius * 0.8;
				double radiusX = r / 2;
				double radiusY = 0;
				Rect ballRect = new Rect(center.X - (r / 2), center.Y + top - (r / 2), r, r);
				Rect shaftBaseRect = new Rect(center.X - (radiusX / 2), center.Y - (radiusY / 2), radiusX, radiusY);
				PathFigure shaftFigure = null;
				if (top > 0) {
					shaftFigure = new PathFigure() {
						StartPoint = new Point(shaftBaseRect.Right, center.Y + top),
					};
					shaftFigure.Segments.Add(new LineSegment(new Point(shaftBaseRect.Left, center.Y + top), true));
					shaftFigure.Segments.Add(new LineSegment(shaftBaseRect.TopLeft, true));
					shaftFigure.Segments.Add(new ArcSegment(shaftBaseRect.TopRight, new Size(r / 3, r / 3), 0, false, SweepDirection.Clockwise, true));
					shaftFigure.IsClosed = true;
				} else if (top < 0) {
					shaftFigure = new PathFigure() {
						StartPoint = new Point(shaftBaseRect.Left, center.Y + top),
					};
					shaftFigure.Segments.Add(new LineSegment(new Point(shaftBaseRect.Right, center.Y + top), true));
					shaftFigure.Segments.Add(new LineSegment(shaftBaseRect.BottomRight, true));
					shaftFigure.Segments.Add(new ArcSegment(shaftBaseRect.BottomLeft, new Size(r / 3, r / 3), 0, false, SweepDirection.Clockwise, true));
					shaftFigure.IsClosed = true;
				}
				if (shaftFigure != null) {
					brush = this.ShaftBrush;
					scb = brush as SolidColorBrush;
					if (this.IsSwitchEffectEnabled && scb != null) {
						LinearGradientBrush lgb = new LinearGradientBrush();
						lgb.StartPoint = new Point(0, 1);
						lgb.EndPoint = new Point(1, 1);
						if (top > 0) {
							lgb.GradientStops.Add(new GradientStop(scb.Color, 0));
							lgb.GradientStops.Add(new GradientStop(Colors.White, 0.333));
							lgb.GradientStops.Add(new GradientStop(scb.Color, 1));
						} else {
							lgb.GradientStops.Add(new GradientStop(Colors.White, 0));
							lgb.GradientStops.Add(new GradientStop(scb.Color, 0.3));
							lgb.GradientStops.Add(new GradientStop(ColorHelper.Darken(scb.Color, 2f), 1));
						}
						brush = lgb;
					}
					drawingContext.DrawGeometry(brush, null, new PathGeometry(new PathFigure[] { shaftFigure }));
				}
				brush = this.TipBrush;
				scb = brush as SolidColorBrush;
				if (this.IsSwitchEffectEnabled && scb != null) {
					double t = (this.SwitchOffset + 1) / 2;
					RadialGradientBrush rgb = new RadialGradientBrush();
					rgb.GradientOrigin = new Point(0.35 + (t * 0.05), 0.1 + (t * 0.2));
					rgb.GradientStops.Add(new GradientStop(Color.FromArgb(255, 255, 255, 255), 0));
					rgb.GradientStops.Add(new GradientStop(scb.Color, 0.812));
					brush = rgb;
				}
				drawingContext.DrawGeometry(brush, null, new EllipseGeometry(ballRect));
			} else if (this.SwitchType == ToggleSwitchType.Flat) {
				double top = radius * 0.7 * this.SwitchOffset;
				double w = radius * 0.7;
				double h = w * 0.4;
				Rect ballRect = new Rect(center.X - w / 2, center.Y + top - h / 2, w, h);
				Rect shaftBaseRect = new Rect(center.X - w / 4, center.Y - h / 4, w / 2, h / 2);
				PathFigure shaftFigure = null;
				if (top < 0) {
					shaftFigure = new PathFigure() {
						StartPoint = ballRect.BottomLeft,
					};
					shaftFigure.Segments.Add(new LineSegment(ballRect.BottomRight, true));
					shaftFigure.Segments.Add(new LineSegment(shaftBaseRect.BottomRight, true));
					shaftFigure.Segments.Add(new LineSegment(shaftBaseRect.BottomLeft, true));
					shaftFigure.IsClosed = true;
				} else if (top > 0) {
					shaftFigure = new PathFigure() {
						StartPoint = ballRect.TopRight,
					};
					shaftFigure.Segments.Add(new LineSegment(ballRect.TopLeft, true));
					shaftFigure.Segments.Add(new LineSegment(shaftBaseRect.TopLeft, true));
					shaftFigure.Segments.Add(new LineSegment(shaftBaseRect.TopRight, true));
					shaftFigure.IsClosed = true;
				}
				if (shaftFigure != null) {
					brush = this.ShaftBrush;
					scb = brush as SolidColorBrush;
					if (this.IsSwitchEffectEnabled && scb != null) {
						LinearGradientBrush lgb = new LinearGradientBrush();
						lgb.StartPoint = new Point(-0.188, 0.985);
						lgb.EndPoint = new Point(1.23, 0.833);
						lgb.GradientStops.Add(new GradientStop(ColorHelper.Darken(scb.Color, 2f), 0.491));
						lgb.GradientStops.Add(new GradientStop(ColorHelper.Lighten(scb.Color, 2f), 0));
						brush = lgb;
					}
					drawingContext.DrawGeometry(brush, null, new PathGeometry(new PathFigure[] { shaftFigure }));
				}
				brush = this.TipBrush;
				scb = brush as SolidColorBrush;
				if (this.IsSwitchEffectEnabled && scb != null) {
					LinearGradientBrush lgb = new LinearGradientBrush();
					lgb.StartPoint = new Point(-0.188, 0.985);
					lgb.EndPoint = new Point(1.23, 0.833);
					lgb.GradientStops.Add(new GradientStop(ColorHelper.Darken(scb.Color, 2f), 0));
					lgb.GradientStops.Add(new GradientStop(ColorHelper.Lighten(scb.Color, 2f), 0.491));
					brush = lgb;
				}
				drawingContext.DrawGeometry(brush, null, new RectangleGeometry(ballRect));
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="Brush"/> that is used to render the switch shaft.
		/// </summary>
		public Brush ShaftBrush {
			get { return (Brush)this.GetValue(ToggleSwitch.ShaftBrushProperty); }
			set { this.SetValue(ToggleSwitch.ShaftBrushProperty, value); }
		}

		/// <summary>
		/// Gets or sets the time it takes for the switch to move to its new position.
		/// </summary>
		public Duration SwitchInterval {
			get { return (Duration)this.GetValue(ToggleSwitch.SwitchIntervalProperty); }
			set { this.SetValue(ToggleSwitch.SwitchIntervalProperty, value); }
		}

		/// <summary>
		/// Gets or sets the ratio of the radius of the switch to the radius of the gauge.
		/// </summary>
		public double SwitchRadiusRatio {
			get { return (double)this.GetValue(ToggleSwitch.SwitchRadiusRatioProperty); }
			set { this.SetValue(ToggleSwitch.SwitchRadiusRatioProperty, value); }
		}

		/// <summary>
		/// Gets or sets the switch offset.
		/// </summary>
		protected double SwitchOffset {
			get { return (double)this.GetValue(ToggleSwitch.SwitchOffsetProperty); }
			set { this.SetValue(ToggleSwitch.SwitchOffsetProperty, value); }
		}

		/// <summary>
		/// Specifies the type for the toggle switch.
		/// </summary>
		public ToggleSwitchType SwitchType {
			get { return (ToggleSwitchType)this.GetValue(ToggleSwitch.SwitchTypeProperty); }
			set { this.SetValue(ToggleSwitch.SwitchTypeProperty, value); }
		}

		/// <summary>
		/// Gets or sets the <see cref="Brush"/> that is used to render the switch tip.
		/// </summary>
		public Brush TipBrush {
			get { return (Brush)this.GetValue(ToggleSwitch.TipBrushProperty); }
			set { this.SetValue(ToggleSwitch.TipBrushProperty, value); }
		}

		/// <summary>
		/// Updates the switch offset.
		/// </summary>
		protected virtual void UpdateSwitchOffset() {
			double offset;
			bool? isChecked = this.IsChecked;
			if (isChecked == true) {
				offset = -1;
			} else if (isChecked == null) {
				offset = -0.3;
			} else {
				offset = 1;
			}
			if (this.switchStoryboard != null) {
				this.switchStoryboard.Children.Clear();
			} else {
				this.switchStoryboard = new Storyboard();
			}

			if (this.IsInitialized) {
				DoubleAnimation da = new DoubleAnimation();
				da.To = offset;
				da.Duration = this.SwitchInterval;
				Storyboard.SetTargetProperty(da, new PropertyPath(ToggleSwitch.SwitchOffsetProperty));
				this.switchStoryboard.Children.Add(da);
				this.switchStoryboard.Begin(this, HandoffBehavior.SnapshotAndReplace, true);
			} else {
				this.BeginAnimation(ToggleSwitch.SwitchOffsetProperty, null);
				this.SwitchOffset = offset;
			}
		}
	}
}
