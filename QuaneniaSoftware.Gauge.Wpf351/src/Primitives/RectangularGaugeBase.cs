#pragma warning disable 618
using System;
using System.Collections;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using QuaneniaSoftware.Windows;
using QuaneniaSoftware.Windows.Data;
using QuaneniaSoftware.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.Gauge.Primitives {
  #region RectangularGaugeBase

  /// <summary>Represents the base class for a rectangular gauge.</summary>
  [DesignTimeVisible(false)]
  public abstract class RectangularGaugeBase : GaugeBase {

    // Internal
    private RectangularGlassEffect glassEffect;

		/// <summary>Identifies the <see cref="BackgroundGeometry"/> dependency property.</summary>
		public static readonly DependencyProperty BackgroundGeometryProperty = CircularGaugeBase.BackgroundGeometryProperty.AddOwner(typeof(RectangularGaugeBase), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>Identifies the <see cref="BackgroundImageSource"/> dependency property.</summary>
		public static readonly DependencyProperty BackgroundImageSourceProperty = CircularGaugeBase.BackgroundImageSourceProperty.AddOwner(typeof(RectangularGaugeBase), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>Identifies the <see cref="BackgroundSizeRatio"/> dependency property.</summary>
		public static readonly DependencyProperty BackgroundSizeRatioProperty = DependencyProperty.Register("BackgroundSizeRatio", typeof(double), typeof(RectangularGaugeBase), new FrameworkPropertyMetadata(0.88, FrameworkPropertyMetadataOptions.AffectsRender), new ValidateValueCallback(RectangularGaugeBase.IsValidBackgroundSizeRatio));

		/// <summary>Identifies the <see cref="BackgroundType"/> dependency property.</summary>
		public static readonly DependencyProperty BackgroundTypeProperty = DependencyProperty.Register("BackgroundType", typeof(RectangularBackgroundType), typeof(RectangularGaugeBase), new FrameworkPropertyMetadata(RectangularBackgroundType.RoundedRectangleLightGradient, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>Identifies the <see cref="FrameType"/> dependency property.</summary>
		public static readonly DependencyProperty FrameTypeProperty = DependencyProperty.Register("FrameType", typeof(RectangularFrameType), typeof(RectangularGaugeBase), new FrameworkPropertyMetadata(RectangularFrameType.RoundedRectangleDarkerGradient, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(RectangularGaugeBase.OnFrameTypeChanged)));

		/// <summary>Identifies the <see cref="GlassType"/> dependency property.</summary>
		public static readonly DependencyProperty GlassTypeProperty = DependencyProperty.Register("GlassType", typeof(RectangularGlassType), typeof(RectangularGaugeBase), new FrameworkPropertyMetadata(RectangularGlassType.None, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(RectangularGaugeBase.OnGlassTypeChanged)));

		/// <summary>Identifies the <see cref="RimGeometry"/> dependency property.</summary>
		public static readonly DependencyProperty RimGeometryProperty = CircularGaugeBase.RimGeometryProperty.AddOwner(typeof(RectangularGaugeBase), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>Identifies the <see cref="RimImageSource"/> dependency property.</summary>
		public static readonly DependencyProperty RimImageSourceProperty = CircularGaugeBase.RimImageSourceProperty.AddOwner(typeof(RectangularGaugeBase), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>Identifies the <see cref="RimType"/> dependency property.</summary>
		public static readonly DependencyProperty RimTypeProperty = DependencyProperty.Register("RimType", typeof(RectangularRimType), typeof(RectangularGaugeBase), new FrameworkPropertyMetadata(RectangularRimType.RoundedRectangleDarkerGradient, FrameworkPropertyMetadataOptions.AffectsRender));

    /// <summary>
    /// Initializes a new instance of the <see cref="RectangularGaugeBase"/> class.
    /// </summary>
    protected RectangularGaugeBase() {
      this.UpdateGlassType();
    }

    /// <summary>
    /// Determines whether the specified value is a valid background size ratio.
    /// </summary>
    /// <param name="value">The value to validate.</param>
    /// <returns><c>true</c> if the value is between 0.0 and 1.0 inclusive; otherwise, <c>false</c>.</returns>
    private static bool IsValidBackgroundSizeRatio(object value) {
      return ValidationHelper.ValidateDoubleIsBetweenInclusive(value, 0.0, 1.0);
    }
    
    /// <summary>
		/// Occurs when the <see cref="FrameTypeProperty"/> dependency property is changed.
		/// </summary>
		/// <param name="source">The <see cref="DependencyObject"/> source.</param>
		/// <param name="args">A <see cref="DependencyPropertyChangedEventArgs"/> that describes the event.</param>
		private static void OnFrameTypeChanged(DependencyObject source, DependencyPropertyChangedEventArgs args) {
      RectangularGaugeBase gauge = source as RectangularGaugeBase;
      if (gauge != null) {
        gauge.UpdateFrameProperties();
      }
    }
		/// <summary>
		/// Occurs when the <see cref="GlassTypeProperty"/> dependency property is changed.
		/// </summary>
		/// <param name="source">The <see cref="DependencyObject"/> source.</param>
		/// <param name="args">A <see cref="DependencyPropertyChangedEventArgs"/> that describes the event.</param>
		private static void OnGlassTypeChanged(DependencyObject source, DependencyPropertyChangedEventArgs args) {
      RectangularGaugeBase gauge = source as RectangularGaugeBase;
      if (gauge != null) {
        gauge.UpdateGlassType();
      }
    }
    
    /// <summary>
    /// Notifies the gauge that its types should be updated when the frame type changes.
    /// </summary>
    private void UpdateFrameProperties() {
      switch (this.FrameType) {
        case RectangularFrameType.RoundedSideThinRim:
          this.BackgroundType = RectangularBackgroundType.RoundedSide;
          this.RimType =        RectangularRimType.RoundedSideThinRim;
          this.BackgroundSizeRatio = 0.92;
          break;
        case RectangularFrameType.RoundedSideThickRim:
          this.BackgroundType = RectangularBackgroundType.RoundedSide;
          this.RimType =        RectangularRimType.RoundedSideThickRim;
          this.BackgroundSizeRatio = 0.84;
          break;
        case RectangularFrameType.RoundedRectangleLightGradient:
          this.BackgroundType = RectangularBackgroundType.RoundedRectangleLightGradient;
          this.RimType =        RectangularRimType.RoundedRectangleLightGradient;
          this.BackgroundSizeRatio = 0.88;
          break;
        case RectangularFrameType.RoundedRectangleDarkerGradient:
          this.BackgroundType = RectangularBackgroundType.RoundedRectangleLightGradient;
          this.RimType =        RectangularRimType.RoundedRectangleDarkerGradient;
          this.BackgroundSizeRatio = 0.88;
          break;
        case RectangularFrameType.RoundedRectangleThinRim:
          this.BackgroundType = RectangularBackgroundType.RoundedRectangleDarkGradient;
          this.RimType =        RectangularRimType.RoundedRectangleThinRim;
          this.BackgroundSizeRatio = 0.92;
          break;
        case RectangularFrameType.ClippedRectangle:
          this.BackgroundType = RectangularBackgroundType.ClippedRectangle;
          this.RimType =        RectangularRimType.ClippedRectangle;
          this.BackgroundSizeRatio = 0.92;
          break;
        case RectangularFrameType.RectangleGradient:
          this.BackgroundType = RectangularBackgroundType.RoundedRectangleDarkGradient;
          this.RimType =        RectangularRimType.RectangleGradient;
          this.BackgroundSizeRatio = 0.92;
          break;
        case RectangularFrameType.None:
          this.BackgroundType = RectangularBackgroundType.None;
          this.RimType = RectangularRimType.None;
          this.BackgroundSizeRatio = 0.9;
          break;
      }
    }
    
    /// <summary>
    /// Updates the decorator when the gauge's glass type changes.
    /// </summary>
    private void UpdateGlassType() {
      // Remove any effects
      if (this.glassEffect != null) {
        // Remove the visual/logical parent
        ((IVisualParent)this).RemoveVisualChild(this.glassEffect);
        ((ILogicalParent)this).RemoveLogicalChild(this.glassEffect);
      }
      
      // Create the new effect
      this.glassEffect = new RectangularGlassEffect(this.GlassType);

      // Set the visual/logical parent
      ((ILogicalParent)this).AddLogicalChild(this.glassEffect);
      ((IVisualParent)this).AddVisualChild(this.glassEffect);

      // Set its z-index value
      GaugeElement.SetZIndex(this.glassEffect, 100);
    }
    
    /// <summary>
		/// Provides the behavior for the Arrange pass of layout. Classes can override this method to define their own Arrange pass behavior.
		/// </summary>
		/// <param name="finalSize">The final area within the parent that this object should use to arrange itself and its children.</param>
		/// <returns>
		/// The actual size that is used after the element is arranged in layout.
		/// </returns>
		protected override Size ArrangeOverride(global::System.Windows.Size finalSize) {
      // Arrange the glass effect
      if (this.glassEffect != null) {
        this.glassEffect.Arrange(new Rect(new Point(0, 0), finalSize));
      }
        
      return base.ArrangeOverride(finalSize);
    }
    
    /// <summary>When overridden in a derived class, gets the background frame's angle in degrees.</summary>
		/// <value>A <see cref="double"/> that represents the background frame's angle in degrees.</value>
		protected virtual double FrameAngle {
      get { return 0; }
    }
		
    
    #region Properties

    /// <summary>Gets or sets a <see cref="Geometry"/> that defines a custom geometry for the background.</summary>
		/// <value>A <see cref="Geometry"/>, or a null reference (<c>Nothing</c> in Visual Basic) if there is no current value assigned to this dependency property.</value>
		/// <remarks>The <see cref="FrameworkPropertyMetadata.AffectsRender"/> property of the <c>BackgroundGeometryProperty</c> dependency property's <see cref="PropertyMetadata"/> is set to <c>true</c>.</remarks>
		public Geometry BackgroundGeometry {
      get { return (Geometry)this.GetValue(RectangularGaugeBase.BackgroundGeometryProperty); }
      set { this.SetValue(RectangularGaugeBase.BackgroundGeometryProperty, value); }
    }

    /// <summary>Gets or sets the <see cref="ImageSource"/> of a <see cref="BackgroundType"/> bitmap that defines the gauge's background.</summary>
		/// <value>An <see cref="ImageSource"/>, or a null reference (<c>Nothing</c> in Visual Basic) if there is no current value assigned to this dependency property.</value>
		/// <remarks>The <see cref="FrameworkPropertyMetadata.AffectsRender"/> property of the <c>BackgroundImageSourceProperty</c> dependency property's <see cref="PropertyMetadata"/> is set to <c>true</c>.</remarks>
		public ImageSource BackgroundImageSource {
      get { return (ImageSource)this.GetValue(RectangularGaugeBase.BackgroundImageSourceProperty); }
      set { this.SetValue(RectangularGaugeBase.BackgroundImageSourceProperty, value); }
    }
    
    /// <summary>Gets or sets the size of the background as a percentage of the gauge's size. Valid values are between 0.0 and 1.0.</summary>
		/// <value>A <see cref="double"/> that represents the size of the background as a percentage of the gauge's size.</value>
		/// <remarks>The <see cref="FrameworkPropertyMetadata.AffectsRender"/> property of the <c>BackgroundSizeRatioProperty</c> dependency property's <see cref="PropertyMetadata"/> is set to <c>true</c>.</remarks>
		public double BackgroundSizeRatio {
      get { return (double)this.GetValue(RectangularGaugeBase.BackgroundSizeRatioProperty); }
      set { this.SetValue(RectangularGaugeBase.BackgroundSizeRatioProperty, value); }
    }
    
    /// <summary>Gets or sets the type of renderable background used to fill the gauge's background, in addition to any background <see cref="Brush"/>.</summary>
		/// <value>A <see cref="RectangularBackgroundType"/> enumeration value.</value>
		/// <remarks>The value of this property does not affect the appearance of the frame's decorative rim.  To change the rim's type, adjust the <see cref="RimType"/> property.  Because each background type is designed to complement certain rim appearances, use the <see cref="FrameType"/> property to change both the background and rim types at the same time.</remarks>
		public RectangularBackgroundType BackgroundType {
      get { return (RectangularBackgroundType)this.GetValue(RectangularGaugeBase.BackgroundTypeProperty); }
      set { this.SetValue(RectangularGaugeBase.BackgroundTypeProperty, value); }
    }

    /// <summary>Gets or sets the type of decorative rectangular gauge frame to surround the gauge.</summary>
		/// <value>A <see cref="RectangularFrameType"/> enumeration value.</value>
		/// <remarks>Setting the <c>FrameType</c> property to a new value will change the values of the <see cref="BackgroundType"/> and <see cref="RimType"/> properties accordingly to render a pre-compiled frame appearance.</remarks>
		public RectangularFrameType FrameType {
      get { return (RectangularFrameType)this.GetValue(RectangularGaugeBase.FrameTypeProperty); }
      set { this.SetValue(RectangularGaugeBase.FrameTypeProperty, value); }
    }

    /// <summary>Gets or sets the type of glass to use in the gauge.</summary>
		/// <value>A <see cref="RectangularGlassType"/> enumeration value.</value>
		/// <remarks>The value of this property does not affect the glass of the frame's decorative rim.  To change the rim's glass type, use the <see cref="FrameType"/> property.</remarks>
		public RectangularGlassType GlassType {
      get { return (RectangularGlassType)this.GetValue(RectangularGaugeBase.GlassTypeProperty); }
      set { this.SetValue(RectangularGaugeBase.GlassTypeProperty, value); }
    }
    
    /// <summary>Returns an enumerator to the logical children.</summary>
		/// <value>A <see cref="IEnumerator"/> that provides access to the logical children.</value>
		protected override IEnumerator LogicalChildren {
      get { return LogicalTreeHelperExtended.Merge(base.LogicalChildren, this.glassEffect); }
    }

    /// <summary>Gets or sets a <see cref="Geometry"/> that defines a custom geometry for the rim.</summary>
		/// <value>A <see cref="Geometry"/>, or a null reference (<c>Nothing</c> in Visual Basic) if there is no current value assigned to this dependency property.</value>
		/// <remarks>The <see cref="FrameworkPropertyMetadata.AffectsRender"/> property of the <c>RimGeometryProperty</c> dependency property's <see cref="PropertyMetadata"/> is set to <c>true</c>.</remarks>
		public Geometry RimGeometry {
      get { return (Geometry)this.GetValue(RectangularGaugeBase.RimGeometryProperty); }
      set { this.SetValue(RectangularGaugeBase.RimGeometryProperty, value); }
    }

    /// <summary>Gets or sets the <see cref="ImageSource"/> of a <see cref="RimType"/> bitmap that defines the gauge's rim.</summary>
		/// <value>An <see cref="ImageSource"/>, or a null reference (<c>Nothing</c> in Visual Basic) if there is no current value assigned to this dependency property.</value>
		/// <remarks>The <see cref="FrameworkPropertyMetadata.AffectsRender"/> property of the <c>RimImageSourceProperty</c> dependency property's <see cref="PropertyMetadata"/> is set to <c>true</c>.</remarks>
		public ImageSource RimImageSource {
      get { return (ImageSource)this.GetValue(RectangularGaugeBase.RimImageSourceProperty); }
      set { this.SetValue(RectangularGaugeBase.RimImageSourceProperty, value); }
    }

    /// <summary>Gets or sets the type of renderable rim used to fill the gauge's rim, in addition to any rim <see cref="Brush"/>.</summary>
		/// <value>A <see cref="RectangularRimType"/> enumeration value.</value>
		/// <remarks>The value of this property does not affect the appearance of the frame's background.  To change the background's type, adjust the <see cref="BackgroundType"/> property.  Because each rim type is designed to complement certain background appearances, use the <see cref="FrameType"/> property to change both the rim and background types at the same time.</remarks>
		public RectangularRimType RimType {
      get { return (RectangularRimType)this.GetValue(RectangularGaugeBase.RimTypeProperty); }
      set { this.SetValue(RectangularGaugeBase.RimTypeProperty, value); }
    }
    #endregion

    /// <summary>Provides the behavior for the Measure pass of layout. Classes can override this method to define their own Measure pass behavior.</summary>
    /// <param name="availableSize">The available size that is given by the parent element. This is often, but not always, the size of the client area of the parent element.</param>
    /// <returns>The size that the element requires during layout, based on its calculations of child element sizes.</returns>
    protected override Size MeasureOverride(global::System.Windows.Size availableSize) {
      // Measure the glass effect
      if (this.glassEffect != null) {
        this.glassEffect.Measure(availableSize);
      }
      
      return base.MeasureOverride(availableSize);
    }
    
    /// <summary>Draws the content of a <see cref="DrawingContext"/> object during the render pass of a <see cref="FrameworkElement"/> object.</summary>
		/// <param name="drawingContext">The <see cref="DrawingContext"/> to draw with.</param>
		protected override void OnRender(DrawingContext drawingContext) {
      this.RenderFrameRim(drawingContext);
      this.RenderFrameBackground(drawingContext);
      base.OnRender(drawingContext);
    }


    /// <summary>Renders the background frame.</summary>
		/// <param name="drawingContext">The <see cref="DrawingContext"/> to render the character frame with.</param>
		/// <exception cref="ArgumentNullException"><paramref name="drawingContext"/> is a null reference (<c>Nothing</c> in Visual Basic).</exception>
		protected virtual void RenderFrameBackground(DrawingContext drawingContext) {
      if (drawingContext == null) throw new ArgumentNullException("drawingContext");
      if (this.BackgroundType == RectangularBackgroundType.None) return;

      // Get base values
      Rect backgroundRect = new Rect(new Point(0, 0), new Size(this.ActualWidth, this.ActualHeight));
      double cornerRadius = Math.Max(Math.Min(this.ActualWidth, this.ActualHeight) * 0.2, 2);
      double shrinkRatio = -Math.Min(this.ActualWidth, this.ActualHeight) * (1.0 - this.BackgroundSizeRatio) / 2;
      bool backgroundEffectsEnabled = false;
      Color topColor = Colors.Transparent;
      SolidColorBrush background = this.Background as SolidColorBrush;
      if (background != null) {
        backgroundEffectsEnabled = this.IsBackgroundEffectEnabled;
        topColor = background.Color;
      }
      double frameAngle = this.FrameAngle;
      
      // Render based on the BackgroundType
      double radius;
      LinearGradientBrush gradientBrush;
      Geometry backgroundGeometry, customBackgroundGeometry;
      RectangularBackgroundType type = this.BackgroundType;
      switch (type) {
        default:
          return;
        case RectangularBackgroundType.ClippedRectangle:
          backgroundRect.Inflate(shrinkRatio, shrinkRatio);
          radius = cornerRadius * 0.4;
          backgroundGeometry = GeometryHelper.CreateGeometry(new RoundedRectangleGeometry(backgroundRect, radius, radius, true));
          if (backgroundEffectsEnabled) {
            gradientBrush = new LinearGradientBrush(ColorHelper.Lighten(topColor, 7), ColorHelper.Darken(topColor, 4), frameAngle);
            gradientBrush.GradientStops.Add(new GradientStop(ColorHelper.Darken(topColor, 4), 0.85));
            drawingContext.DrawGeometry(gradientBrush, null, backgroundGeometry);
          }
          else {
            drawingContext.DrawGeometry(this.Background, null, backgroundGeometry);
          }
          break;
        case RectangularBackgroundType.RoundedRectangleDarkGradient:
          radius = cornerRadius * 0.4;
          backgroundRect.Inflate(shrinkRatio, shrinkRatio);
          backgroundGeometry = new RectangleGeometry(backgroundRect, radius, radius);
          if (backgroundEffectsEnabled) {
            LinearGradientBrush brush = new LinearGradientBrush(ColorHelper.Lighten(topColor, 7), ColorHelper.Darken(topColor, 4), frameAngle);
            brush.GradientStops.Add(new GradientStop(ColorHelper.Darken(topColor, 4), 0.7));
            drawingContext.DrawGeometry(brush, null, backgroundGeometry);
          }
          else {
            drawingContext.DrawGeometry(this.Background, null, backgroundGeometry);
          }
          break;
        case RectangularBackgroundType.RoundedRectangleLightGradient:
          radius = cornerRadius * 0.4;
          backgroundRect.Inflate(shrinkRatio, shrinkRatio);
          backgroundGeometry = new RectangleGeometry(backgroundRect, radius, radius);
          if (backgroundEffectsEnabled) {
            LinearGradientBrush brush = new LinearGradientBrush(ColorHelper.Lighten(topColor, 7), topColor, frameAngle);
            brush.GradientStops.Add(new GradientStop(topColor, 0.5));
            drawingContext.DrawGeometry(brush, null, backgroundGeometry);
          }
          else {
            drawingContext.DrawGeometry(this.Background, null, backgroundGeometry);
          }
          break;
        case RectangularBackgroundType.RoundedSide:
          backgroundRect.Inflate(shrinkRatio, shrinkRatio);
          double circularRadius = Math.Min(backgroundRect.Height, backgroundRect.Width) / 2;
          backgroundGeometry = new RectangleGeometry(backgroundRect, circularRadius, circularRadius);
          if (backgroundEffectsEnabled) {
            LinearGradientBrush brush = new LinearGradientBrush(ColorHelper.Lighten(topColor, 7), ColorHelper.Darken(topColor, 4), frameAngle);
            brush.GradientStops.Add(new GradientStop(ColorHelper.Darken(topColor, 4), 0.7));
            drawingContext.DrawGeometry(brush, null, backgroundGeometry);
          }
          else {
            drawingContext.DrawGeometry(this.Background, null, backgroundGeometry);
          }
          break;
        case RectangularBackgroundType.CustomBackgroundGeometry:
          customBackgroundGeometry = this.BackgroundGeometry;
          if (customBackgroundGeometry == null) return;
          // Normalize to the center of the gauge first
          Rect backgroundGeometryBounds = customBackgroundGeometry.Bounds;
          Point center = new Point(backgroundRect.Left + (backgroundRect.Width/2.0), backgroundRect.Top + (backgroundRect.Height/2.0));
          // Translate so that geometry 0,0 is gauge 0,0
          double dx1 = center.X - (backgroundGeometryBounds.Left + backgroundGeometryBounds.Width/2.0);
          double dy1 = center.Y - (backgroundGeometryBounds.Top + backgroundGeometryBounds.Height/2.0);
          // Calculate scaling ratios
          double xRatio = backgroundRect.Width*this.BackgroundSizeRatio/backgroundGeometryBounds.Width;
          double yRatio = backgroundRect.Height*this.BackgroundSizeRatio/backgroundGeometryBounds.Height;

          // Apply transform group to drawing context (Scales about center)
          TransformGroup group = new TransformGroup();
          group.Children.Add(new TranslateTransform(dx1, dy1));
          group.Children.Add(new ScaleTransform(xRatio, yRatio, center.X, center.Y));
          drawingContext.PushTransform(group);
          Brush geometryBrush = backgroundEffectsEnabled
            ? LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(topColor, 0), ColorHelper.Lighten(topColor, 4), LinearGradientType.TopRightToBottomLeft)
            : this.Background;
          try {
            drawingContext.DrawGeometry(geometryBrush, null, customBackgroundGeometry);
          }
          finally {
            drawingContext.Pop();
          }
          break;
        case RectangularBackgroundType.CustomBackgroundImage:
          if (this.BackgroundImageSource == null) return;
          // Get Center Point
          Point backgroundImageCenterPoint = new Point(this.ActualWidth/2.0, this.ActualHeight/2.0);
          // Draw image
          ImageDrawing imageDrawing = new ImageDrawing(this.BackgroundImageSource, new Rect(backgroundImageCenterPoint.X-this.ActualWidth*this.BackgroundSizeRatio/2.0, backgroundImageCenterPoint.Y-this.ActualHeight*this.BackgroundSizeRatio/2.0, this.ActualWidth*this.BackgroundSizeRatio, this.ActualHeight*this.BackgroundSizeRatio));
          drawingContext.DrawDrawing(imageDrawing);
          break;
      }
    }
    
    /// <summary>Renders the rim frame.</summary>
		/// <param name="drawingContext">The <see cref="DrawingContext"/> to render the character frame with.</param>
		/// <exception cref="ArgumentNullException"><paramref name="drawingContext"/> is a null reference (<c>Nothing</c> in Visual Basic).</exception>
		protected virtual void RenderFrameRim(DrawingContext drawingContext) {
      if (drawingContext == null) throw new ArgumentNullException("drawingContext");
      if (this.RimType == RectangularRimType.None) return;

      // Get base values
      Rect frameRect = new Rect(new Point(0, 0), new Size(this.ActualWidth, this.ActualHeight));
      double cornerRadius = Math.Max(Math.Min(this.ActualWidth, this.ActualHeight) * 0.2, 2);
      bool rimEffectsEnabled = false;
      Color topColor = Colors.Transparent;
      SolidColorBrush rim = this.RimBrush as SolidColorBrush;
      if (rim != null) {
        rimEffectsEnabled = this.IsRimEffectEnabled;
        topColor = rim.Color;
      }
      double frameAngle = this.FrameAngle;

      // Draw based on the RimType
      double radius;
      double circularRadius;
      LinearGradientBrush transparentBrush;
      Geometry frameRimGeometry, customRimGeometry;
      RectangularRimType type = this.RimType;
      switch (type) {
        default:
          return;
        case RectangularRimType.ClippedRectangle:
          radius = cornerRadius * 0.4;
          frameRimGeometry = GeometryHelper.CreateGeometry(new RoundedRectangleGeometry(frameRect, radius, radius, true));
          // Draw the full geometry
          drawingContext.DrawGeometry(this.RimBrush, null, frameRimGeometry);
          if (rimEffectsEnabled) {
            // Adjust the geometry and use transparency to blend a smaller one
            frameRect.Inflate(-cornerRadius * 0.1, -cornerRadius * 0.1);
            frameRimGeometry = GeometryHelper.CreateGeometry(new RoundedRectangleGeometry(frameRect, radius, radius, true));
            transparentBrush = new LinearGradientBrush(ColorHelper.Lighten(topColor, 7), topColor, frameAngle);
            transparentBrush.GradientStops.Add(new GradientStop(topColor, 0.7));
            drawingContext.DrawGeometry(transparentBrush, null, frameRimGeometry);
          }
          break;
        case RectangularRimType.RoundedRectangleLightGradient:
          radius = cornerRadius * 0.4;
          frameRimGeometry = new RectangleGeometry(frameRect, radius, radius);
          // Draw the full geometry
          drawingContext.DrawGeometry(this.RimBrush, null, frameRimGeometry);
          if (rimEffectsEnabled) {
            // Adjust the geometry and use transparency to blend a smaller one
            frameRect.Inflate(-cornerRadius * 0.1, -cornerRadius * 0.1);
            frameRimGeometry = new RectangleGeometry(frameRect, radius, radius);
            transparentBrush = new LinearGradientBrush(ColorHelper.Lighten(topColor, 7), topColor, frameAngle);
            transparentBrush.GradientStops.Add(new GradientStop(topColor, 0.3));
            drawingContext.DrawGeometry(transparentBrush, null, frameRimGeometry);
          }
          break;
        case RectangularRimType.RoundedRectangleDarkerGradient:
          radius = cornerRadius * 0.4;
          frameRimGeometry = new RectangleGeometry(frameRect, radius, radius);
          // Draw the full geometry
          drawingContext.DrawGeometry(this.RimBrush, null, frameRimGeometry);
          if (rimEffectsEnabled) {
            // Adjust the geometry and draw a smaller one with a gradient
            frameRect.Inflate(-cornerRadius * 0.1, -cornerRadius * 0.1);
            frameRimGeometry = new RectangleGeometry(frameRect, radius, radius);
            Brush gradientBrush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Lighten(topColor, 0), ColorHelper.Lighten(topColor, 2), LinearGradientType.BottomToTop);
            drawingContext.DrawGeometry(gradientBrush, null, frameRimGeometry);
          }
          break;
        case RectangularRimType.RoundedRectangleThinRim:
          radius = cornerRadius * 0.4;
          frameRimGeometry = new RectangleGeometry(frameRect, radius, radius);
          // Draw the full geometry
          drawingContext.DrawGeometry(this.RimBrush, null, frameRimGeometry);
          if (rimEffectsEnabled) {
            // Adjust the geometry and use transparency to blend a smaller one
            frameRect.Inflate(-cornerRadius * 0.1, -cornerRadius * 0.1);
            frameRimGeometry = new RectangleGeometry(frameRect, radius, radius);
            transparentBrush = new LinearGradientBrush(ColorHelper.Lighten(topColor, 7), topColor, frameAngle);
            transparentBrush.GradientStops.Add(new GradientStop(topColor, 0.7));
            drawingContext.DrawGeometry(transparentBrush, null, frameRimGeometry);
          }
          break;
        case RectangularRimType.RoundedSideThinRim:
          circularRadius = Math.Min(frameRect.Height, frameRect.Width) / 2;
          frameRimGeometry = new RectangleGeometry(frameRect, circularRadius, circularRadius);
          // Draw the full geometry
          drawingContext.DrawGeometry(this.RimBrush, null, frameRimGeometry);
          if (rimEffectsEnabled) {
            // Adjust the geometry and use transparency to blend a smaller one
            frameRect.Inflate(-cornerRadius * 0.2, -cornerRadius * 0.2);
            circularRadius = Math.Min(frameRect.Height, frameRect.Width) / 2;
            frameRimGeometry = new RectangleGeometry(frameRect, circularRadius, circularRadius);
            transparentBrush = new LinearGradientBrush(ColorHelper.Lighten(topColor, 7), topColor, frameAngle);
            transparentBrush.GradientStops.Add(new GradientStop(topColor, 0.7));
            drawingContext.DrawGeometry(transparentBrush, null, frameRimGeometry);
          }
          break;
        case RectangularRimType.RoundedSideThickRim:
          circularRadius = Math.Min(frameRect.Height, frameRect.Width) / 2;
          frameRimGeometry = new RectangleGeometry(frameRect, circularRadius, circularRadius);
          // Draw the full geometry
          drawingContext.DrawGeometry(this.RimBrush, null, frameRimGeometry);
          if (rimEffectsEnabled) {
            // Adjust the geometry and use transparency to blend a smaller one
            frameRect.Inflate(-cornerRadius * 0.4, -cornerRadius * 0.4);
            circularRadius = Math.Min(frameRect.Height, frameRect.Width) / 2;
            frameRimGeometry = new RectangleGeometry(frameRect, circularRadius, circularRadius);
            transparentBrush = new LinearGradientBrush(ColorHelper.Lighten(topColor, 7), topColor, frameAngle);
            transparentBrush.GradientStops.Add(new GradientStop(topColor, 0.5));
            drawingContext.DrawGeometry(transparentBrush, null, frameRimGeometry);
          }
          break;
        case RectangularRimType.RectangleGradient:
          // Draw the full rectangle
          frameRimGeometry = new RectangleGeometry(frameRect);
          drawingContext.DrawGeometry(this.RimBrush, null, frameRimGeometry);
          if (rimEffectsEnabled) {
            // Adjust the geometry and draw a new smaller rectangle
            frameRect.Inflate(-cornerRadius * 0.1, -cornerRadius * 0.1);
            frameRimGeometry = new RectangleGeometry(frameRect);
            // Use transparency to blend the two geometries
            transparentBrush = new LinearGradientBrush(ColorHelper.Lighten(topColor, 7), topColor, frameAngle);
            transparentBrush.GradientStops.Add(new GradientStop(topColor, 0.7));
            drawingContext.DrawGeometry(transparentBrush, null, frameRimGeometry);
          }
          break;
        case RectangularRimType.CustomRimGeometry:
          customRimGeometry = this.RimGeometry;
          if (customRimGeometry == null) return;
          // Normalize to the center of the gauge first
          Rect customRimGeometryBounds = customRimGeometry.Bounds;
          Point center = new Point(frameRect.Left + (frameRect.Width/2.0), frameRect.Top + (frameRect.Height/2.0));
          // Translate so that geometry 0,0 is gauge 0,0
          double dx1 = center.X - (customRimGeometryBounds.Left + customRimGeometryBounds.Width/2.0);
          double dy1 = center.Y - (customRimGeometryBounds.Top + customRimGeometryBounds.Height/2.0);
          // Calculate scaling ratios
          double xRatio = frameRect.Width/customRimGeometryBounds.Width;
          double yRatio = frameRect.Height/customRimGeometryBounds.Height;
          
          // Apply transform group to drawing context (Scales about center)
          TransformGroup group = new TransformGroup();
          group.Children.Add(new TranslateTransform(dx1, dy1));
          group.Children.Add(new ScaleTransform(xRatio, yRatio, center.X, center.Y));
          drawingContext.PushTransform(group);
          Brush geometryBrush = rimEffectsEnabled
            ? LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(topColor, 0), ColorHelper.Lighten(topColor, 4), LinearGradientType.BottomRightToTopLeft)
            : this.RimBrush;
          try {
            drawingContext.DrawGeometry(geometryBrush, null, customRimGeometry);
          }
          finally {
            drawingContext.Pop();
          }
          break;
        case RectangularRimType.CustomRimImage:
          if (this.RimImageSource == null) return;
          // Get Center Point
          Point rimImageCenterPoint = new Point(this.ActualWidth/2.0, this.ActualHeight/2.0);
          // Draw image
          ImageDrawing imageDrawing = new ImageDrawing(this.RimImageSource, new Rect(rimImageCenterPoint.X-this.ActualWidth/2.0, rimImageCenterPoint.Y-this.ActualHeight/2.0, this.ActualWidth, this.ActualHeight));
          drawingContext.DrawDrawing(imageDrawing);
          break;
      }
    }
  }
  #endregion
}
