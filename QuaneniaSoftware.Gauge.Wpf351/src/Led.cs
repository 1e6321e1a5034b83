using QuaneniaSoftware.Windows.Controls.Gauge.Automation.Peers;
using QuaneniaSoftware.Windows.Controls.Gauge.Primitives;
using QuaneniaSoftware.Windows.Data;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace QuaneniaSoftware.Windows.Controls.Gauge {

	public class Led : CircularGaugeBase {
		private Storyboard flashStoryboard;

		/// <summary>Identifies the LedStateChanged routed event.</summary>
		public static readonly RoutedEvent LedStateChangedEvent = EventManager.RegisterRoutedEvent("LedStateChanged", RoutingStrategy.Bubble, typeof(EventHandler<LedStatePropertyChangedRoutedEventArgs>), typeof(Led));

		/// <summary>Identifies the BlinkInterval dependency property.</summary>
		public static readonly DependencyProperty BlinkIntervalProperty = DependencyProperty.Register(nameof(BlinkInterval), typeof(Duration), typeof(Led), new FrameworkPropertyMetadata(new Duration(TimeSpan.FromMilliseconds(500)), FrameworkPropertyMetadataOptions.AffectsRender, OnBlinkIntervalPropertyChanged), ValidationHelper.ValidateDurationIsPositiveTimeSpan);

		[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "IsLed")]
		public static readonly DependencyProperty IsLedEffectEnabledProperty = DependencyProperty.Register(nameof(IsLedEffectEnabled), typeof(bool), typeof(GaugeBase), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>Identifies the LedBackground dependency property.</summary>
		public static readonly DependencyProperty LedBackgroundProperty = DependencyProperty.Register(nameof(LedBackground), typeof(Brush), typeof(Led), new FrameworkPropertyMetadata(Brushes.DarkGray, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>Identifies the LedBorderBrush dependency property.</summary>
		public static readonly DependencyProperty LedBorderBrushProperty = DependencyProperty.Register(nameof(LedBorderBrush), typeof(Brush), typeof(Led), new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>Identifies the LedBorderThickness dependency property.</summary>
		public static readonly DependencyProperty LedBorderThicknessProperty = DependencyProperty.Register(nameof(LedBorderThickness), typeof(double), typeof(Led), new FrameworkPropertyMetadata(1.0d, FrameworkPropertyMetadataOptions.AffectsRender), ValidationHelper.ValidateDoubleIsPositive);

		/// <summary>Identifies the LedForeground dependency property.</summary>
		public static readonly DependencyProperty LedForegroundProperty = DependencyProperty.Register(nameof(LedForeground), typeof(Brush), typeof(Led), new FrameworkPropertyMetadata(Brushes.DarkRed, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>Identifies the LedGeometry dependency property.</summary>
		public static readonly DependencyProperty LedGeometryProperty = DependencyProperty.Register(nameof(LedGeometry), typeof(Geometry), typeof(Led), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>Identifies the LedOpacity dependency property.</summary>
		protected static readonly DependencyProperty LedOpacityProperty = DependencyProperty.Register(nameof(LedOpacity), typeof(double), typeof(Led), new FrameworkPropertyMetadata(1.0d, FrameworkPropertyMetadataOptions.AffectsRender), (v) => ValidationHelper.ValidateDoubleIsBetweenInclusive(v, 0, 1));

		/// <summary>Identifies the LedRadiusRatio dependency property.</summary>
		public static readonly DependencyProperty LedRadiusRatioProperty = DependencyProperty.Register(nameof(LedRadiusRatio), typeof(double), typeof(Led), new FrameworkPropertyMetadata(0.5d, FrameworkPropertyMetadataOptions.AffectsRender), (v) => ValidationHelper.ValidateDoubleIsBetweenInclusive(v, 0, 1));

		/// <summary>Identifies the LedState dependency property.</summary>
		public static readonly DependencyProperty LedStateProperty = DependencyProperty.Register(nameof(LedState), typeof(LedState), typeof(Led), new FrameworkPropertyMetadata(LedState.On, OnLedStatePropertyChanged));

		/// <summary>Identifies the LedType dependency property.</summary>
		public static readonly DependencyProperty LedTypeProperty = DependencyProperty.Register(nameof(LedType), typeof(LedType), typeof(Led), new FrameworkPropertyMetadata(LedType.Circle, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>Identifies the LedOffOpacity dependency property.</summary>
		public static readonly DependencyProperty LedOffOpacityProperty = DependencyProperty.Register(nameof(LedOffOpacity), typeof(double), typeof(Led), new FrameworkPropertyMetadata(0.4d, OnLedOpacityPropertyChanged), (v) => ValidationHelper.ValidateDoubleIsBetweenInclusive(v, 0, 1));

		/// <summary>Identifies the LedOnOpacity dependency property.</summary>
		public static readonly DependencyProperty LedOnOpacityProperty = DependencyProperty.Register(nameof(LedOnOpacity), typeof(double), typeof(Led), new FrameworkPropertyMetadata(1.0d, OnLedOpacityPropertyChanged), (v) => ValidationHelper.ValidateDoubleIsBetweenInclusive(v, 0, 1));

		/// <summary>Occurs when the LedState property is changed.</summary>
		[Description("Occurs when the LedState property is changed.")]
		public event EventHandler<LedStatePropertyChangedRoutedEventArgs> LedStateChanged {
			add {
				AddHandler(LedStateChangedEvent, value);
			}
			remove {
				RemoveHandler(LedStateChangedEvent, value);
			}
		}

		/// <summary>
		/// Initializes the <see cref="Led"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
		static Led() {
			// Override the CircularGaugeBase BackgroundTypeProperty dependency property's default metadata
			BackgroundTypeProperty.OverrideMetadata(typeof(Led), new FrameworkPropertyMetadata(CircularBackgroundType.None, FrameworkPropertyMetadataOptions.AffectsRender));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Led"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public Led() {
			UpdateLedOpacity();
		}

		/// <summary>
		/// Called when the <see cref="BlinkInterval"/> property is changed.
		/// </summary>
		/// <param name="d">The object on which the property changed.</param>
		/// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
		private static void OnBlinkIntervalPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			if (d is Led led) led.UpdateLedOpacity();
		}

		private static void OnLedOpacityPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			// Update the LED's opacity
			if (d is Led led) led.UpdateLedOpacity();
		}

		/// <summary>
		/// Called when the <see cref="LedState"/> property is changed.
		/// </summary>
		/// <param name="d">The object on which the property changed.</param>
		/// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
		private static void OnLedStatePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			if (d is Led led) {
				// Update the LED's opacity
				led.UpdateLedOpacity();

				// Raise the LedStateChanged event
				led.OnLedStateChanged((LedState)e.OldValue, (LedState)e.NewValue);

				// Invalidate the LED's automation peer, if it exists
				if (UIElementAutomationPeer.FromElement(led) is LedAutomationPeer ledAutomationPeer)
					ledAutomationPeer.LedState_RaiseValueChangedEvent((LedState)e.OldValue, (LedState)e.NewValue);
			}
		}

		/// <summary>
		/// Gets or sets how long a single blink last from the start of one LedState.On or LedState.Off pulse to the end, and includes the time taken to fade out and fade in.
		/// </summary>
		/// <value>The interval between pulses.</value>
		public Duration BlinkInterval {
			get => (Duration)GetValue(BlinkIntervalProperty);
			set => SetValue(BlinkIntervalProperty, value);
		}

		/// <summary>
		/// Gets or sets a value indicating whether the LED visual effects are enabled.
		/// </summary>
		/// <value><c>true</c> if the LED visual effects are enabled; otherwise, <c>false</c>.</value>
		[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "IsLed")]
		public bool IsLedEffectEnabled {
			get => (bool)GetValue(IsLedEffectEnabledProperty);
			set => SetValue(IsLedEffectEnabledProperty, value);
		}

		/// <summary>
		/// Gets or sets the LED background.
		/// </summary>
		/// <value>The LED background.</value>
		public Brush LedBackground {
			get => (Brush)GetValue(LedBackgroundProperty);
			set => SetValue(LedBackgroundProperty, value);
		}

		/// <summary>
		/// Gets or sets the LED border brush.
		/// </summary>
		/// <value>The LED border brush.</value>
		public Brush LedBorderBrush {
			get => (Brush)GetValue(LedBorderBrushProperty);
			set => SetValue(LedBorderBrushProperty, value);
		}

		/// <summary>
		/// Gets or sets the LED border thickness.
		/// </summary>
		/// <value>The LED border thickness.</value>
		public double LedBorderThickness {
			get => (double)GetValue(LedBorderThicknessProperty);
			set => SetValue(LedBorderThicknessProperty, value);
		}

		/// <summary>
		/// Gets or sets the LED foreground.
		/// </summary>
		/// <value>The LED foreground.</value>
		public Brush LedForeground {
			get => (Brush)GetValue(LedForegroundProperty);
			set => SetValue(LedForegroundProperty, value);
		}

		/// <summary>
		/// Gets or sets geometry to render for the LED when the <see cref="LedType"/> is set to <see cref="LedType.CustomGeometry"/>.
		/// </summary>
		/// <value>The geometry to render for the LED.</value>
		public Geometry LedGeometry {
			get => (Geometry)GetValue(LedGeometryProperty);
			set => SetValue(LedGeometryProperty, value);
		}

		/// <summary>
		/// Gets or sets the opacity to apply to the whole visual tree when the <see cref="LedState"/> is set to <see cref="LedState.Off"/>.
		/// </summary>
		/// <value>The opacity to apply to the whole visual tree.</value>
		public double LedOffOpacity {
			get => (double)GetValue(LedOffOpacityProperty);
			set => SetValue(LedOffOpacityProperty, value);
		}

		/// <summary>
		/// Gets or sets the opacity to apply to the whole visual tree when the <see cref="LedState"/> is set to <see cref="LedState.On"/>.
		/// </summary>
		/// <value>The opacity to apply to the whole visual tree.</value>
		public double LedOnOpacity {
			get => (double)GetValue(LedOnOpacityProperty);
			set => SetValue(LedOnOpacityProperty, value);
		}

		/// <summary>
		/// Gets or sets the LED opacity.
		/// </summary>
		/// <value>The LED opacity.</value>
		protected double LedOpacity {
			get => (double)GetValue(LedOpacityProperty);
			set => SetValue(LedOpacityProperty, value);
		}

		/// <summary>
		/// Gets or sets the radius ratio of the LED within the <see cref="CircularGaugeBase.Radius"/> property value.
		/// </summary>
		/// <value>The radius ratio of the LED within the <see cref="CircularGaugeBase.Radius"/> property value.</value>
		public double LedRadiusRatio {
			get => (double)GetValue(LedRadiusRatioProperty);
			set => SetValue(LedRadiusRatioProperty, value);
		}

		/// <summary>
		/// Gets or sets the state of the LED.
		/// </summary>
		/// <value>The state of the LED.</value>
		public LedState LedState {
			get => (LedState)GetValue(LedStateProperty);
			set => SetValue(LedStateProperty, value);
		}

		/// <summary>
		/// Gets or sets the type of LED.
		/// </summary>
		/// <value>The type of LED.</value>
		public LedType LedType {
			get => (LedType)GetValue(LedTypeProperty);
			set => SetValue(LedTypeProperty, value);
		}

		/// <summary>
		/// Creates the appropriate <see cref="AutomationPeer"/> for this control as part of the WPF infrastructure.
		/// </summary>
		/// <returns>The <see cref="AutomationPeer"/> for this control.</returns>
		protected override AutomationPeer OnCreateAutomationPeer() => new LedAutomationPeer(this);

		/// <summary>
		/// Invoked when the <see cref="LedState"/> property is changed.
		/// </summary>
		/// <param name="oldValue">The old value of the property.</param>
		/// <param name="newValue">The new value of the property.</param>
		protected virtual void OnLedStateChanged(LedState oldValue, LedState newValue) {
			var eventArgs = new LedStatePropertyChangedRoutedEventArgs(LedStateChangedEvent, oldValue, newValue);
			eventArgs.Source = this;
			RaiseEvent(eventArgs);
		}

		/// <summary>When overridden in a derived class, participates in rendering operations that are directed by the layout system. The rendering instructions for this element are not used directly when this method is invoked, and are instead preserved and re-used for each render operation.</summary>
		/// <param name="drawingContext">The drawing instructions for a specific element. This context is provided to the layout system.</param>
		protected override void OnRender(DrawingContext drawingContext) {
			base.OnRender(drawingContext);
			RenderLed(drawingContext);
		}

		/// <summary>
		/// Renders the LED.
		/// </summary>
		/// <param name="drawingContext">The <see cref="DrawingContext"/> to render into.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		protected virtual void RenderLed(DrawingContext drawingContext) {
			if (drawingContext == null)
				throw new ArgumentNullException(nameof(drawingContext));

			var center = new Point(ActualWidth / 2, ActualHeight / 2);
			var radius = Radius.GetPixels(Math.Min(ActualWidth / 2, ActualHeight / 2));
			var LedRadius = radius * LedRadiusRatio;

			// Initialize the foreground effect
			var isForegroundEffectEnabled = false;
			var effectColor = Colors.Transparent;
			var brush = LedForeground as SolidColorBrush;
			if (brush != null) {
				isForegroundEffectEnabled = IsLedEffectEnabled;
				effectColor = brush.Color;
			}

			// Initialize the background effect
			var isBackgroundEffectEnabled = false;
			var backgroundEffectColor = Colors.Transparent;
			brush = LedBackground as SolidColorBrush;
			if (brush != null) {
				isBackgroundEffectEnabled = IsLedEffectEnabled;
				backgroundEffectColor = brush.Color;
			}

			// Create LED geometry
			var bounds = new Rect(center.X - LedRadius, center.Y - LedRadius, 2 * LedRadius, 2 * LedRadius);

			Geometry geometry = null;
			switch (LedType) {
				case LedType.ArrowDown:
					geometry = GeometryEngine.CreateArrowGeometry(center, LedRadius, ArrowDirection.Down);
					break;

				case LedType.ArrowLeft:
					geometry = GeometryEngine.CreateArrowGeometry(center, LedRadius, ArrowDirection.Left);
					break;

				case LedType.ArrowRight:
					geometry = GeometryEngine.CreateArrowGeometry(center, LedRadius, ArrowDirection.Right);
					break;

				case LedType.ArrowUp:
					geometry = GeometryEngine.CreateArrowGeometry(center, LedRadius, ArrowDirection.Up);
					break;

				case LedType.Circle:
					geometry = new EllipseGeometry(center, LedRadius, LedRadius);
					break;

				case LedType.ClippedRectangle:
					geometry = GeometryEngine.CreateRectangleGeometry(center, LedRadius, LedRadius * 0.3, LedRadius * 0.3, true);
					break;

				case LedType.CustomGeometry:
					geometry = LedGeometry;
					if (geometry != null) {
						// Scale and center the custom geometry within the LED bounds
						var geometryBounds = geometry.Bounds;
						var offsetX = bounds.Left + bounds.Width / 2 - (geometryBounds.Left + geometryBounds.Width / 2);
						var offsetY = bounds.Top + bounds.Height / 2 - (geometryBounds.Top + geometryBounds.Height / 2);
						var scaleX = LedRadius * 2 / geometryBounds.Width;
						var scaleY = LedRadius * 2 / geometryBounds.Height;

						var geometryGroup = new GeometryGroup();
						geometryGroup.Children.Add(geometry);
						geometry = geometryGroup;

						var transformGroup = new TransformGroup();
						transformGroup.Children.Add(new ScaleTransform(scaleX, scaleY, geometryBounds.Left + geometryBounds.Width / 2, geometryBounds.Top + geometryBounds.Height / 2));
						transformGroup.Children.Add(new TranslateTransform(offsetX, offsetY));
						geometry.Transform = transformGroup;
					}
					break;

				case LedType.Diamond:
					geometry = GeometryEngine.CreateDiamondGeometry(bounds);
					break;

				case LedType.Fan:
					geometry = GeometryEngine.CreateFanGeometry(center, LedRadius);
					break;

				case LedType.Rectangle:
					geometry = GeometryEngine.CreateRectangleGeometry(center, LedRadius, 0, 0, false);
					break;

				case LedType.RoundedRectangle:
					geometry = GeometryEngine.CreateRectangleGeometry(center, LedRadius, LedRadius * 0.3, LedRadius * 0.3, false);
					break;

				case LedType.Semicircular:
					geometry = GeometryEngine.CreateSemicircularGeometry(center, LedRadius);
					break;

				case LedType.SwordBluntDown:
					geometry = GeometryEngine.CreateSwordGeometry(center, LedRadius, SwordModifier.Blunt, ArrowDirection.Down);
					break;

				case LedType.SwordBluntLeft:
					geometry = GeometryEngine.CreateSwordGeometry(center, LedRadius, SwordModifier.Blunt, ArrowDirection.Left);
					break;

				case LedType.SwordBluntRight:
					geometry = GeometryEngine.CreateSwordGeometry(center, LedRadius, SwordModifier.Blunt, ArrowDirection.Right);
					break;

				case LedType.SwordBluntUp:
					geometry = GeometryEngine.CreateSwordGeometry(center, LedRadius, SwordModifier.Blunt, ArrowDirection.Up);
					break;

				case LedType.SwordSharpDown:
					geometry = GeometryEngine.CreateSwordGeometry(center, LedRadius, SwordModifier.Sharp, ArrowDirection.Down);
					break;

				case LedType.SwordSharpLeft:
					geometry = GeometryEngine.CreateSwordGeometry(center, LedRadius, SwordModifier.Sharp, ArrowDirection.Left);
					break;

				case LedType.SwordSharpRight:
					geometry = GeometryEngine.CreateSwordGeometry(center, LedRadius, SwordModifier.Sharp, ArrowDirection.Right);
					break;

				case LedType.SwordSharpUp:
					geometry = GeometryEngine.CreateSwordGeometry(center, LedRadius, SwordModifier.Sharp, ArrowDirection.Up);
					break;

				case LedType.TeardropDown:
					geometry = GeometryEngine.CreateTeardropGeometry(center, LedRadius, ArrowDirection.Down);
					break;

				case LedType.TeardropLeft:
					geometry = GeometryEngine.CreateTeardropGeometry(center, LedRadius, ArrowDirection.Left);
					break;

				case LedType.TeardropRight:
					geometry = GeometryEngine.CreateTeardropGeometry(center, LedRadius, ArrowDirection.Right);
					break;

				case LedType.TeardropUp:
					geometry = GeometryEngine.CreateTeardropGeometry(center, LedRadius, ArrowDirection.Up);
					break;

				case LedType.TriangleBluntDown:
					geometry = GeometryEngine.CreateTriangleGeometry(center, LedRadius, SwordModifier.Blunt, ArrowDirection.Down);
					break;

				case LedType.TriangleBluntLeft:
					geometry = GeometryEngine.CreateTriangleGeometry(center, LedRadius, SwordModifier.Blunt, ArrowDirection.Left);
					break;

				case LedType.TriangleBluntRight:
					geometry = GeometryEngine.CreateTriangleGeometry(center, LedRadius, SwordModifier.Blunt, ArrowDirection.Right);
					break;

				case LedType.TriangleBluntUp:
					geometry = GeometryEngine.CreateTriangleGeometry(center, LedRadius, SwordModifier.Blunt, ArrowDirection.Up);
					break;

				case LedType.TriangleSharpDown:
					geometry = GeometryEngine.CreateTriangleGeometry(center, LedRadius, SwordModifier.Sharp, ArrowDirection.Down);
					break;

				case LedType.TriangleSharpLeft:
					geometry = GeometryEngine.CreateTriangleGeometry(center, LedRadius, SwordModifier.Sharp, ArrowDirection.Left);
					break;

				case LedType.TriangleSharpRight:
					geometry = GeometryEngine.CreateTriangleGeometry(center, LedRadius, SwordModifier.Sharp, ArrowDirection.Right);
					break;

				case LedType.TriangleSharpUp:
					geometry = GeometryEngine.CreateTriangleGeometry(center, LedRadius, SwordModifier.Sharp, ArrowDirection.Up);
					break;
			}

			// Create the border pen
			Pen brushPen = null;
			if ((LedBorderBrush != null) && (LedBorderThickness > 0))
				brushPen = new Pen(LedBorderBrush, LedBorderThickness);

			// Render LED background
			Brush ledBrush;
			if (isBackgroundEffectEnabled) {
				// Provide a default shine gradient
				var gradient = new RadialGradientBrush();
				gradient.GradientOrigin = gradient.Center = new Point(0.5, 0.5);
				gradient.RadiusX = gradient.RadiusY = 0.6;
				gradient.GradientStops.Add(new GradientStop(ColorHelper.ModColor(backgroundEffectColor, 2.00f), 0.0));
				gradient.GradientStops.Add(new GradientStop(ColorHelper.ModColor(backgroundEffectColor, 1.00f), 0.65));
				gradient.GradientStops.Add(new GradientStop(Colors.Black, 1.0));
				ledBrush = gradient;
			}
			else {
				ledBrush = LedBackground;
			}
			drawingContext.DrawGeometry(ledBrush, brushPen, geometry);

			// Render LED foreground
			if (isForegroundEffectEnabled) {
				// Provide a default shine gradient
				var gradient = new RadialGradientBrush();
				gradient.GradientOrigin = gradient.Center = new Point(0.5, 0.5);
				gradient.RadiusX = gradient.RadiusY = 0.6;
				gradient.GradientStops.Add(new GradientStop(ColorHelper.ModColor(effectColor, 2.00f), 0.0));
				gradient.GradientStops.Add(new GradientStop(ColorHelper.ModColor(effectColor, 1.00f), 0.65));
				gradient.GradientStops.Add(new GradientStop(Colors.Black, 1.0));
				ledBrush = gradient;
			}
			else {
				ledBrush = LedForeground;
			}

			drawingContext.PushOpacity(LedOpacity);
			try {
				drawingContext.DrawGeometry(ledBrush, brushPen, geometry);
			}
			finally {
				drawingContext.Pop();
			}
		}

		/// <summary>
		/// Updates the LEDs's opacity.
		/// </summary>
		protected virtual void UpdateLedOpacity() {
			// Check for an existing storyboard
			if (flashStoryboard != null) flashStoryboard.Children.Clear();
			else flashStoryboard = new Storyboard();

			// Set up the storyboard based on the LedState
			DoubleAnimation opacityAnimation;
			if (IsInitialized) {
				double blinkIntervalMilliseconds = 0;
				if (BlinkInterval.HasTimeSpan) blinkIntervalMilliseconds = BlinkInterval.TimeSpan.TotalMilliseconds;
				Duration crossFade = new Duration(TimeSpan.FromMilliseconds(Math.Max(blinkIntervalMilliseconds * 0.2, 50d)));

				switch (LedState) {
					case LedState.On:
							opacityAnimation = new DoubleAnimation();
							opacityAnimation.To = LedOnOpacity;
							opacityAnimation.Duration = crossFade;
							Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(LedOpacityProperty));
							flashStoryboard.Children.Add(opacityAnimation);
							flashStoryboard.ClearValue(Timeline.DurationProperty);
							flashStoryboard.ClearValue(Timeline.RepeatBehaviorProperty);
							break;

					case LedState.Off:
							opacityAnimation = new DoubleAnimation();
							opacityAnimation.To = LedOffOpacity;
							opacityAnimation.Duration = crossFade;
							Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(LedOpacityProperty));
							flashStoryboard.Children.Add(opacityAnimation);
							flashStoryboard.ClearValue(Timeline.DurationProperty);
							flashStoryboard.ClearValue(Timeline.RepeatBehaviorProperty);
							break;

					case LedState.Flashing:
						opacityAnimation = new DoubleAnimation();
						opacityAnimation.To = LedOnOpacity;
						opacityAnimation.Duration = crossFade;
						Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(LedOpacityProperty));
						flashStoryboard.Children.Add(opacityAnimation);

						opacityAnimation = new DoubleAnimation();
						opacityAnimation.BeginTime = TimeSpan.FromMilliseconds(blinkIntervalMilliseconds);
						opacityAnimation.To = LedOffOpacity;
						opacityAnimation.Duration = crossFade;
						Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(LedOpacityProperty));
						flashStoryboard.Children.Add(opacityAnimation);

						flashStoryboard.Duration = new Duration(TimeSpan.FromMilliseconds(blinkIntervalMilliseconds * 2));
						flashStoryboard.RepeatBehavior = RepeatBehavior.Forever;
						break;
				}
				flashStoryboard.Begin(this, HandoffBehavior.SnapshotAndReplace, true);
			}
			else {
				// Set directly
				BeginAnimation(LedOpacityProperty, null);
				LedOpacity = LedState == LedState.On ? LedOnOpacity : LedOffOpacity;
			}
		}
	}
}
