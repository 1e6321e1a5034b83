/*
 * Draws the cap at the center of a circular gauge pointer, optionally rotated to follow the
 * pointer's angle. OnRender builds an optional pen from the border properties and decides whether
 * shaded effects apply, which needs a SolidColorBrush Background and IsBackgroundEffectEnabled. It
 * then sizes a square from PointerExtent resolved against Radius and draws one of the circle or
 * gear styles, a custom image or a custom geometry. The effect styles draw a full-size base shape
 * with one brush, then a smaller inset copy with a second brush and no border. CanRotate, CapType
 * and IsBackgroundEffectEnabled are registered with AffectsRender, so changing them redraws the
 * cap, and Geometry, ImageSource and IsBackgroundEffectEnabled share their registration with
 * CircularPointerNeedle and GaugeBase.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;
using QuaneniaSoftware.Windows.Controls.Gauge.Primitives;
using QuaneniaSoftware.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.Gauge {
	/// <summary>
	/// Represents the cap of a <see cref="CircularGauge"/> pointer element.
	/// </summary>
	[System.ComponentModel.DesignTimeVisible(false)]
	public class CircularPointerCap : CircularPointerBase {

		/// <summary>
		/// Identifies the <see cref="CanRotate"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CanRotateProperty = DependencyProperty.Register("CanRotate", typeof(bool), typeof(CircularPointerCap), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
		
		/// <summary>
		/// Identifies the <see cref="CapType"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CapTypeProperty = DependencyProperty.Register("CapType", typeof(PointerCapType), typeof(CircularPointerCap), new FrameworkPropertyMetadata(PointerCapType.CircleConcave, FrameworkPropertyMetadataOptions.AffectsRender));
		
		/// <summary>
		/// Identifies the <see cref="Geometry"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GeometryProperty = CircularPointerNeedle.GeometryProperty.AddOwner(typeof(CircularPointerCap));

		/// <summary>
		/// Identifies the <see cref="ImageSource"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ImageSourceProperty = CircularPointerNeedle.ImageSourceProperty.AddOwner(typeof(CircularPointerCap));
		
		/// <summary>
		/// Identifies the <see cref="IsBackgroundEffectEnabled"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsBackgroundEffectEnabledProperty = GaugeBase.IsBackgroundEffectEnabledProperty.AddOwner(typeof(CircularPointerCap), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));
		
		/// <summary>
		/// Initializes the <see cref="CircularPointerCap"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
		static CircularPointerCap() {
			// The PointerExtent default of 20 pixels applies only to this type, and because it is
			// AffectsRender a new extent redraws the cap.
			PointerExtentProperty.OverrideMetadata(typeof(CircularPointerCap), new FrameworkPropertyMetadata(Unit.Pixel(20), FrameworkPropertyMetadataOptions.AffectsRender));
		}
		
		/// <summary>
		/// Gets or sets whether the pointer element can rotate.
		/// </summary>
		/// <value>
		/// <c>true</c> if the pointer element can rotate; otherwise, <c>false</c>. The default is <c>false</c>.
		/// </value>
		public bool CanRotate {
			get { return (bool)this.GetValue(CanRotateProperty); }
			set { this.SetValue(CanRotateProperty, value); }
		}
		
		/// <summary>
		/// Gets or sets the type of cap.
		/// </summary>
		/// <value>
		/// The type of cap. The default is <see cref="PointerCapType.CircleConcave"/>.
		/// </value>
		public PointerCapType CapType {
			get { return (PointerCapType)this.GetValue(CapTypeProperty); }
			set { this.SetValue(CapTypeProperty, value); }
		}
		
		/// <summary>
		/// Gets or sets the custom cap geometry.
		/// </summary>
		/// <value>
		/// The custom cap geometry. The default is <c>null</c>.
		/// </value>
		public Geometry Geometry {
			get { return (Geometry)this.GetValue(GeometryProperty); }
			set { this.SetValue(GeometryProperty, value); }
		}
		
		/// <summary>
		/// Gets or sets the custom cap image source.
		/// </summary>
		/// <value>
		/// The custom cap image source. The default is <c>null</c>.
		/// </value>
		public ImageSource ImageSource {
			get { return (ImageSource)this.GetValue(ImageSourceProperty); }
			set { this.SetValue(ImageSourceProperty, value); }
		}
		
		/// <summary>
		/// Gets or sets whether to use effects when rendering the background.
		/// </summary>
		/// <value>
		/// <c>true</c> to use effects; otherwise, <c>false</c>. The default is <c>true</c>.
		/// </value>
		public bool IsBackgroundEffectEnabled {
			get { return (bool)this.GetValue(IsBackgroundEffectEnabledProperty); }
			set { this.SetValue(IsBackgroundEffectEnabledProperty, value); }
		}
		
		/// <summary>
		/// Creates no automation peer for this element.
		/// </summary>
		/// <returns>
		/// Always <c>null</c>.
		/// </returns>
		protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer() {
			// Returning null means the cap gets no automation peer, so UI Automation clients do
			// not see it as a separate element.
			return null;
		}

		/// <summary>
		/// Participates in rendering operations that are directed by the base class.
		/// </summary>
		/// <param name="drawingContext">The drawing instructions for a specific element. This context is provided to the layout system.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		[SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode")]
		protected override void OnRender(System.Windows.Media.DrawingContext drawingContext) {
			double degree;
			// The argument is checked before anything is pushed onto the context, and degree
			// starts at 0, so when CanRotate is false the rotation below is the identity.
			if (drawingContext == null) throw new ArgumentNullException("drawingContext");
			else degree = 0;
			
			// The cap turns by the pointer's full angle. For example, a StartAngle of 135 and a
			// ValueAngle of 90 rotate it 225 degrees about its center.
			if (CanRotate)
				degree = ValueAngle + StartAngle;
			
			// The center is taken from the element's actual size, not from Radius, so every shape
			// below is centered in the element's own render area.
			Point center = new Point(ActualWidth / 2, ActualHeight / 2);
			// The rotation is pushed even when degree is 0, so the single Pop in the outer finally
			// always has a matching push.
			drawingContext.PushTransform(new RotateTransform(degree, center.X, center.Y));
			
			try {
				// The pen stays null when there is no BorderBrush or BorderWidth is exactly 0, and
				// shapes are then filled without an outline.
				Pen pen = null;

				if (BorderBrush != null) {
					if (0 != BorderWidth) {
						pen = new Pen();
						pen.Brush = BorderBrush;
						pen.DashStyle = BorderDashStyle;
						pen.Thickness = BorderWidth;
					}
				}
				
				// Effects need a concrete color. A null, gradient or image Background leaves
				// isBackgroundEffectEnabled false, and every shape style then falls back to
				// filling directly with Background and the pen.
				bool isBackgroundEffectEnabled = false;
				Color backgroundColor = Colors.Transparent;
				SolidColorBrush backgroundBrush = Background as SolidColorBrush;
				if (null != backgroundBrush) {
					isBackgroundEffectEnabled = this.IsBackgroundEffectEnabled;
					backgroundColor = backgroundBrush.Color;
				}
				
				Unit capExtent = this.PointerExtent;
				// PointerExtent is treated as the cap's diameter and resolved to pixels by
				// Unit.GetPixels with Radius as the reference. With the 20-pixel default, the
				// diameter is 20, size is 10, and the square runs from 10 pixels left of and above
				// the center to 10 pixels right of and below it.
				double diameter = capExtent.GetPixels(this.Radius);
				double size = diameter / 2;
				Rect rectangle = new Rect(new Point(center.X - size, center.Y - size), new Size(diameter, diameter));
				Geometry geometry;
				Brush brush;
				RadialGradientBrush radialBrush;
				
				PointerCapType capType = this.CapType;
				// A CapType value that matches none of the cases draws nothing, but the rotation
				// is still popped and the base class still renders.
				switch (capType) {
					case PointerCapType.CircleShiny: {
						geometry = new EllipseGeometry(rectangle);
						// The shadow is drawn before the fill, so it sits beneath the cap, and it
						// is given the same rotation angle as the cap.
						if (this.HasDropShadow) ShadowHelper.DrawShadow(drawingContext, geometry, 2, 2, degree);
						
						if (isBackgroundEffectEnabled) {
							brush = LinearGradientBrushExtension.CreateBrush(Colors.White, ColorHelper.Darken(backgroundColor, 5f), LinearGradientType.LeftToRight, 1);
							drawingContext.DrawGeometry(brush, pen, geometry);
							
							// Specular shine.
							rectangle.Inflate(rectangle.Width * -0.1, rectangle.Height * -0.1);
							// Each negative Inflate takes the amount off every side. At a 20-pixel
							// diameter, 10 percent removes 2 pixels per side, leaving a 16-pixel
							// inner circle for the shine.
							geometry = new EllipseGeometry(rectangle);
							
							radialBrush = new RadialGradientBrush();
							// Center and GradientOrigin are relative to the shape's bounding box,
							// so the highlight sits toward its upper right. A radius of 1.0 means
							// the gradient only reaches the plain background color well past the
							// far edge.
							radialBrush.Center = new Point(0.75, 0.25);
							radialBrush.GradientOrigin = new Point(0.75, 0.25);
							radialBrush.RadiusY = 1.0;
							radialBrush.RadiusX = 1.0;
							radialBrush.GradientStops.Add(new GradientStop(ColorHelper.Lighten(backgroundColor, 2.5f), 0.0D));
							radialBrush.GradientStops.Add(new GradientStop(ColorHelper.Darken(backgroundColor, 7f), 0.30D));
							radialBrush.GradientStops.Add(new GradientStop(backgroundColor, 1.0D));
							// The inner highlight has no pen, so the border is drawn only once,
							// around the outer shape.
							drawingContext.DrawGeometry(radialBrush, null, geometry);
						}
						else drawingContext.DrawGeometry(Background, pen, geometry);
						
						break;
					}
					// Convex uses a solid base and the same off-center radial highlight as Shiny,
					// on a 5 percent inset: at 20 pixels, 1 pixel per side, leaving 18.
					case PointerCapType.CircleConvex: {
						geometry = new EllipseGeometry(rectangle);
						if (this.HasDropShadow) ShadowHelper.DrawShadow(drawingContext, geometry, 2, 2, degree);
						
						if (isBackgroundEffectEnabled) {
							brush = new SolidColorBrush(backgroundColor);
							drawingContext.DrawGeometry(brush, pen, geometry);
							
							// Second shade.
							rectangle.Inflate(rectangle.Width * -0.05, rectangle.Height * -0.05);
							geometry = new EllipseGeometry(rectangle);
							
							radialBrush = new RadialGradientBrush();
							radialBrush.Center = new Point(0.75, 0.25);
							radialBrush.GradientOrigin = new Point(0.75, 0.25);
							radialBrush.RadiusY = 1.0;
							radialBrush.RadiusX = 1.0;
							radialBrush.GradientStops.Add(new GradientStop(ColorHelper.Lighten(backgroundColor, 2.5f), 0.0D));
							radialBrush.GradientStops.Add(new GradientStop(ColorHelper.Darken(backgroundColor, 7f), 0.30D));
							radialBrush.GradientStops.Add(new GradientStop(backgroundColor, 1.0D));
							drawingContext.DrawGeometry(radialBrush, null, geometry);
						}
						else drawingContext.DrawGeometry(Background, pen, geometry);
						
						break;
					}
					// Flat uses two linear gradients: a diagonal base, then an inset with a milder
					// darkening that runs top to bottom.
					case PointerCapType.CircleFlat: {
						geometry = new EllipseGeometry(rectangle);
						if (this.HasDropShadow) ShadowHelper.DrawShadow(drawingContext, geometry, 2, 2, degree);
						
						if (isBackgroundEffectEnabled) {
							brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(backgroundColor, 5f), backgroundColor, LinearGradientType.TopLeftToBottomRight);
							drawingContext.DrawGeometry(brush, pen, geometry);
							
							// Second shade.
							rectangle.Inflate(rectangle.Width * -0.05, rectangle.Height * -0.05);
							geometry = new EllipseGeometry(rectangle);
							brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(backgroundColor, 1f), backgroundColor, LinearGradientType.TopEdgeToBottomEdge);
							drawingContext.DrawGeometry(brush, null, geometry);
						}
						else drawingContext.DrawGeometry(Background, pen, geometry);
						
						break;
					}
					case PointerCapType.GearConcave: {
						// The second gear parameter is computed from the current rectangle's
						// width, so inset gears get it scaled down with their rectangle: 1.0 at a
						// 20-pixel width, 0.7 after the 15 percent inset at 242.
						geometry = MathHelper.CreateGearGeometry(new GearParameters(rectangle, rectangle.Width * 0.05, 20));
						if (this.HasDropShadow) ShadowHelper.DrawShadow(drawingContext, geometry, 2, 2, degree);
						
						if (isBackgroundEffectEnabled) {
							brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(backgroundColor, 2f), backgroundColor, LinearGradientType.TopLeftToBottomRight);
							drawingContext.DrawGeometry(brush, pen, geometry);
							
							// Second shade.
							rectangle.Inflate(rectangle.Width * -0.15, rectangle.Height * -0.15);
							// The 15 percent inset takes 3 pixels per side off a 20-pixel gear,
							// leaving 14. The inner gradient runs in the crossing diagonal
							// direction to the base gradient, which gives the concave look.
							geometry = MathHelper.CreateGearGeometry(new GearParameters(rectangle, rectangle.Width * 0.05, 20));
							brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(backgroundColor, 2f), backgroundColor, LinearGradientType.BottomLeftToTopRight);
							drawingContext.DrawGeometry(brush, null, geometry);
						}
						else drawingContext.DrawGeometry(Background, pen, geometry);
						
						break;
					}
					// GearConvex repeats the CircleConvex steps, with gear geometry in place of
					// ellipses.
					case PointerCapType.GearConvex: {
						geometry = MathHelper.CreateGearGeometry(new GearParameters(rectangle, rectangle.Width * 0.05, 20));
						if (this.HasDropShadow) ShadowHelper.DrawShadow(drawingContext, geometry, 2, 2, degree);
						
						if (isBackgroundEffectEnabled) {
							brush = new SolidColorBrush(backgroundColor);
							drawingContext.DrawGeometry(brush, pen, geometry);
							
							// Second shade.
							rectangle.Inflate(rectangle.Width * -0.05, rectangle.Height * -0.05);
							geometry = MathHelper.CreateGearGeometry(new GearParameters(rectangle, rectangle.Width * 0.05, 20));
							
							radialBrush = new RadialGradientBrush();
							radialBrush.Center = new Point(0.75, 0.25);
							radialBrush.GradientOrigin = new Point(0.75, 0.25);
							radialBrush.RadiusY = 1.0;
							radialBrush.RadiusX = 1.0;
							radialBrush.GradientStops.Add(new GradientStop(ColorHelper.Lighten(backgroundColor, 2.5f), 0.0D));
							radialBrush.GradientStops.Add(new GradientStop(ColorHelper.Darken(backgroundColor, 7f), 0.30D));
							radialBrush.GradientStops.Add(new GradientStop(backgroundColor, 1.0D));
							drawingContext.DrawGeometry(radialBrush, null, geometry);
						}
						else drawingContext.DrawGeometry(Background, pen, geometry);
						
						break;
					}
					// GearFlat repeats the CircleFlat steps, with gear geometry in place of
					// ellipses.
					case PointerCapType.GearFlat: {
						geometry = MathHelper.CreateGearGeometry(new GearParameters(rectangle, rectangle.Width * 0.05, 20));
						if (this.HasDropShadow) ShadowHelper.DrawShadow(drawingContext, geometry, 2, 2, degree);
						
						if (isBackgroundEffectEnabled) {
							brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(backgroundColor, 5f), backgroundColor, LinearGradientType.TopLeftToBottomRight);
							drawingContext.DrawGeometry(brush, pen, geometry);
							
							// Second shade.
							rectangle.Inflate(rectangle.Width * -0.05, rectangle.Height * -0.05);
							geometry = MathHelper.CreateGearGeometry(new GearParameters(rectangle, rectangle.Width * 0.05, 20));
							brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(backgroundColor, 1f), backgroundColor, LinearGradientType.TopEdgeToBottomEdge);
							drawingContext.DrawGeometry(brush, null, geometry);
						}
						else drawingContext.DrawGeometry(Background, pen, geometry);
						
						break;
					}
					// GearShiny repeats the CircleShiny steps: a white-to-dark base with a radial
					// shine on a 10 percent inset gear.
					case PointerCapType.GearShiny: {
						geometry = MathHelper.CreateGearGeometry(new GearParameters(rectangle, rectangle.Width * 0.05, 20));
						if (this.HasDropShadow) ShadowHelper.DrawShadow(drawingContext, geometry, 2, 2, degree);
						
						if (isBackgroundEffectEnabled) {
							brush = LinearGradientBrushExtension.CreateBrush(Colors.White, ColorHelper.Darken(backgroundColor, 5f), LinearGradientType.LeftToRight, 1);
							drawingContext.DrawGeometry(brush, pen, geometry);
							
							// Specular shine.
							rectangle.Inflate(rectangle.Width * -0.1, rectangle.Height * -0.1);
							geometry = MathHelper.CreateGearGeometry(new GearParameters(rectangle, rectangle.Width * 0.05, 20));
							
							radialBrush = new RadialGradientBrush();
							radialBrush.Center = new Point(0.75, 0.25);
							radialBrush.GradientOrigin = new Point(0.75, 0.25);
							radialBrush.RadiusY = 1.0;
							radialBrush.RadiusX = 1.0;
							radialBrush.GradientStops.Add(new GradientStop(ColorHelper.Lighten(backgroundColor, 2.5f), 0.0D));
							radialBrush.GradientStops.Add(new GradientStop(ColorHelper.Darken(backgroundColor, 7f), 0.30D));
							radialBrush.GradientStops.Add(new GradientStop(backgroundColor, 1.0D));
							drawingContext.DrawGeometry(radialBrush, null, geometry);
						}
						else drawingContext.DrawGeometry(Background, pen, geometry);
						
						break;
					}
					// CircleConcave is the CapType default. Like GearConcave, it pairs two
					// gradients with the same darkening but crossing directions on a 15 percent
					// inset.
					case PointerCapType.CircleConcave: {
						geometry = new EllipseGeometry(rectangle);
						if (this.HasDropShadow) ShadowHelper.DrawShadow(drawingContext, geometry, 2, 2, degree);
						
						if (isBackgroundEffectEnabled) {
							brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(backgroundColor, 2f), backgroundColor, LinearGradientType.TopLeftToBottomRight);
							drawingContext.DrawGeometry(brush, pen, geometry);
							
							// Second shade.
							rectangle.Inflate(rectangle.Width * -0.15, rectangle.Height * -0.15);
							geometry = new EllipseGeometry(rectangle);
							brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(backgroundColor, 2f), backgroundColor, LinearGradientType.BottomLeftToTopRight);
							drawingContext.DrawGeometry(brush, null, geometry);
						}
						else drawingContext.DrawGeometry(Background, pen, geometry);
						
						break;
					}
					// The image is drawn at its own Width and Height, centered on the element, and
					// is not scaled to PointerExtent. This style draws no shadow and no border,
					// and nothing at all when ImageSource is null.
					case PointerCapType.CustomImage: {
						if (null != this.ImageSource) {
							ImageDrawing imageDrawing = new ImageDrawing(this.ImageSource, new Rect(center.X - this.ImageSource.Width / 2, center.Y - this.ImageSource.Height / 2, this.ImageSource.Width, this.ImageSource.Height));
							drawingContext.DrawDrawing(imageDrawing);
						}
						break;
					}
					case PointerCapType.CustomGeometry: {
						// A custom geometry is stretched on each axis to fill the cap square, so
						// its aspect ratio is not kept. It is always filled with Background
						// directly, because this case ignores the effect flag.
						if (null != Geometry) {
							// Scale and center the custom geometry within the cap rectangle.
							Rect bounds = Geometry.Bounds;
							// For example, with bounds (0,0,10,40) and a square at (40,40) of size
							// 20, the scale is 2 by 0.5 about the point (5,20). The translation is
							// then 50-5=45 by 50-20=30, which moves that point to the square's
							// center at (50,50).
							double left = (rectangle.Left + rectangle.Width / 2) - (bounds.Left + bounds.Width / 2);
							double top = (rectangle.Top + rectangle.Height / 2) - (bounds.Top + bounds.Height / 2);
							var scaleX = rectangle.Width / bounds.Width;
							var scaleY = rectangle.Height / bounds.Height;
							
							var group = new TransformGroup();
							// A TransformGroup applies its children in order, so the geometry is
							// scaled about its own center first and then moved.
							group.Children.Add(new ScaleTransform(scaleX, scaleY, bounds.Left + bounds.Width / 2, bounds.Top + bounds.Height / 2));
							group.Children.Add(new TranslateTransform(left, top));
							
							// This transform is pushed inside the rotation, so the custom shape
							// rotates with the cap. The inner finally pops only this transform and
							// leaves the rotation for the outer finally.
							drawingContext.PushTransform(group);
							try {
								// The shadow call is given the untransformed Geometry but draws
								// under the pushed scale and translate group.
								if (this.HasDropShadow) ShadowHelper.DrawShadow(drawingContext, this.Geometry, 2, 2, degree);
								
								// The pen is also drawn under the scale, so the border thickness
								// is stretched along with the geometry.
								drawingContext.DrawGeometry(this.Background, pen, this.Geometry);
							}
							finally {
								// Clean up and pop the transformation.
								drawingContext.Pop();
							}
						}
						break;
					}
				}
			}
			finally {
				// This pops the rotation pushed before the try, even when a drawing call throws,
				// so the context stays balanced for later drawing.
				drawingContext.Pop();
			}
			
			// The base rendering runs only after the rotation has been popped, so anything it
			// draws is not rotated with the cap.
			base.OnRender(drawingContext);
		}
	}
}
