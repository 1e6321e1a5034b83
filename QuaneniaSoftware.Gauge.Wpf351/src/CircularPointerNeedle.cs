/*
 * Draws a gauge needle that turns about the center of the element by the sum of ValueAngle and
 * StartAngle. OnRender turns PointerExtent into a needle length and PointerAscent into a
 * thickness, both resolved against Radius. It then builds a preset shape for the chosen NeedleType
 * or takes the user's Geometry, draws any drop shadow first, and fills the shape with Background.
 * The outline pen comes from the border properties. Custom images keep their own size and are
 * centered on the pivot, custom geometries are moved and scaled to fit the needle box, and the
 * base rendering runs last, after the rotation has been popped.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using QuaneniaSoftware.Windows.Controls.Gauge.Primitives;
using QuaneniaSoftware.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.Gauge {
	/// <summary>
	/// Represents a needle pointer for a <see cref="CircularGauge"/> control.
	/// </summary>
	[DesignTimeVisible(false)]
	public class CircularPointerNeedle : CircularPointerBase {

		/// <summary>
		/// Identifies the <see cref="Geometry"/> property.
		/// </summary>
		public static readonly DependencyProperty GeometryProperty = DependencyProperty.Register("Geometry", typeof(Geometry), typeof(CircularPointerNeedle), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>
		/// Identifies the <see cref="ImageSource"/> property.
		/// </summary>
		public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(CircularPointerNeedle), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>
		/// Identifies the <see cref="NeedleType"/> property.
		/// </summary>
		public static readonly DependencyProperty NeedleTypeProperty = DependencyProperty.Register("NeedleType", typeof(PointerNeedleType), typeof(CircularPointerNeedle), new FrameworkPropertyMetadata(PointerNeedleType.Rectangle, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>
		/// Initializes the <see cref="CircularPointerNeedle"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
		static CircularPointerNeedle() {
			// Override inherited dependency properties
			PointerAscentProperty.OverrideMetadata(typeof(CircularPointerNeedle), new FrameworkPropertyMetadata(Unit.Percentage(10), FrameworkPropertyMetadataOptions.AffectsRender));
			// These overrides give needles their own defaults of 10% for thickness and 100% for
			// length, which OnRender resolves against Radius. Both keep AffectsRender, so changing
			// either one redraws the needle.
			PointerExtentProperty.OverrideMetadata(typeof(CircularPointerNeedle), new FrameworkPropertyMetadata(Unit.Percentage(100), FrameworkPropertyMetadataOptions.AffectsRender));
		}

		/// <summary>
		/// Gets or sets the needle geometry.
		/// </summary>
		/// <remarks>
		/// This property is only used when the <see cref="NeedleType"/> property is set to <c>CustomGeometry</c>. The geometry
		/// is centered on the value center.
		/// The geometry can be any size and will be scaled accordingly.  It is recommended that the geometry be created such that
		/// the width is set to 1.
		/// </remarks>
		public Geometry Geometry {
			get { return (Geometry)this.GetValue(GeometryProperty); }
			set { this.SetValue(GeometryProperty, value); }
		}

		/// <summary>
		/// Gets or sets the image source.
		/// </summary>
		/// <remarks>
		/// This property is only used when the <see cref="NeedleType"/> property is set to <c>CustomImage</c>.
		/// </remarks>
		public ImageSource ImageSource {
			get { return (ImageSource)this.GetValue(ImageSourceProperty); }
			set { this.SetValue(ImageSourceProperty, value); }
		}

		/// <summary>
		/// Gets or sets the needle type.
		/// </summary>
		public PointerNeedleType NeedleType {
			get { return (PointerNeedleType)this.GetValue(NeedleTypeProperty); }
			set { this.SetValue(NeedleTypeProperty, value); }
		}

		/// <summary>
		/// Renders the needle.
		/// </summary>
		/// <param name="drawingContext">An <see cref="DrawingContext"/> instance used for rendering.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		protected override void OnRender(DrawingContext drawingContext) {
			// Make sure we have a drawing context
			if (drawingContext == null) 
				throw new ArgumentNullException("drawingContext");

			// Rotation in degrees. The preset shapes are built pointing along +X from the pivot,
			// so with StartAngle 135 and ValueAngle 90 the needle is turned 225 degrees clockwise
			// from pointing right.
			double angle = ValueAngle + StartAngle;
			// The pivot is the center of the element's actual size, and every shape below is
			// placed relative to it.
			Point location = new Point(ActualWidth / 2, ActualHeight / 2);

			// Save default translation
			drawingContext.PushTransform(new RotateTransform(angle, location.X, location.Y));
			// The try/finally keeps the push/pop stack balanced even when building or drawing a
			// shape throws.
			try {
				// Get geometry details
				Pen pen = null;
				// A pen exists only when there is a border brush and a nonzero width. Otherwise
				// pen stays null, and DrawGeometry then fills without an outline.
				if ((this.BorderBrush != null) && (this.BorderWidth != 0)) {
					pen = new Pen();
					pen.Brush = this.BorderBrush;
					pen.DashStyle = this.BorderDashStyle;
					pen.Thickness = this.BorderWidth;
				}
				
				// height is the thickness across the needle and width is its length along the +X
				// axis, both in pixels. The Knob case reads width as a radius instead.
				double height = this.PointerAscent.GetPixels(Radius);
				double width  = this.PointerExtent.GetPixels(Radius);

				// NeedleType is read once, so the three switches below all act on the same value.
				PointerNeedleType needleType = this.NeedleType;
				
				// Handle preset geometries
				Geometry geometry = null;
				// CustomImage has no case here, so geometry stays null for it.
				switch (needleType) {
					case PointerNeedleType.Rectangle:
						// The needle starts at the pivot and is centered on the axis. With the
						// pivot at (100,100), width 80 and height 10, the rect spans x 100..180
						// and y 95..105.
						geometry = new RectangleGeometry(new Rect(location.X, location.Y - height / 2, width, height));
						break;
					case PointerNeedleType.RoundedRectangle:
						// The corner radii are a fixed 3 pixels, whatever the needle size.
						geometry = new RectangleGeometry(new Rect(location.X, location.Y - height / 2, width, height), 3, 3);
						break;
					case PointerNeedleType.SwordBlunt:
						// The blunt and sharp presets differ only in ArrowBaseMode: EndPoints for
						// blunt, CurveToBase for sharp. Every preset uses the Concave bulge.
						geometry = GeometryHelper.Create(new SwordGeometryDefinition(new Rect(location.X, location.Y - height / 2, width, height), ArrowBaseMode.EndPoints, ArrowArcBulgeMode.Concave));
						break;
					case PointerNeedleType.SwordSharp:
						geometry = GeometryHelper.Create(new SwordGeometryDefinition(new Rect(location.X, location.Y - height / 2, width, height), ArrowBaseMode.CurveToBase, ArrowArcBulgeMode.Concave));
						break;
					case PointerNeedleType.Teardrop:
						geometry = GeometryHelper.Create(new TearDropGeometryDefinition(new Rect(location.X, location.Y - height / 2, width, height), ArrowArcBulgeMode.Concave));
						break;
					case PointerNeedleType.TriangleBlunt:
						geometry = GeometryHelper.Create(new ArrowGeometryDefinition(new Rect(location.X, location.Y - height / 2, width, height), ArrowBaseMode.EndPoints, ArrowArcBulgeMode.Concave));
						break;
					case PointerNeedleType.TriangleSharp:
						geometry = GeometryHelper.Create(new ArrowGeometryDefinition(new Rect(location.X, location.Y - height / 2, width, height), ArrowBaseMode.CurveToBase, ArrowArcBulgeMode.Concave));
						break;

					// The pivot variants shift the shape back by 20% of width behind the pivot and
					// join it with a circle of radius height centered on the pivot. With the pivot
					// at (100,100), width 80 and height 10, the bar spans x 84..164 and the circle
					// spans x 90..110.
					case PointerNeedleType.PivotRectangle:
						CombinedGeometry combinedGeometry1 = new CombinedGeometry();
						combinedGeometry1.GeometryCombineMode = GeometryCombineMode.Union;
						combinedGeometry1.Geometry1 = new RectangleGeometry(new Rect(location.X - width * 0.2, location.Y - height / 2, width, height));
						combinedGeometry1.Geometry2 = new EllipseGeometry(new Rect(location.X - height, location.Y - height, height * 2, height * 2));
						geometry = combinedGeometry1;
						break;
					case PointerNeedleType.PivotRoundedRectangle:
						CombinedGeometry combinedGeometry2 = new CombinedGeometry();
						combinedGeometry2.GeometryCombineMode = GeometryCombineMode.Union;
						combinedGeometry2.Geometry1 = new RectangleGeometry(new Rect(location.X - width * 0.2, location.Y - height / 2, width, height), 3, 3);
						combinedGeometry2.Geometry2 = new EllipseGeometry(new Rect(location.X - height, location.Y - height, height * 2, height * 2));
						geometry = combinedGeometry2;
						break;
					case PointerNeedleType.PivotSwordBlunt:
						CombinedGeometry combinedGeometry3 = new CombinedGeometry();
						combinedGeometry3.GeometryCombineMode = GeometryCombineMode.Union;
						combinedGeometry3.Geometry1 = GeometryHelper.Create(new SwordGeometryDefinition(new Rect(location.X - width * 0.2, location.Y - height / 2, width, height), ArrowBaseMode.EndPoints, ArrowArcBulgeMode.Concave));
						combinedGeometry3.Geometry2 = new EllipseGeometry(new Rect(location.X - height, location.Y - height, height * 2, height * 2));
						geometry = combinedGeometry3;
						break;
					case PointerNeedleType.PivotSwordSharp:
						CombinedGeometry combinedGeometry4 = new CombinedGeometry();
						combinedGeometry4.GeometryCombineMode = GeometryCombineMode.Union;
						combinedGeometry4.Geometry1 = GeometryHelper.Create(new SwordGeometryDefinition(new Rect(location.X - width * 0.2, location.Y - height / 2, width, height), ArrowBaseMode.CurveToBase, ArrowArcBulgeMode.Concave));
						combinedGeometry4.Geometry2 = new EllipseGeometry(new Rect(location.X - height, location.Y - height, height * 2, height * 2));
						geometry = combinedGeometry4;
						break;
					case PointerNeedleType.PivotTeardrop:
						CombinedGeometry combinedGeometry5 = new CombinedGeometry();
						combinedGeometry5.GeometryCombineMode = GeometryCombineMode.Union;
						combinedGeometry5.Geometry1 = GeometryHelper.Create(new TearDropGeometryDefinition(new Rect(location.X - width * 0.2, location.Y - height / 2, width, height), ArrowArcBulgeMode.Concave));
						combinedGeometry5.Geometry2 = new EllipseGeometry(new Rect(location.X - height, location.Y - height, height * 2, height * 2));
						geometry = combinedGeometry5;
						break;
					case PointerNeedleType.PivotTriangleBlunt:
						CombinedGeometry combinedGeometry6 = new CombinedGeometry();
						combinedGeometry6.GeometryCombineMode = GeometryCombineMode.Union;
						combinedGeometry6.Geometry1 = GeometryHelper.Create(new ArrowGeometryDefinition(new Rect(location.X - width * 0.2, location.Y - height / 2, width, height), ArrowBaseMode.EndPoints, ArrowArcBulgeMode.Concave));
						combinedGeometry6.Geometry2 = new EllipseGeometry(new Rect(location.X - height, location.Y - height, height * 2, height * 2));
						geometry = combinedGeometry6;
						break;
					case PointerNeedleType.PivotTriangleSharp:
						CombinedGeometry combinedGeometry7 = new CombinedGeometry();
						combinedGeometry7.GeometryCombineMode = GeometryCombineMode.Union;
						combinedGeometry7.Geometry1 = GeometryHelper.Create(new ArrowGeometryDefinition(new Rect(location.X - width * 0.2, location.Y - height / 2, width, height), ArrowBaseMode.CurveToBase, ArrowArcBulgeMode.Concave));
						combinedGeometry7.Geometry2 = new EllipseGeometry(new Rect(location.X - height, location.Y - height, height * 2, height * 2));
						geometry = combinedGeometry7;
						break;

					case PointerNeedleType.Knob:
						// The star shape fills a square of side 2 * width centered on the pivot,
						// so for this type the length acts as the knob's radius.
						geometry = GeometryHelper.Create(new StarPopGeometryDefinition(new Rect(location.X - width, location.Y - width, width * 2, width * 2), 3.0, 20));
						break;
					case PointerNeedleType.CustomGeometry:
						// The user's geometry is taken as it is here; it is moved and scaled
						// later, in the drawing switch.
						geometry = this.Geometry;
						break;
				}

				// Draw shadow as needed
				if (this.HasDropShadow) {
					// The shadow is drawn before the fill so that it sits underneath.
					// CustomGeometry gets its shadow later, inside its fitting transform, and
					// CustomImage gets none.
					switch (needleType) {
						case PointerNeedleType.CustomImage:
						case PointerNeedleType.CustomGeometry:
							break;
						default:
							if (geometry != null)
								ShadowHelper.DrawShadow(drawingContext, geometry, 2.0, 2.0, angle);
							break;
					}
				}

				// Draw geometry
				switch (needleType) {
					case PointerNeedleType.CustomImage:
						if (this.ImageSource != null) {
							// The image is drawn at its own Width and Height, centered on the
							// pivot, and ignores the ascent and extent sizes. It still turns with
							// the outer rotation.
							ImageDrawing imageDrawing = new ImageDrawing(this.ImageSource, new Rect(location.X - this.ImageSource.Width / 2, location.Y - this.ImageSource.Height / 2, this.ImageSource.Width, this.ImageSource.Height));
							drawingContext.DrawDrawing(imageDrawing);
						}
						break;
					case PointerNeedleType.CustomGeometry:
						// When the Geometry property is unset, nothing is drawn for this type.
						if (geometry != null) {
							// Compute scaling and translation
							Rect bounds = geometry.Bounds;

							// Determine translation that centers the bounds on the location
							double xTrans = location.X - (bounds.Left + bounds.Width / 2);
							// These offsets move the center of the bounds onto the pivot. Unlike
							// the presets, a custom geometry is centered on the pivot rather than
							// starting at it.
							double yTrans = location.Y - (bounds.Top + bounds.Height / 2);

							// Determine scaling
							double xScale = width / bounds.Width;
							// Example: bounds with Left 0, Top -2, Width 1 and Height 4, the pivot
							// at (100,100), width 80 and height 10. That gives xTrans 99.5, yTrans
							// 100, xScale 80 and yScale 2.5, so the result spans x 60..140 and y
							// 95..105.
							double yScale = height / bounds.Height;

							// Create transform
							TransformGroup transform = new TransformGroup();
							// TransformGroup applies its children in order. The shape must be
							// centered before it is scaled about the pivot; scaling first would
							// stretch the offset between the shape and the pivot.
							transform.Children.Add(new TranslateTransform(xTrans, yTrans));
							// The scale also applies to the pen, so the outline thickness is
							// stretched, and unevenly when xScale and yScale differ.
							transform.Children.Add(new ScaleTransform(xScale, yScale, location.X, location.Y));

							// Push transform
							drawingContext.PushTransform(transform);
							// This inner Pop removes only the fitting transform, which leaves the
							// outer finally to remove the rotation.
							try {
								if (this.HasDropShadow)
									ShadowHelper.DrawShadow(drawingContext, geometry, 2.0, 2.0, angle);

								drawingContext.DrawGeometry(this.Background, pen, geometry);
							} finally {
								drawingContext.Pop();
							}
						}
						break;
					case PointerNeedleType.Knob:
						// The Knob case always builds its geometry, so it is drawn without a null
						// check.
						drawingContext.DrawGeometry(this.Background, pen, geometry);

						// Draw the knob indicator
						Geometry indicatorGeometry = new EllipseGeometry(new Rect(location.X + width - height - 10, location.Y - height / 2, height, height));
						// The indicator brush is fixed, does not depend on Background, and is
						// drawn without an outline.
						Brush indicatorBrush = LinearGradientBrushExtension.CreateBrush(ColorHelper.ModColor(Colors.Black, 2f, 68), ColorHelper.ModColor(Colors.Black, 3f, 51), LinearGradientType.TopLeftToBottomRight);
						drawingContext.DrawGeometry(indicatorBrush, null, indicatorGeometry);
						break;
					default:
						// The default case covers the presets; the null check skips any NeedleType
						// that produced no geometry.
						if (geometry != null)
							drawingContext.DrawGeometry(this.Background, pen, geometry);
						break;
				}

			} finally {
				// Restore default translation
				drawingContext.Pop();
			}

			// Draw base
			base.OnRender(drawingContext);
		}

	}

}
