/*
 * Draws one marker-style pointer on a linear gauge. The static constructor takes the geometry,
 * image and marker-type properties from the circular pointer classes and gives this type its own
 * pixel defaults for pointer ascent and extent. OnRender builds a marker rectangle from the
 * orientation, scale placement, scale offset and the inherited value extent. It then picks a shape
 * from MarkerType and draws it with an optional border, shadow and transform before calling the
 * base renderer. MarkerType, PointerAscent and PointerExtent carry AffectsRender metadata here, so
 * changing any of them leads to another OnRender pass.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using QuaneniaSoftware.Windows.Controls.Gauge.Primitives;

namespace QuaneniaSoftware.Windows.Controls.Gauge {

	/// <summary>
	/// Represents a linear pointer marker.
	/// </summary>
	[DesignTimeVisible(false)]
	public class LinearPointerMarker : LinearPointerBase {

		/// <summary>
		/// Identifies the <see cref="Geometry"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GeometryProperty;

		/// <summary>
		/// Identifies the <see cref="ImageSource"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ImageSourceProperty;
		
		/// <summary>
		/// Identifies the <see cref="MarkerType"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MarkerTypeProperty;

		/// <summary>
		/// Initializes the <see cref="LinearPointerMarker"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "CA bug: makes unnecessary warning on simple static property initializations.")]
		static LinearPointerMarker() {
			// AddOwner shares one property identity with CircularPointerNeedle, so the same
			// property key reads and writes the value on both pointer types.
			GeometryProperty = CircularPointerNeedle.GeometryProperty.AddOwner(typeof(LinearPointerMarker));
			ImageSourceProperty = CircularPointerNeedle.ImageSourceProperty.AddOwner(typeof(LinearPointerMarker));
			// Only this owner gets the Diamond default and AffectsRender, which makes a change of
			// marker type redraw the pointer.
			MarkerTypeProperty = CircularPointerMarker.MarkerTypeProperty.AddOwner(typeof(LinearPointerMarker), new FrameworkPropertyMetadata(PointerMarkerType.Diamond, FrameworkPropertyMetadataOptions.AffectsRender));
			
			// These overrides apply only to this type: 20 pixels across the scale (ascent) and 10
			// pixels along it (extent). GetPixels later resolves them against the control's width
			// or height, depending on orientation.
			LinearPointerMarker.PointerAscentProperty.OverrideMetadata(typeof(LinearPointerMarker), new FrameworkPropertyMetadata(Unit.Pixel(20), FrameworkPropertyMetadataOptions.AffectsRender));
			LinearPointerMarker.PointerExtentProperty.OverrideMetadata(typeof(LinearPointerMarker), new FrameworkPropertyMetadata(Unit.Pixel(10), FrameworkPropertyMetadataOptions.AffectsRender));
		}

		/// <summary>
		/// Gets or sets the geometry used to draw the marker.
		/// </summary>
		/// <value>The geometry used to draw the marker.</value>
		/// <remarks>This dependency property has a default value of <c>null</c>.</remarks>
		public Geometry Geometry {
			get { return (Geometry)GetValue(LinearPointerMarker.GeometryProperty); }
			set { SetValue(LinearPointerMarker.GeometryProperty, value); }
		}

		/// <summary>
		/// Gets or sets the image source used to draw the marker.
		/// </summary>
		/// <value>The image source used to draw the marker.</value>
		/// <remarks>This dependency property has a default value of <c>null</c>.</remarks>
		public ImageSource ImageSource {
			get { return (ImageSource)GetValue(LinearPointerMarker.ImageSourceProperty); }
			set { SetValue(LinearPointerMarker.ImageSourceProperty, value); }
		}
		
		/// <summary>
		/// Gets or sets the type of pointer marker.
		/// </summary>
		/// <value>The type of pointer marker.</value>
		public PointerMarkerType MarkerType {
			get { return (PointerMarkerType)GetValue(LinearPointerMarker.MarkerTypeProperty); }
			set { SetValue(LinearPointerMarker.MarkerTypeProperty, value); }
		}
		
		/// <summary>
		/// Draws the marker.
		/// </summary>
		/// <param name="drawingContext">The drawing context.</param>
		/// <exception cref="ArgumentNullException">
		///		<para><paramref name="drawingContext"/> is <c>null</c>.</para>
		/// </exception>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Complexity not a factor.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Reviewed. Suppression is OK here.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode", Justification = "Reviewed. Suppression is OK in this case.")]
		protected override void OnRender(DrawingContext drawingContext) {
			if (drawingContext == null) throw new ArgumentNullException("drawingContext");
			
			// The code uses ValueExtent as the pixel distance from the bottom end (vertical) or
			// left end (horizontal) of the scale bar to the current value, and places the marker's
			// middle on that spot.
			double valueExtent = this.ValueExtent;
			
			// The scale bar is taken to be centred in the control, so every position below is
			// measured from this point.
			Point center = new Point(this.ActualWidth / 2d, this.ActualHeight / 2d);
			Rect markerMetrics = new Rect();
			// Only the sword and triangle shapes read this direction. It stays Right if
			// ScalePlacement matches no case, and X or Y then stays 0.
			ShapeDirection direction = ShapeDirection.Right;
			
			if (Orientation == Orientation.Vertical) {
				double scaleBarExtent = this.ScaleBarExtent;
				double scaleBarAscent = this.ScaleBarAscent;
				double pointerAscent = this.PointerAscent.GetPixels(this.ActualWidth);
				double pointerExtent = this.PointerExtent.GetPixels(this.ActualHeight);

				// For example, with ActualHeight 200, scaleBarExtent 180, pointerExtent 10 and
				// valueExtent 90, Y = 100 + 90 - 5 - 90 = 95, so the marker spans 95 to 105 and is
				// centred on the value.
				markerMetrics.Y = center.Y + scaleBarExtent / 2d - pointerExtent / 2d - valueExtent;
				markerMetrics.Width = pointerAscent;
				markerMetrics.Height = pointerExtent;
				
				double scaleOffsetPixels = this.ScaleOffset.GetPixels(this.ActualWidth);

				switch (this.ScalePlacement) {
					
					case ScalePlacement.Inside:
						// Inside places the marker left of the bar, with its right edge
						// scaleOffsetPixels away from the bar. Its tip points right, toward the
						// bar.
						markerMetrics.X = center.X - (scaleBarAscent / 2d) - pointerAscent - scaleOffsetPixels;
						direction = ShapeDirection.Right;
						break;
					
					case ScalePlacement.Outside:
						// Outside places the marker right of the bar, pointing left toward it.
						markerMetrics.X = center.X + (scaleBarAscent / 2d) + scaleOffsetPixels;
						direction = ShapeDirection.Left;
						break;
						
					case ScalePlacement.Overlay:
						// Overlay centres the marker on the bar, and a positive offset moves it to
						// the right.
						markerMetrics.X = center.X - pointerAscent / 2d + scaleOffsetPixels;
						direction = ShapeDirection.Right;
						break;
				}
			}
			else {
				double scaleBarExtent = this.ScaleBarExtent;
				double scaleBarAscent = this.ScaleBarAscent;
				double pointerAscent = this.PointerAscent.GetPixels(this.ActualHeight);
				double pointerExtent = this.PointerExtent.GetPixels(this.ActualWidth);

				// For example, with ActualWidth 300, scaleBarExtent 280, pointerExtent 10 and
				// valueExtent 0, X = 150 - 140 - 5 + 0 = 5, so the marker is centred on the bar's
				// left end at 10.
				markerMetrics.X = center.X - scaleBarExtent / 2d - pointerExtent / 2d + valueExtent;
				markerMetrics.Width = pointerExtent;
				markerMetrics.Height = pointerAscent;
				
				double scaleOffsetPixels = this.ScaleOffset.GetPixels(this.ActualHeight);

				switch (this.ScalePlacement) {
					
					case ScalePlacement.Inside:
						// In horizontal layout Inside means below the bar with the tip pointing
						// up, unlike the left side used for vertical Inside.
						markerMetrics.Y = center.Y + (scaleBarAscent / 2d) + scaleOffsetPixels;
						direction = ShapeDirection.Up;
						break;
					
					case ScalePlacement.Outside:
						markerMetrics.Y = center.Y - (scaleBarAscent / 2d) - pointerAscent - scaleOffsetPixels;
						direction = ShapeDirection.Down;
						break;
						
					case ScalePlacement.Overlay:
						// Here a positive offset moves the overlay marker up, the opposite sign
						// from the vertical overlay case.
						markerMetrics.Y = center.Y - (pointerAscent / 2d) - scaleOffsetPixels;
						direction = ShapeDirection.Up;
						break;
				}
			}

			// The custom image and custom geometry cases centre their content on this point.
			Point markerCenter = new Point(markerMetrics.Left + markerMetrics.Width / 2d, markerMetrics.Top + markerMetrics.Height / 2d);

			Geometry geometry = null;
			ImageSource imageSource = null;
			Transform transform = null;

			Pen borderPen = null;
			// The pen is created only when a brush is set and the width is nonzero. Otherwise the
			// pen stays null and DrawGeometry fills without an outline.
			if ((BorderBrush != null) && (BorderWidth != 0d)) {

				borderPen = new Pen();
				borderPen.Brush = this.BorderBrush;
				borderPen.DashStyle = this.BorderDashStyle;
				borderPen.Thickness = this.BorderWidth;
			}

			PointerMarkerType markerType = this.MarkerType;
			switch (markerType) {
				
				case PointerMarkerType.Circle: {

					// The circle's diameter is the shorter side. It is placed at the rectangle's
					// left edge and centred vertically, so a 20 by 10 rectangle gives a 10-pixel
					// circle at its left end.
					double geometrySize = Math.Min(markerMetrics.Width, markerMetrics.Height);
					geometry = new EllipseGeometry(new Rect(new Point(markerMetrics.Left, markerMetrics.Top + (markerMetrics.Height / 2d) - (geometrySize / 2d)), new Size(geometrySize, geometrySize)));
					break;
				}

				case PointerMarkerType.Diamond:
					geometry = ShapeGeometryFactory.Create(new DiamondShape(markerMetrics));
					break;

				case PointerMarkerType.DoubleCircleBar: {
					
					// The end shapes are squares the size of the shorter side, and the joining bar
					// is a third of that thick. In vertical layout a 20 by 10 rectangle gives an
					// end shape at 0 to 10, a bar at 10 to 20 that is about 3.3 thick, and an end
					// shape starting at the rectangle's right edge, 20 to 30.
					double geometrySize = Math.Min(markerMetrics.Width, markerMetrics.Height);
					GeometryGroup geometryGroup = new GeometryGroup();
					if (Orientation == Orientation.Vertical) {
						geometryGroup.Children.Add(new EllipseGeometry(new Rect(new Point(markerMetrics.Left, markerMetrics.Top), new Size(geometrySize, geometrySize))));
						geometryGroup.Children.Add(new RectangleGeometry(new Rect(new Point(markerMetrics.Left + geometrySize, markerMetrics.Top + geometrySize / 3d), new Size(markerMetrics.Width - geometrySize, geometrySize / 3d))));
						geometryGroup.Children.Add(new EllipseGeometry(new Rect(new Point(markerMetrics.Left + markerMetrics.Width, markerMetrics.Top), new Size(geometrySize, geometrySize))));
					}
					else {
						geometryGroup.Children.Add(new EllipseGeometry(new Rect(new Point(markerMetrics.Left, markerMetrics.Top), new Size(geometrySize, geometrySize))));
						// In horizontal layout the same pattern runs top to bottom: a bar one
						// third wide starting after the first shape, and a second shape starting
						// at the rectangle's bottom edge.
						geometryGroup.Children.Add(new RectangleGeometry(new Rect(new Point(markerMetrics.Left + geometrySize / 3d, markerMetrics.Top + geometrySize), new Size(geometrySize / 3d, markerMetrics.Height - geometrySize))));
						geometryGroup.Children.Add(new EllipseGeometry(new Rect(new Point(markerMetrics.Left, markerMetrics.Bottom), new Size(geometrySize, geometrySize))));
					}
					geometry = geometryGroup;
					break;
				}

				case PointerMarkerType.DoubleRectangleBar: {
					
					// This case uses the same layout as DoubleCircleBar, with squares in place of
					// the circles.
					double geometrySize = Math.Min(markerMetrics.Width, markerMetrics.Height);
					GeometryGroup geometryGroup = new GeometryGroup();
					if (Orientation == Orientation.Vertical) {
						geometryGroup.Children.Add(new RectangleGeometry(new Rect(new Point(markerMetrics.Left, markerMetrics.Top), new Size(geometrySize, geometrySize))));
						geometryGroup.Children.Add(new RectangleGeometry(new Rect(new Point(markerMetrics.Left + geometrySize, markerMetrics.Top + geometrySize / 3d), new Size(markerMetrics.Width - geometrySize, geometrySize / 3d))));
						geometryGroup.Children.Add(new RectangleGeometry(new Rect(new Point(markerMetrics.Left + markerMetrics.Width, markerMetrics.Top), new Size(geometrySize, geometrySize))));
					}
					else {
						geometryGroup.Children.Add(new RectangleGeometry(new Rect(new Point(markerMetrics.Left, markerMetrics.Top), new Size(geometrySize, geometrySize))));
						geometryGroup.Children.Add(new RectangleGeometry(new Rect(new Point(markerMetrics.Left + geometrySize / 3d, markerMetrics.Top + geometrySize), new Size(geometrySize / 3d, markerMetrics.Height - geometrySize))));
						geometryGroup.Children.Add(new RectangleGeometry(new Rect(new Point(markerMetrics.Left, markerMetrics.Bottom), new Size(geometrySize, geometrySize))));
					}
					geometry = geometryGroup;
					break;
				}

				case PointerMarkerType.DoubleTriangleBar: {
					
					double geometrySize = Math.Min(markerMetrics.Width, markerMetrics.Height);
					GeometryGroup geometryGroup = new GeometryGroup();
					if (Orientation == Orientation.Vertical) {
						// The two blunt triangles face each other across the bar: right and left
						// in vertical layout, down and up in horizontal layout.
						geometryGroup.Children.Add(ShapeGeometryFactory.Create(new TriangleShape(new Rect(new Point(markerMetrics.Left, markerMetrics.Top), new Size(geometrySize, geometrySize)), TipStyle.Blunt, ShapeDirection.Right)));
						geometryGroup.Children.Add(new RectangleGeometry(new Rect(new Point(markerMetrics.Left + geometrySize, markerMetrics.Top + geometrySize / 3d), new Size(markerMetrics.Width - geometrySize, geometrySize / 3d))));
						geometryGroup.Children.Add(ShapeGeometryFactory.Create(new TriangleShape(new Rect(new Point(markerMetrics.Left + markerMetrics.Width, markerMetrics.Top), new Size(geometrySize, geometrySize)), TipStyle.Blunt, ShapeDirection.Left)));
					}
					else {
						geometryGroup.Children.Add(ShapeGeometryFactory.Create(new TriangleShape(new Rect(new Point(markerMetrics.Left, markerMetrics.Top), new Size(geometrySize, geometrySize)), TipStyle.Blunt, ShapeDirection.Down)));
						geometryGroup.Children.Add(new RectangleGeometry(new Rect(new Point(markerMetrics.Left + geometrySize / 3d, markerMetrics.Top + geometrySize), new Size(geometrySize / 3d, markerMetrics.Height - geometrySize))));
						geometryGroup.Children.Add(ShapeGeometryFactory.Create(new TriangleShape(new Rect(new Point(markerMetrics.Left, markerMetrics.Bottom), new Size(geometrySize, geometrySize)), TipStyle.Blunt, ShapeDirection.Up)));
					}
					geometry = geometryGroup;
					break;
				}

				case PointerMarkerType.Ellipse:
					geometry = new EllipseGeometry(markerMetrics);
					break;

				case PointerMarkerType.Rectangle:
					geometry = new RectangleGeometry(markerMetrics);
					break;

				case PointerMarkerType.RoundedRectangle:
					// The corner radius is fixed at 3 pixels and does not scale with the marker
					// size.
					geometry = new RectangleGeometry(markerMetrics, 3d, 3d);
					break;

				case PointerMarkerType.SwordBlunt:
					// The direction chosen by the placement switch makes the tip face the scale
					// bar.
					geometry = ShapeGeometryFactory.Create(new SwordShape(markerMetrics, TipStyle.Blunt, direction));
					break;

				case PointerMarkerType.SwordSharp:
					geometry = ShapeGeometryFactory.Create(new SwordShape(markerMetrics, TipStyle.Sharp, direction));
					break;

				case PointerMarkerType.TriangleBlunt:
					geometry = ShapeGeometryFactory.Create(new TriangleShape(markerMetrics, TipStyle.Blunt, direction));
					break;

				case PointerMarkerType.TriangleSharp:
					geometry = ShapeGeometryFactory.Create(new TriangleShape(markerMetrics, TipStyle.Sharp, direction));
					break;

				case PointerMarkerType.CustomImage:
					// No geometry is set in this case, so the background, border and shadow are
					// skipped. The image is drawn at its own Width and Height centred on
					// markerCenter, and is not scaled to the marker rectangle.
					imageSource = this.ImageSource;
					break;

				case PointerMarkerType.CustomGeometry: {
						
					geometry = this.Geometry;
					if (geometry != null) {
						Rect bounds = geometry.Bounds;
						// The translate moves the centre of the geometry's bounds onto
						// markerCenter, and the scale then stretches the bounds around that centre
						// to fill the rectangle. For example, bounds (0,0,4,2) with a rectangle
						// (10,95,20,10) translate by (18,99) and scale by 5 and 5, which ends at
						// (10,95,20,10).
						Vector translationOffset = new Vector(markerCenter.X - (bounds.Left + bounds.Width / 2d), markerCenter.Y - (bounds.Top + bounds.Height / 2d));
						double scaleFactorX = markerMetrics.Width / bounds.Width;
						double scaleFactorY = markerMetrics.Height / bounds.Height;
						TransformGroup transformGroup = new TransformGroup();
						transformGroup.Children.Add(new TranslateTransform(translationOffset.X, translationOffset.Y));
						transformGroup.Children.Add(new ScaleTransform(scaleFactorX, scaleFactorY, markerCenter.X, markerCenter.Y));
						transform = transformGroup;
					}
					break;
				}

				// An unhandled marker type leaves both geometry and image null, so only the base
				// rendering appears.
				default:
					break;
			}

			// The transform is pushed only for custom geometry. The finally block pops it even if
			// drawing throws, which keeps pushes and pops on the drawing context balanced.
			if (transform != null) drawingContext.PushTransform(transform);
			try {

				if (geometry != null) {
					if (HasDropShadow) {
						// The shadow is drawn first, offset by 2 and 2, so the filled geometry is
						// painted over it.
						ShadowHelper.DrawShadow(drawingContext, geometry, 2, 2);
					}
					drawingContext.DrawGeometry(this.Background, borderPen, geometry);
				}
				else if (imageSource != null) {
					var imageDrawing = new ImageDrawing(imageSource, new Rect(markerCenter.X - (imageSource.Width / 2d), markerCenter.Y - (imageSource.Height / 2d), imageSource.Width, imageSource.Height));
					drawingContext.DrawDrawing(imageDrawing);
				}
			}
			finally {
				if (transform != null) drawingContext.Pop();
			}

			// Base rendering runs last, so anything it draws is layered above the marker.
			base.OnRender(drawingContext);
		}

	}

}
