/*
 * Draws a translucent glass overlay for a circular gauge face in one of four shapes, chosen by the
 * type passed to the constructor. OnRender resolves a pixel radius from the inherited gauge
 * Radius, then paints the chosen shape in two layers: a dark outline band and a radial-gradient
 * glow over its interior. It then adds three white gradient highlight segments on top. The None
 * type and any unrecognised type skip the highlights entirely. The element is not hit-test
 * visible.
 */
namespace QuaneniaSoftware.Windows.Controls.Gauge.Primitives {
	#region Imports

	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Media;
	using System.Windows.Threading;
	using QuaneniaSoftware.Windows.Controls.Primitives;
	using QuaneniaSoftware.Windows.Media;
	
	#endregion
	
	/// <summary>
	/// Represents a circular glass effect.
	/// </summary>
	internal class CircularGlassEffect : GaugeElement {
		
		#region Static Constructor
		
		/// <summary>
		/// Initializes the <see cref="CircularGlassEffect"/> class.
		/// </summary>
		static CircularGlassEffect() {
			// Hit testing defaults to off for this type, so the overlay lets mouse input pass
			// through to the gauge elements beneath it.
			UIElement.IsHitTestVisibleProperty.OverrideMetadata(typeof(CircularGlassEffect), new FrameworkPropertyMetadata(false));
		}
		
		#endregion
		
		#region Member Variables
		
		/// <summary>
		/// Set only by the constructor, so the shape an instance draws never changes after
		/// creation.
		/// </summary>
		private CircularGlassType type = CircularGlassType.None;
		
		#endregion
		
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="CircularGlassEffect"/> class.
		/// </summary>
		internal CircularGlassEffect(CircularGlassType type) {
			this.type = type;
		}
		
		#endregion
		
		#region Protected Properties
		
		/// <summary>
		/// Gets the radius of the scale.
		/// </summary>
		protected Unit Radius {
			// Read as a Unit so the radius can be relative; OnRender converts it to pixels itself.
			get { return (Unit)this.GetValue(CircularGaugeBase.RadiusProperty); }
		}
		
		#endregion
		
		#region Protected Methods

