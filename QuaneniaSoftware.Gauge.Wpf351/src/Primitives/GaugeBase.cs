namespace QuaneniaSoftware.Windows.Controls.Gauge.Primitives
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows;
	using System.Windows.Automation.Peers;
	using System.Windows.Controls;
	using System.Windows.Markup;
	using System.Windows.Media;
	using System.Windows.Media.Imaging;
	using System.Windows.Media.Effects;
	using System.Windows.Threading;
	using QuaneniaSoftware.Products;
	using QuaneniaSoftware.Products.Gauge;
	using QuaneniaSoftware.Windows;
	using QuaneniaSoftware.Windows.Controls.Gauge.Automation.Peers;
	using QuaneniaSoftware.Windows.Media;

	/// <summary>
	/// The abstract base class for gauge controls.
	/// </summary>
	[DesignTimeVisible(false)]
	[SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
	[ContentProperty("Items")]
	public abstract class GaugeBase : GaugeElement {
		private static readonly DependencyPropertyKey unitBaseXPropertyKey;
		private static readonly DependencyPropertyKey unitBaseYPropertyKey;

		// DependencyPropertys
		public static readonly DependencyProperty BackgroundProperty;
		public static readonly DependencyProperty IsBackgroundEffectEnabledProperty;
		public static readonly DependencyProperty IsRimEffectEnabledProperty;
		public static readonly DependencyProperty OriginProperty;
		public static readonly DependencyProperty RimBrushProperty;
		public static readonly DependencyProperty UnitBaseXProperty;
		public static readonly DependencyProperty UnitBaseYProperty;
		public static readonly DependencyProperty XProperty;
		public static readonly DependencyProperty YProperty;

		// Fields
		private LogicalChildrenCollection<UIElement> items;
		private QuaneniaLicenseToken licenseToken;
		
		/// <summary>
		/// Initializes static members of the <see cref="GaugeBase"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
		static GaugeBase() {
			unitBaseXPropertyKey = DependencyProperty.RegisterReadOnly("UnitBaseX", typeof(double), typeof(GaugeBase), new FrameworkPropertyMetadata((double)0));
			unitBaseYPropertyKey = DependencyProperty.RegisterReadOnly("UnitBaseY", typeof(double), typeof(GaugeBase), new FrameworkPropertyMetadata((double)0));

			ClipToBoundsProperty.OverrideMetadata(typeof(GaugeBase), new FrameworkPropertyMetadata(true));
			
			BackgroundProperty = Control.BackgroundProperty.AddOwner(typeof(GaugeBase), new FrameworkPropertyMetadata(Brushes.Gray, FrameworkPropertyMetadataOptions.AffectsRender));
			IsBackgroundEffectEnabledProperty = DependencyProperty.Register("IsBackgroundEffectEnabled", typeof(bool), typeof(GaugeBase), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));
			IsRimEffectEnabledProperty = DependencyProperty.Register("IsRimEffectEnabled", typeof(bool), typeof(GaugeBase), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));
			OriginProperty = DependencyProperty.RegisterAttached("Origin", typeof(CoordinateOrigin), typeof(GaugeBase), new FrameworkPropertyMetadata(CoordinateOrigin.Center, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender, delegate(DependencyObject owner, DependencyPropertyChangedEventArgs e) {
				UIElement element = owner as UIElement;
				if (element != null) {
					GaugeBase gaugeBase = VisualTreeHelperExtended.GetAncestor(element, typeof(GaugeBase)) as GaugeBase;
					if (gaugeBase != null)
						gaugeBase.InvalidateMeasure();
				}
			}));
			RimBrushProperty = DependencyProperty.Register("RimBrush", typeof(Brush), typeof(GaugeBase), new FrameworkPropertyMetadata(Brushes.DarkGray, FrameworkPropertyMetadataOptions.AffectsRender));
			UnitBaseXProperty = unitBaseXPropertyKey.DependencyProperty;
			UnitBaseYProperty = unitBaseYPropertyKey.DependencyProperty;
			XProperty = DependencyProperty.RegisterAttached("X", typeof(Unit), typeof(GaugeBase), new FrameworkPropertyMetadata(Unit.Pixel(0), FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender, delegate(DependencyObject owner, DependencyPropertyChangedEventArgs e) {
				UIElement element = owner as UIElement;
				if (element != null) {
					GaugeBase gaugeBase = VisualTreeHelperExtended.GetAncestor(element, typeof(GaugeBase)) as GaugeBase;
					if (gaugeBase != null)
						gaugeBase.InvalidateMeasure();
				}
			}));
			YProperty = DependencyProperty.RegisterAttached("Y", typeof(Unit), typeof(GaugeBase), new FrameworkPropertyMetadata(Unit.Pixel(0), FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender, delegate(DependencyObject owner, DependencyPropertyChangedEventArgs e) {
				UIElement element = owner as UIElement;
				if (element != null) {
					GaugeBase gaugeBase = VisualTreeHelperExtended.GetAncestor(element, typeof(GaugeBase)) as GaugeBase;
					if (gaugeBase != null)
						gaugeBase.InvalidateMeasure();
				}
			}));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GaugeBase"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected GaugeBase() {
			this.items = new LogicalChildrenCollection<System.Windows.UIElement>((ILogicalParent)this, true);
			AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(OnLoaded));
			AddHandler(FrameworkElement.UnloadedEvent, new RoutedEventHandler(OnUnloaded));
		}

		private void OnLoaded(object sender, RoutedEventArgs e) {
			licenseToken = new GaugeLicenseToken(this);
		}

		private void OnUnloaded(object sender, RoutedEventArgs e) {
			if (licenseToken != null) {
				licenseToken.Dispose();
				licenseToken = null;
			}
		}

		/// <summary>
		/// Arranges the content of the element.
		/// </summary>
		/// <param name="finalSize">The final area within the parent that this object should use to arrange itself and its children.</param>
		/// <returns>
		/// The actual size that is used after the element is arranged in layout.
		/// </returns>
		protected override Size ArrangeOverride(Size finalSize) {
			foreach (UIElement childElement in this.Items) {
				if (childElement != null)
					childElement.Arrange(new Rect(GetLocation(childElement, finalSize), childElement.DesiredSize));
			}
			return base.ArrangeOverride(finalSize);
		}

		/// <summary>
		/// Gets or sets the brush that fills this entire element.
		/// </summary>
		/// <value>A <see cref="Brush"/>.</value>
		public Brush Background {
			get { return (Brush) GetValue(BackgroundProperty); }
			set { SetValue(BackgroundProperty, value); }
		}

		/// <summary> 
		/// Returns the location of the child elements in the gauge. 
		/// </summary>
		/// <param name="element">The element to place.</param>
		/// <param name="size">The size of the space to arrange the child elements.</param>
		/// <returns>The location of the element.</returns>
		protected virtual Point GetLocation(UIElement element, Size size) {
			if (element == null)
				throw new ArgumentNullException("element");
				
			double width = size.Width / 2, height = size.Height / 2, x = 0, y = 0;
			CoordinateOrigin origin = GetOrigin(element);
			switch (origin) {
				case CoordinateOrigin.TopLeft: {
					break;
				}
				case CoordinateOrigin.TopRight: {
					x = size.Width;
					break;
				}
				case CoordinateOrigin.BottomLeft: {
					y = size.Height;
					break;
				}
				case CoordinateOrigin.BottomRight: {
					x = size.Width;
					y = size.Height;
					break;
				}
				case CoordinateOrigin.CenterTop: {
					x = width;
					break;
				}
				case CoordinateOrigin.CenterBottom: {
					x = width;
					y = size.Height;
					break;
				}
				case CoordinateOrigin.MiddleLeft: {
					y = height;
					break;
				}
				case CoordinateOrigin.MiddleRight: {
					x = size.Width;
					y = height;
					break;
				}
				default: {
					x = width;
					y = height;
					break;
				}
			}
			HorizontalAlignment horizontalAlignment = HorizontalAlignment.Center;
			VerticalAlignment verticalAlignment = VerticalAlignment.Center;
			FrameworkElement frameworkElement = element as FrameworkElement;
			if (frameworkElement != null) {
				horizontalAlignment = frameworkElement.HorizontalAlignment;
				verticalAlignment = frameworkElement.VerticalAlignment;
			}
			double actualWidth = 0;
			if (element.DesiredSize.Width != 0)
				actualWidth = element.DesiredSize.Width;
			else
				actualWidth = size.Width;
			double actualHeight = 0;
			if (element.DesiredSize.Height != 0)
				actualHeight = element.DesiredSize.Height;
			else
				actualHeight = size.Height;
			double offsetX = GetX(element).GetPixels(UnitBaseX);
			double offsetY = GetY(element).GetPixels(UnitBaseY);
			switch (horizontalAlignment) {
				case HorizontalAlignment.Left: {
					x = x + offsetX;
					break;
				}
				case HorizontalAlignment.Right: {
					x = x + offsetX - actualWidth;
					break;
				}
				default: {
					x = x + offsetX - actualWidth / 2;
					break;
				}
			}
			switch (verticalAlignment) {
				case VerticalAlignment.Top: {
					y = y + offsetY;
					break;
				}
				case VerticalAlignment.Bottom: {
					y = y + offsetY - actualHeight;
					break;
				}
				default: {
					y = y + offsetY - actualHeight / 2;
					break;
				}
			}
			return new Point(x, y);
		}

		/// <summary>
		/// Returns the coordinates of the corner of the element used to position the element within a gauge.
		/// </summary>
		/// <param name="obj">The <see cref="DependencyObject"/> from which the property value is read.</param>
		/// <returns>The <see cref="CoordinateOrigin"/> of the <see cref="DependencyObject"/>.</returns>
		[AttachedPropertyBrowsableForChildren(IncludeDescendants=true)]
		public static CoordinateOrigin GetOrigin(DependencyObject obj) {
			if (obj == null)
				throw new ArgumentNullException("obj");
			return (CoordinateOrigin)obj.GetValue(OriginProperty);
		}

		/// <summary>
		/// Returns the position along the x-axis in relation to the origin.
		/// </summary>
		/// <param name="obj">The <see cref="DependencyObject"/> from which the property value is read.</param>
		/// <returns>The position of the element along the x-axis in relation to the origin.</returns>
		[AttachedPropertyBrowsableForChildren(IncludeDescendants=true)]
		public static Unit GetX(DependencyObject obj) {
			if (obj == null)
				throw new ArgumentNullException("obj");
			return (Unit)obj.GetValue(XProperty);
		}

		/// <summary>
		/// Returns the position along the y-axis in relation to the origin.
		/// </summary>
		/// <param name="obj">The <see cref="DependencyObject"/> from which the property value is read.</param>
		/// <returns>The <see cref="Unit"/> of the <see cref="DependencyObject"/>.</returns>
		[AttachedPropertyBrowsableForChildren(IncludeDescendants=true)]
		public static Unit GetY(DependencyObject obj) {
			if (obj == null)
				throw new ArgumentNullException("obj");
			return (Unit)obj.GetValue(YProperty);
		}

		/// <summary>
		/// Gets or sets whether the background effect should be rendered.
		/// </summary>
		/// <value>
		/// <b>true</b> if the background effect should be rendered; otherwise, <b>false</b>.
		/// </value>
		public bool IsBackgroundEffectEnabled {
			get { return (bool) GetValue(IsBackgroundEffectEnabledProperty); }
			set { SetValue(IsBackgroundEffectEnabledProperty, value); }
		}

		/// <summary>
		/// Gets or sets whether the rim effect should be rendered.
		/// </summary>
		/// <value>
		/// <b>true</b> if the rim effect should be rendered; otherwise, <b>false</b>.
		/// </value>
		public bool IsRimEffectEnabled {
			get { return (bool) GetValue(IsRimEffectEnabledProperty); }
			set { SetValue(IsRimEffectEnabledProperty, value); }
		}

		/// <summary>
		/// Gets the collection of UIElements in the GaugeBase.
		/// </summary>
		/// <value>A <see cref=" LogicalChildrenCollection"/> containing the UIElements in the GaugeBase.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public LogicalChildrenCollection<UIElement> Items {
			get { return this.items; }
		}

		/// <summary>
		/// Returns an enumerator that can be used to iterate through the logical child elements of this element.
		/// </summary>
		protected override IEnumerator LogicalChildren {
			get { return LogicalTreeHelperExtended.Merge(base.LogicalChildren, this.Items); }
		}

		/// <summary>
		/// When overridden in a derived class, participates in rendering operations that are directed by the layout system.
		/// </summary>
		/// <param name="availableSize">The available size that parent can give to the child. This is soft constraint.</param>
		/// <returns>
		/// The size that control desires to have given the available size.
		/// </returns>
		protected override Size MeasureOverride(Size availableSize) {
			foreach (UIElement childElement in this.Items) {
				if (childElement != null)
					childElement.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
			}
			return base.MeasureOverride(availableSize);
		}

		/// <summary>
		/// Creates <see cref="AutomationPeer"/> for participating in automation framework scenarios.
		/// </summary>
		/// <returns>An appropriate <see cref="AutomationPeer"/>.</returns>
		protected override AutomationPeer OnCreateAutomationPeer() {
			return new GaugeBaseAutomationPeer(this);
		}

		/// <summary>
		///  Raises the <see cref="UIElement.RenderSizeChanged"/> event, using the specified information as part of the eventual event data.
		/// </summary>
		/// <param name="sizeInfo">Details of the old and new size involved in the change.</param>
		protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo) {
			UpdateUnitBases();
			base.OnRenderSizeChanged(sizeInfo);
		}

		/// <summary>
		/// Gets or sets the <see cref="CoordinateOrigin"/> that defines the origin for drawing the GaugeBase.
		/// </summary>
		/// <value>The point that defines the origin for drawing the GaugeBase.</value>
		public CoordinateOrigin Origin {
			get { return (CoordinateOrigin)GetValue(OriginProperty); }
			set { SetValue(OriginProperty, value); }
		}

		/// <summary>
		/// Gets or sets the <see cref="Brush"/> that draws the rim of the GaugeBase.
		/// </summary>
		/// <value>A <see cref="Brush"/> that draws the rim of the GaugeBase.</value>
		public Brush RimBrush {
			get { return (Brush) GetValue(RimBrushProperty); }
			set { SetValue(RimBrushProperty, value); }
		}
		
		/// <summary>
		/// Sets the coordinates of the corner of the element used to position the element within
		/// the gauge.
		/// </summary>
		/// <param name="obj">The <see cref="DependencyObject"/> to which to write the attached property value.</param>
		/// <param name="value">The property value to set.</param>
		public static void SetOrigin(DependencyObject obj, CoordinateOrigin value) {
			if (obj == null)
				throw new ArgumentNullException("obj");
			obj.SetValue(OriginProperty, value);
		}

		/// <summary>
		/// Sets the position along the x-axis in relation to the origin.
		/// </summary>
		/// <param name="obj">The <see cref="DependencyObject"/> to which to write the attached property value.</param>
		/// <param name="value">The property value to set.</param>
		public static void SetX(DependencyObject obj, Unit value) {
			if (obj == null)
				throw new ArgumentNullException("obj");
			obj.SetValue(XProperty, value);
		}

		/// <summary>
		/// Sets the position along the y-axis in relation to the origin.
		/// </summary>
		/// <param name="obj">The <see cref="DependencyObject"/> to which to write the attached property value.</param>
		/// <param name="value">The property value to set.</param>
		public static void SetY(DependencyObject obj, Unit value) {
			if (obj == null)
				throw new ArgumentNullException("obj");
			obj.SetValue(YProperty, value);
		}

		/// <summary>
		/// Shows the about window for this Quanenia control.
		/// </summary>
		public void ShowAboutWindow() {
			if (licenseToken != null)
				licenseToken.ShowAboutWindow();
		}

		/// <summary>
		/// Gets a <see cref="BitmapSource"/> containing a snapshot of the rendered gauge.
		/// </summary>
		/// <param name="dpiX">The horizontal resolution of the returned bitmap in dots per inch.</param>
		/// <param name="dpiY">The vertical resolution of the returned bitmap in dots per inch.</param>
		/// <returns>A <see cref="BitmapSource"/> containing an image of the rendered gauge.</returns>
		public BitmapSource ToBitmap(double dpiX, double dpiY) {
			Size measureResult = this.MeasureCore(new Size(double.PositiveInfinity, double.PositiveInfinity));
			if ((measureResult.Width == 0) || (measureResult.Height == 0))
				return null;
			if ((this.ActualWidth == 0) || (this.ActualHeight == 0)) {
				// A gauge that was never laid out, e.g. one created in code, is laid out at its measured size.
				this.Measure(measureResult);
				this.Arrange(new Rect(measureResult));
			}
			RenderTargetBitmap bitmap = new RenderTargetBitmap((int)(this.ActualWidth * dpiX / 96), (int)(this.ActualHeight * dpiY / 96), dpiX, dpiY, PixelFormats.Pbgra32);
			UIElement parent = VisualTreeHelperExtended.GetAncestor(this, typeof(UIElement)) as UIElement;
			if (parent == null) {
				bitmap.Render(this);
				return bitmap;
			}
			else {
				DrawingVisual bitmapContainer = new DrawingVisual();
				using (DrawingContext drawingContext = bitmapContainer.RenderOpen()) {
					VisualBrush brush = new VisualBrush(this);
					drawingContext.DrawRectangle(brush, null, new Rect(new Point(), this.RenderSize));
				}
				bitmap.Render(bitmapContainer);
				return bitmap;
			}
		}

		/// <summary>
		/// Gets a value that is the unit base for set/get operations involving the X coordinate.
		/// </summary>
		/// <value>A value that is the unit base for set/get operations involving the X coordinate.</value>
		public double UnitBaseX {
			get { return (double)GetValue(UnitBaseXProperty); }
			protected set { SetValue(unitBaseXPropertyKey, value); }
		}

		/// <summary>
		/// Gets a value that is the unit base for set/get operations involving the Y coordinate.
		/// </summary>
		/// <value>A value that is the unit base for set/get operations involving the Y coordinate.</value>
		public double UnitBaseY {
			get { return (double)GetValue(UnitBaseYProperty); }
			protected set { SetValue(unitBaseYPropertyKey, value); }
		}

		/// <summary>
		/// Updates the UnitBaseX and UnitBaseY properties to reflect the current control size.
		/// </summary>
		protected virtual void UpdateUnitBases() {
			this.UnitBaseX = this.ActualWidth;
			this.UnitBaseY = this.ActualHeight;
		}
		
		/// <summary>
		/// Gets or sets the position along the x-axis in relation to the origin.
		/// </summary>
		/// <value>The position along the x-axis in relation to the origin.</value>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId="X")]
		public Unit X {
			get { return (Unit) GetValue(XProperty); }
			set { SetValue(XProperty, value); }
		}
		
		/// <summary>
		/// Gets or sets the position along the y-axis in relation to the origin.
		/// </summary>
		/// <value>The position along the y-axis in relation to the origin.</value>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId="Y")]
		public Unit Y {
			get { return (Unit) GetValue(YProperty); }
			set { SetValue(YProperty, value); }
		}
	}
}
