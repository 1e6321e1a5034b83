/*
 * Draws a circular gauge pointer as a small shape or image placed near the scale ring at the angle
 * of the current value. The static constructor sets default pixel sizes, and three dependency
 * properties pick the marker kind and supply a custom geometry or image. On each render the whole
 * drawing context is rotated about the control's center. The marker bounds are then worked out as
 * if the pointer lay along the positive X axis, and the chosen shape is built inside those bounds.
 * Every pushed transform is popped in a finally block before the base class renders.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;
using QuaneniaSoftware.Windows.Controls.Gauge.Primitives;

namespace QuaneniaSoftware.Windows.Controls.Gauge {
    /// <summary>
    /// Represents a circular gauge pointer that acts as an image or marker.
    /// </summary>
    [DesignTimeVisible(false)]
	public class CircularPointerMarker : CircularPointerBase {

        #region Dependency Properties

        /// <summary>
        /// Identifies the Geometry dependency property.
        /// </summary>
        public static readonly DependencyProperty GeometryProperty = CircularPointerNeedle.GeometryProperty.AddOwner(typeof(CircularPointerMarker), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Identifies the ImageSource dependency property.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty = CircularPointerNeedle.ImageSourceProperty.AddOwner(typeof(CircularPointerMarker), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Identifies the MarkerType dependency property.
        /// </summary>
        public static readonly DependencyProperty MarkerTypeProperty = DependencyProperty.Register("MarkerType", typeof(PointerMarkerType), typeof(CircularPointerMarker), new FrameworkPropertyMetadata(PointerMarkerType.Diamond, FrameworkPropertyMetadataOptions.AffectsRender));

        #endregion
        /// <summary>
        /// Initializes static members of the <see cref="CircularPointerMarker"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        static CircularPointerMarker() {
            // Default is a pixel sized design...
            PointerAscentProperty.OverrideMetadata(typeof(CircularPointerMarker), new FrameworkPropertyMetadata(Unit.Pixel(10), FrameworkPropertyMetadataOptions.AffectsRender));
            // Both defaults re-register AffectsRender, so changing ascent or extent on this type
            // forces a redraw, the same as for the other properties here.
            PointerExtentProperty.OverrideMetadata(typeof(CircularPointerMarker), new FrameworkPropertyMetadata(Unit.Pixel(20), FrameworkPropertyMetadataOptions.AffectsRender));
        }

        #region Properties

        /// <summary>
        /// Gets or sets the geometry to use when <see cref="MarkerType"/> equals <see cref="PointerMarkerType.CustomGeometry"/>.
        /// </summary>
        /// <value>The geometry to use when <see cref="MarkerType"/> equals <see cref="PointerMarkerType.CustomGeometry"/>.</value>
        public Geometry Geometry {
			get { return (Geometry)GetValue(GeometryProperty); }
			set { SetValue(GeometryProperty, value); }
		}

        /// <summary>
        /// Gets or sets the ImageSource to use when <see cref="MarkerType"/> equals
        /// <see cref="PointerMarkerType.CustomImage"/>.
        /// </summary>
        /// <value>The ImageSource to use when <see cref="MarkerType"/> equals
        /// <see cref="PointerMarkerType.CustomImage"/>.</value>
        public ImageSource ImageSource {
			get { return (ImageSource)GetValue(ImageSourceProperty); }
			set { SetValue(ImageSourceProperty, value); }
		}

        /// <summary>
        /// Gets or sets the type of the marker to display.
        /// </summary>
        /// <value>The type of the marker to display.</value>
        public PointerMarkerType MarkerType {
			get { return (PointerMarkerType)GetValue(MarkerTypeProperty); }
			set { SetValue(MarkerTypeProperty, value); }
		}

        #endregion

        #region Event Handlers

		/// <summary>
		/// Renders the marker at the angle of the current value.
		/// </summary>
		/// <param name="drawingContext">The drawing context instance to be used for rendering.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        protected override void OnRender(DrawingContext drawingContext) {
            // Rendering cannot continue without a context, because every drawing step below pushes
            // or draws on it.
            if (drawingContext == null) throw new ArgumentNullException("drawingContext");

            //
            // Determine the angle that the pointer should be rotated in gauge unit coordinate space
            //
            double valueAngle = ValueAngle + StartAngle;

            //
            // Rotate the drawing context based on the initial angle
            //
            var hubCenterPoint = new Point(ActualWidth / 2, ActualHeight / 2);
            // The total angle is ValueAngle plus StartAngle. Rotating about the hub center lets
            // the marker bounds be computed once along the horizontal axis to the right of center,
            // and the rotation carries them to the value's angle.
            drawingContext.PushTransform(new RotateTransform(valueAngle, hubCenterPoint.X, hubCenterPoint.Y));
            // The outer finally pops this rotation even if building or drawing the marker throws,
            // so later drawing is not left rotated.
            try {
				//
				// Render the marker
				//
				Pen pen = null;
				// A stroke pen is made only when there is a brush and a nonzero width. Otherwise
				// pen stays null and shapes are drawn fill-only.
				if ((BorderBrush != null) && (0 != BorderWidth))
					pen = new Pen {
							Brush = BorderBrush, 
							DashStyle = BorderDashStyle, 
							Thickness = BorderWidth
						};

				// Ascent is the marker's thickness across the radius line and extent its length
				// along it. Both are resolved against Radius.
				double pointerAscentPixels = PointerAscent.GetPixels(Radius);
				double pointerExtentPixels = PointerExtent.GetPixels(Radius);
				// If ScalePlacement matches none of the cases, rect stays empty and the shapes are
				// built from empty bounds.
				Rect rect = Rect.Empty;
				// East is used for Inside and Overlay, and West for Outside. Only the sword and
				// single-triangle shapes read this value.
				CardinalDirection direction = CardinalDirection.East;
				double pointerScaleOffsetPixels = ScaleOffset.GetPixels(Radius);

				ScalePlacement scalePlacement = this.ScalePlacement;
				// Each placement sets only the rect's left edge. Every case centers the rect
				// vertically on the hub, so the marker straddles the radius line.
				switch (scalePlacement) {
					case ScalePlacement.Inside:
						// Inside puts the rect's right edge at the inner side of the scale bar,
						// pulled further in by the offset. With center (100,100), Radius 80,
						// ScaleBarExtent 10, extent 20, ascent 10 and offset 0, the left edge is
						// 100+80-10-20 = 150, so the rect spans x 150..170 and y 95..105.
						rect = new Rect(hubCenterPoint.X + Radius - ScaleBarExtent - pointerExtentPixels - pointerScaleOffsetPixels, hubCenterPoint.Y - pointerAscentPixels / 2, pointerExtentPixels, pointerAscentPixels);
						break;
					case ScalePlacement.Outside:
						// Outside starts the rect right at Radius, pushed outward by the offset.
						// Its direction flips so pointed shapes face back toward the center.
						rect = new Rect(hubCenterPoint.X + Radius + pointerScaleOffsetPixels, hubCenterPoint.Y - pointerAscentPixels / 2, pointerExtentPixels, pointerAscentPixels);
						direction = CardinalDirection.West;
						break;
					case ScalePlacement.Overlay:
						// Overlay centers the rect on the middle of the scale bar. Here the offset
						// is added, moving the rect outward. With the numbers above, the left edge
						// is 100+80-5-10 = 165, so the rect spans 165..185 and is centered at 175.
						rect = new Rect(hubCenterPoint.X + Radius - ScaleBarExtent / 2 - pointerExtentPixels / 2 + pointerScaleOffsetPixels, hubCenterPoint.Y - pointerAscentPixels / 2, pointerExtentPixels, pointerAscentPixels);
						break;
				}

				// The rect's center is the anchor used to place custom geometry and custom images.
				Point rotationCenter = new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
				Geometry geometry = null;
				ImageSource imageSource = null;
				Transform geometryTransform = null;

				PointerMarkerType markerType = MarkerType;
				switch (markerType) {
					case PointerMarkerType.Circle:
						// A circle uses the smaller side of the rect, so a 20x10 rect yields a
						// 10-pixel circle centered in it.
						double diameter = Math.Min(rect.Width, rect.Height);
						geometry = new EllipseGeometry(new Rect(new Point(rect.Left + rect.Width / 2 - diameter / 2, rect.Top + rect.Height / 2 - diameter / 2), new Size(diameter, diameter)));
						break;
					case PointerMarkerType.CustomImage:
						imageSource = ImageSource;
						break;
					case PointerMarkerType.CustomGeometry:
						geometry = Geometry;
						break;
					case PointerMarkerType.Diamond:
						geometry = Shapes.PredefinedShapes.CreateGeometry(new Shapes.DiamondShape(rect));
						break;
					case PointerMarkerType.DoubleCircleBar:
						diameter = Math.Min(rect.Width, rect.Height);
						GeometryGroup circularDoubleBar = new GeometryGroup();
						// The end circles are centered on the rect's left and right edges, so the
						// shape reaches diameter/2 beyond the rect on each side. The bar between
						// them is diameter/3 tall. Because diameter is the smaller side, the bar
						// width rect.Width - diameter is never negative.
						circularDoubleBar.Children.Add(new EllipseGeometry(new Rect(new Point(rect.Left - diameter / 2, rect.Top + rect.Height / 2 - diameter / 2), new Size(diameter, diameter))));
						circularDoubleBar.Children.Add(new RectangleGeometry(new Rect(new Point(rect.Left + diameter / 2, rect.Top + rect.Height / 2 - diameter / 6), new Size(rect.Width - diameter, diameter / 3))));
						circularDoubleBar.Children.Add(new EllipseGeometry(new Rect(new Point(rect.Left + rect.Width - diameter / 2, rect.Top + rect.Height / 2 - diameter / 2), new Size(diameter, diameter))));
						geometry = circularDoubleBar;
						break;
					case PointerMarkerType.DoubleRectangleBar:
						diameter = Math.Min(rect.Width, rect.Height);
						GeometryGroup rectangularDoubleBar = new GeometryGroup();
						// The layout is the same as the circular double bar, but with square ends.
						rectangularDoubleBar.Children.Add(new RectangleGeometry(new Rect(new Point(rect.Left - diameter / 2, rect.Top + rect.Height / 2 - diameter / 2), new Size(diameter, diameter))));
						rectangularDoubleBar.Children.Add(new RectangleGeometry(new Rect(new Point(rect.Left + diameter / 2, rect.Top + rect.Height / 2 - diameter / 6), new Size(rect.Width - diameter, diameter / 3))));
						rectangularDoubleBar.Children.Add(new RectangleGeometry(new Rect(new Point(rect.Left + rect.Width - diameter / 2, rect.Top + rect.Height / 2 - diameter / 2), new Size(diameter, diameter))));
						geometry = rectangularDoubleBar;
						break;
					case PointerMarkerType.DoubleTriangleBar:
						diameter = Math.Min(rect.Width, rect.Height);
						GeometryGroup triangularDoubleBar = new GeometryGroup();
						// The end triangles always point toward each other, East on the left and
						// West on the right, regardless of placement.
						triangularDoubleBar.Children.Add(Shapes.PredefinedShapes.CreateGeometry(new Shapes.TriangleShape(new Rect(new Point(rect.Left - diameter / 2, rect.Top + rect.Height / 2 - diameter / 2), new Size(diameter, diameter)), Shapes.TriangleOrientation.Blunt, CardinalDirection.East)));
						triangularDoubleBar.Children.Add(new RectangleGeometry(new Rect(new Point(rect.Left + diameter / 2, rect.Top + rect.Height / 2 - diameter / 6), new Size(rect.Width - diameter, diameter / 3))));
						triangularDoubleBar.Children.Add(Shapes.PredefinedShapes.CreateGeometry(new Shapes.TriangleShape(new Rect(new Point(rect.Left + rect.Width - diameter / 2, rect.Top + rect.Height / 2 - diameter / 2), new Size(diameter, diameter)), Shapes.TriangleOrientation.Blunt, CardinalDirection.West)));
						geometry = triangularDoubleBar;
						break;
					case PointerMarkerType.Ellipse:
						geometry = new EllipseGeometry(rect);
						break;
					case PointerMarkerType.Rectangle:
						geometry = new RectangleGeometry(rect);
						break;
					case PointerMarkerType.RoundedRectangle:
						// The corner radius is a fixed 3 pixels and does not scale with the marker
						// size.
						geometry = new RectangleGeometry(rect, 3, 3);
						break;
					case PointerMarkerType.SwordBlunt:
						// Blunt and sharp variants differ only in the triangle orientation passed.
						// Both follow the placement direction.
						geometry = Shapes.PredefinedShapes.CreateGeometry(new Shapes.SwordShape(rect, Shapes.TriangleOrientation.Blunt, direction));
						break;
					case PointerMarkerType.SwordSharp:
						geometry = Shapes.PredefinedShapes.CreateGeometry(new Shapes.SwordShape(rect, Shapes.TriangleOrientation.Sharp, direction));
						break;
					case PointerMarkerType.TriangleBlunt:
						geometry = Shapes.PredefinedShapes.CreateGeometry(new Shapes.TriangleShape(rect, Shapes.TriangleOrientation.Blunt, direction));
						break;
					case PointerMarkerType.TriangleSharp:
						geometry = Shapes.PredefinedShapes.CreateGeometry(new Shapes.TriangleShape(rect, Shapes.TriangleOrientation.Sharp, direction));
						break;
				}

				//
				// Center and scale a custom geometry so that it fits the marker bounds
				//
				if ((markerType == PointerMarkerType.CustomGeometry) && (geometry != null)) {
					// Custom geometry is moved so its bounds center lands on rotationCenter, then
					// scaled about that point to extent by ascent. The group applies the
					// translation first. For example, bounds (0,0,4,2) with center (160,100) gives
					// delta (158,99) and scale (5,5), which yields a 20x10 shape centered on the
					// anchor.
					Rect geometryBounds = geometry.Bounds;
					double deltaX = rotationCenter.X - (geometryBounds.Left + geometryBounds.Width / 2);
					double deltaY = rotationCenter.Y - (geometryBounds.Top + geometryBounds.Height / 2);
					double scaleX = pointerExtentPixels / geometryBounds.Width;
					double scaleY = pointerAscentPixels / geometryBounds.Height;
					var transformGroup = new TransformGroup();
					transformGroup.Children.Add(new TranslateTransform(deltaX, deltaY));
					transformGroup.Children.Add(new ScaleTransform(scaleX, scaleY, rotationCenter.X, rotationCenter.Y));
					geometryTransform = transformGroup;
				}

				//
				// Apply the geometry transform, if any
				//
				if (geometryTransform != null)
					drawingContext.PushTransform(geometryTransform);

				// The inner finally pops the fitting transform only when one was pushed, keeping
				// pushes and pops paired.
				try {
					// The shadow is drawn before the fill so the fill covers it. Images never get
					// a shadow.
					if (HasDropShadow) {
						if (geometry != null) {
							//// Draw the drop shadow
							ShadowHelper.DrawShadow(drawingContext, geometry, 2, 2, valueAngle);
						}
					}

					// Geometry takes precedence. Background and the pen apply only to geometry,
					// never to images.
					if (geometry != null) {
						drawingContext.DrawGeometry(Background, pen, geometry);
					} else if (imageSource != null) {
						// The image is drawn at its own Width and Height, centered on the anchor,
						// and is not scaled to the marker bounds.
						Drawing imageDrawing = new ImageDrawing(imageSource, new Rect(rotationCenter.X - imageSource.Width / 2, rotationCenter.Y - imageSource.Height / 2, imageSource.Width, imageSource.Height));
						drawingContext.DrawDrawing(imageDrawing);
					}
				} finally {
					if (geometryTransform != null)
						drawingContext.Pop();
				}
			} finally {
                // The rotation is popped before the base class renders, so base content is drawn
                // unrotated.
                drawingContext.Pop();
            }

            //
            // Render the children
            //
            base.OnRender(drawingContext);
        }

        #endregion
    }
}