		/// <summary>
		/// When overridden in a derived class, participates in rendering operations that are directed by the layout system. The rendering instructions for this element are not used directly when this method is invoked, and are instead preserved for later asynchronous use by layout and drawing.
		/// </summary>
		/// <param name="drawingContext">The drawing instructions for a specific element. This context is provided to the layout system.</param>
        protected override void OnRender(DrawingContext drawingContext) {
			if (drawingContext == null) throw new ArgumentNullException("drawingContext");

			// The None type returns here before base.OnRender, so nothing at all is drawn.
			if (this.type == CircularGlassType.None)
				return;

			Geometry geometry = null;
            Point center = new Point(this.ActualWidth / 2, this.ActualHeight / 2);
            // Relative radii resolve against half the smaller side: a 200 x 100 element gives
            // center (100, 50) and a reference length of 50.
            double radius = this.Radius.GetPixels(Math.Min(this.ActualWidth / 2, this.ActualHeight / 2));
            double delta;
            
            // One glow brush serves every shape as the interior fill, drawn after the dark
            // outline. Its offset GradientOrigin moves the bright spot toward the upper right of
            // the filled bounds.
            RadialGradientBrush glow = new RadialGradientBrush();
			glow.GradientOrigin = new Point(0.704, 0.2);
			glow.GradientStops.Add(new GradientStop(Color.FromArgb(255, 0, 0, 0), 0.942));
			glow.GradientStops.Add(new GradientStop(Color.FromArgb(255, 255, 248, 248), 0));
			glow.Opacity = 0.30;

            Rect rect = new Rect(new Point(), new Size(this.ActualWidth, this.ActualHeight));
            // A negative inflate shrinks each side by 5% of the radius; for a radius of 50, delta
            // is -2.5.
            delta = -radius * 0.05;
			rect.Inflate(delta, delta);
			
            switch (this.type) {
				case CircularGlassType.Circular:
					SolidColorBrush b = new SolidColorBrush(Colors.Black);
					b.Opacity = 0.75;

					// The circular case paints a thin dark shell of width 5% of the radius, then
					// fills the full circle with the glow.
					geometry = DrawingHelper.GetCircularShellGeometry(center, radius, radius * 0.05, 0, 360);
					drawingContext.DrawGeometry(b, null, geometry);
					
					geometry = new EllipseGeometry(center, radius, radius);
					drawingContext.DrawGeometry(glow, null, geometry);
					break;
				case CircularGlassType.CircularGear:
                    // Both rectangles bound the full circle. Shrinking the second by delta and
                    // excluding its polygon from the first leaves only a dark rim band.
                    Rect rectGear1 = new Rect(center.X - radius, center.Y - radius, radius * 2, radius * 2);
					Rect rectGear2 = new Rect(center.X - radius, center.Y - radius, radius * 2, radius * 2);
                    rectGear2.Inflate(delta, delta);

					SolidColorBrush brush = new SolidColorBrush(Colors.Black);
					brush.Opacity = 0.75;

					// Both polygons are built with the same arguments, so the inner one is a
					// scaled copy that keeps the rim an even width.
					Geometry gearGeometry = Geometry.Combine(DrawingHelper.GetRegularPolygonGeometry(rectGear1, 5, 12), DrawingHelper.GetRegularPolygonGeometry(rectGear2, 5, 12), GeometryCombineMode.Exclude, null);
					drawingContext.DrawGeometry(brush, null, gearGeometry);

                    geometry = DrawingHelper.GetRegularPolygonGeometry(rectGear2, 5, 12);
					drawingContext.DrawGeometry(glow, null, geometry);
					break;
				case CircularGlassType.Fan:
					// For a radius of 65, fanSize is 5 and fanRadius is 62; the inner fan at 0.95
					// gives 58.9, leaving a band about 3.1 wide.
					double fanSize = radius / 13;
                    double fanRadius = radius - (fanSize * 0.6);
                    
					SolidColorBrush fanBrush = new SolidColorBrush(Colors.Black);
					fanBrush.Opacity = 0.75;

                    Geometry fan = Geometry.Combine(DrawingHelper.GetFanGeometry(center, fanRadius), DrawingHelper.GetFanGeometry(center, fanRadius * 0.95), GeometryCombineMode.Exclude, null);
					drawingContext.DrawGeometry(fanBrush, null, fan);

					geometry = DrawingHelper.GetFanGeometry(center, fanRadius);
					drawingContext.DrawGeometry(glow, null, geometry);
					break;
				case CircularGlassType.Semicircular:
					SolidColorBrush brush1 = new SolidColorBrush(Colors.Black);
					brush1.Opacity = 0.75;

					// Excluding a semicircle at 95% of the radius from the full one leaves an
					// outline band 5% of the radius wide.
					Geometry semiCircular = Geometry.Combine(DrawingHelper.GetSemicircularGeometry(center, radius), DrawingHelper.GetSemicircularGeometry(center, radius * 0.95), GeometryCombineMode.Exclude, null);
					drawingContext.DrawGeometry(brush1, null, semiCircular);

					geometry = DrawingHelper.GetSemicircularGeometry(center, radius);
					drawingContext.DrawGeometry(glow, null, geometry);
					break;
				default:
					// An unrecognised type draws only what the base draws and returns before the
					// highlight segments.
					base.OnRender(drawingContext);
					return;
			}
			
			Brush brush2;
			// The three highlight segments are drawn after the switch, so they lie over whichever
			// glow was painted. Each later call passes larger second and fourth radius factors and
			// brighter white gradient stops, all at 30% opacity.
			geometry = DrawingHelper.GetCircularShellGeometry(center, radius * 0.90, radius * 0.82, radius * 0.90, radius * 0.85, 293, 15);
			brush2 = QuaneniaSoftware.Windows.Media.LinearGradientBrushExtension.CreateBrush(ColorHelper.UpdateOpacity(Colors.White, 0.00f), ColorHelper.UpdateOpacity(Colors.White, 0.5f), LinearGradientType.EightStop);
			brush2.Opacity = 0.30;
			drawingContext.DrawGeometry(brush2, null, geometry);
			
			Brush brush3;
			geometry = DrawingHelper.GetCircularShellGeometry(center, radius * 0.90, radius * 0.85, radius * 0.90, radius * 0.85, 310, 5);
			brush3 = QuaneniaSoftware.Windows.Media.LinearGradientBrushExtension.CreateBrush(ColorHelper.UpdateOpacity(Colors.White, 0.5f), ColorHelper.UpdateOpacity(Colors.White, 0.7f), LinearGradientType.PrismDown);
			brush3.Opacity = 0.30;
			drawingContext.DrawGeometry(brush3, null, geometry);

            Brush brush4;
            geometry = DrawingHelper.GetCircularShellGeometry(center, radius * 0.90, radius * 0.87, radius * 0.90, radius * 0.87, 318, 3);
			brush4 = QuaneniaSoftware.Windows.Media.LinearGradientBrushExtension.CreateBrush(ColorHelper.UpdateOpacity(Colors.White, 0.70f), ColorHelper.UpdateOpacity(Colors.White, 0.90f), LinearGradientType.PrismDown);
			brush4.Opacity = 0.30;
			drawingContext.DrawGeometry(brush4, null, geometry);

            // The base element renders last, above the glass layers.
            base.OnRender(drawingContext);
		}

		#endregion

	}
}
