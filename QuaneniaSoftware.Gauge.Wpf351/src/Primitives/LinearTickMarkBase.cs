/*
 * Renders a row of identical tick marks along a horizontal or vertical linear scale, one for each
 * value a derived class returns from GetValues. OnRender builds a single tick shape, either a
 * stock geometry, a fitted custom geometry or an image. It places that shape at the start end of
 * the scale bar, on the side given by ScalePlacement. For each value it translates the shape along
 * the bar by CalculateExtent, rotates it by Angle about its own center and draws it. The
 * dependency properties reuse existing scale, needle and circular tick definitions through
 * AddOwner.
 */
namespace QuaneniaSoftware.Windows.Controls.Gauge.Primitives
{
    #region Imports

    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using QuaneniaSoftware.Windows;
    using QuaneniaSoftware.Windows.Controls;
    using QuaneniaSoftware.Windows.Controls.Gauge;
    using QuaneniaSoftware.Windows.Media;
    
    #endregion

	/// <summary>
	/// Represents a linear tick mark common base.
	/// </summary>
	[DesignTimeVisible(false)]
    public abstract class LinearTickMarkBase : LinearTickBase {
		
		/// <summary>
		/// Identifies the <see cref="Background"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty BackgroundProperty = ScaleBase.BackgroundProperty.AddOwner(typeof(LinearTickMarkBase), new FrameworkPropertyMetadata(Brushes.WhiteSmoke, FrameworkPropertyMetadataOptions.AffectsRender));
		
		/// <summary>
		/// Identifies the <see cref="Geometry"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GeometryProperty = CircularPointerNeedle.GeometryProperty.AddOwner(typeof(LinearTickMarkBase));
		
		/// <summary>
		/// Identifies the <see cref="ImageSource"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ImageSourceProperty = CircularTickMarkBase.ImageSourceProperty.AddOwner(typeof(LinearTickMarkBase), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
		
		/// <summary>
		/// Identifies the <see cref="TickMarkAscent"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TickMarkAscentProperty = CircularTickMarkBase.TickMarkAscentProperty.AddOwner(typeof(LinearTickMarkBase), new FrameworkPropertyMetadata(Unit.Pixel(6), FrameworkPropertyMetadataOptions.AffectsRender));
		
		/// <summary>
		/// Identifies the <see cref="TickMarkExtent"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TickMarkExtentProperty = CircularTickMarkBase.TickMarkExtentProperty.AddOwner(typeof(LinearTickMarkBase), new FrameworkPropertyMetadata(Unit.Pixel(1), FrameworkPropertyMetadataOptions.AffectsRender));
		
		/// <summary>
		/// Identifies the <see cref="TickMarkType"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TickMarkTypeProperty = CircularTickMarkBase.TickMarkTypeProperty.AddOwner(typeof(LinearTickMarkBase), new FrameworkPropertyMetadata(QuaneniaSoftware.Windows.Controls.Gauge.TickMarkType.Rectangle, FrameworkPropertyMetadataOptions.AffectsRender));
		
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="LinearTickMarkBase"/> class.
		/// </summary>
		protected LinearTickMarkBase() {
		}
		
		#endregion
		
		#region Public Properties
		
		/// <summary>
		/// Gets or sets the <see cref="Brush"/> used to paint the background of the tick mark.
		/// </summary>
		public Brush Background {
			// Registered with AffectsRender, so setting a new brush triggers OnRender again; the
			// default is WhiteSmoke.
			get { return (Brush)this.GetValue(LinearTickMarkBase.BackgroundProperty); }
			set { this.SetValue(LinearTickMarkBase.BackgroundProperty, value); }
		}
		
		/// <summary>
		/// Gets or sets the <see cref="Geometry"/> for the tick mark.
		/// </summary>
		public Geometry Geometry {
			// Added without new metadata, so this property keeps whatever default and flags the
			// needle property registered.
			get { return (Geometry)this.GetValue(LinearTickMarkBase.GeometryProperty); }
			set { this.SetValue(LinearTickMarkBase.GeometryProperty, value); }
		}

		/// <summary>
		/// Gets or sets the <see cref="ImageSource"/> for the tick mark.
		/// </summary>
		public ImageSource ImageSource {
			// Used only when TickMarkType is CustomImage; the image is drawn at its own Width and
			// Height, not scaled to the tick rectangle.
			get { return (ImageSource)this.GetValue(LinearTickMarkBase.ImageSourceProperty); }
			set { this.SetValue(LinearTickMarkBase.ImageSourceProperty, value); }
		}

		/// <summary>
		/// When overridden in a derived class, returns an enumeration of values at which to draw the tick mark.
		/// </summary>
		/// <returns>An array of <see cref="Double"/> objects.</returns>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		protected abstract DoubleCollection GetValues();
		
		/// <summary>
		/// Gets or sets the height of the tick mark.
		/// </summary>
		public Unit TickMarkAscent {
			// The ascent is the tick's size across the bar. OnRender resolves it against
			// ActualHeight when horizontal and ActualWidth when vertical. The default is 6 pixels.
			get { return (Unit)this.GetValue(LinearTickMarkBase.TickMarkAscentProperty); }
			set { this.SetValue(LinearTickMarkBase.TickMarkAscentProperty, value); }
		}
		
		/// <summary>
		/// Gets or sets the width of the tick mark.
		/// </summary>
		public Unit TickMarkExtent {
			// The extent is the tick's size along the bar and defaults to 1 pixel.
			get { return (Unit)this.GetValue(LinearTickMarkBase.TickMarkExtentProperty); }
			set { this.SetValue(LinearTickMarkBase.TickMarkExtentProperty, value); }
		}

		/// <summary>
		/// Gets or sets the <see cref="TickMarkType"/> of the tick mark.
		/// </summary>
		public TickMarkType TickMarkType {
			// Defaults to Rectangle. CustomGeometry and CustomImage draw nothing when Geometry or
			// ImageSource is null.
			get { return (TickMarkType)this.GetValue(LinearTickMarkBase.TickMarkTypeProperty); }
			set { this.SetValue(LinearTickMarkBase.TickMarkTypeProperty, value); }
		}
		
		#endregion
		
		#region Protected Methods
		
		/// <summary>
		/// Draws the content of a <see cref="T:System.Windows.Media.DrawingContext"/> object during the render pass of a <see cref="T:System.Windows.Controls.Panel"/> element.
		/// </summary>
		/// <param name="drawingContext">The drawing instructions for a specific element.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        protected override void OnRender(DrawingContext drawingContext) {
			if (drawingContext == null) throw new ArgumentNullException("drawingContext");

			// The scale bar is taken to be centered in the element, so every placement is measured
			// from this center.
			Point center = new Point(this.ActualWidth / 2, this.ActualHeight / 2);
			Pen pen = null;
			// A border pen is built only when there is a brush and a non-zero width; otherwise
			// tick shapes are filled without an outline.
			if ((this.BorderBrush != null) && (this.BorderWidth != 0)) {
				pen = new Pen();
				pen.Brush = this.BorderBrush;
				pen.DashStyle = this.BorderDashStyle;
				pen.Thickness = this.BorderWidth;
			}
			
			Rect rect = Rect.Empty;
			TickMarkDirection direction = TickMarkDirection.Left;
			ScalePlacement scalePlacement = this.ScalePlacement;
			
			if (this.Orientation == Orientation.Horizontal) {
				double width = this.TickMarkExtent.GetPixels(this.ActualWidth);
				double height = this.TickMarkAscent.GetPixels(this.ActualHeight);
				// This centers the tick on the left end of the bar. With ActualWidth 200,
				// ScaleBarExtent 180 and width 2, left is 100 - 90 - 1 = 9, so the tick's center
				// is at x = 10.
				double left = center.X - this.ScaleBarExtent / 2 - width / 2;
				double scaleOffset = this.ScaleOffset.GetPixels(this.ActualHeight);
				switch (scalePlacement)
				{
					// Inside puts the tick below the bar and Outside above it, each pushed away
					// from the bar by ScaleOffset. Overlay centers it on the bar's midline,
					// shifted up by the offset.
					case ScalePlacement.Inside:
						rect = new Rect(left, center.Y + this.ScaleBarAscent / 2 + scaleOffset, width, height);
						direction = TickMarkDirection.Down;
						break;
					case ScalePlacement.Outside:
						rect = new Rect(left, center.Y - this.ScaleBarAscent / 2 - height - scaleOffset, width, height);
						direction = TickMarkDirection.Up;
						break;
					case ScalePlacement.Overlay:
						rect = new Rect(left, center.Y - height / 2 - scaleOffset, width, height);
						direction = TickMarkDirection.Down;
						break;
				}
			}
			else {
				// Ascent and extent swap axes for a vertical bar, so the Rect takes height as its
				// width and width as its height.
				double height = this.TickMarkAscent.GetPixels(this.ActualWidth);
				double width = this.TickMarkExtent.GetPixels(this.ActualHeight);
				// This centers the tick on the bottom end of the bar; the per-value translation
				// later moves it upward.
				double top = center.Y + this.ScaleBarExtent / 2 - width / 2;
				double scaleOffset = this.ScaleOffset.GetPixels(this.ActualWidth);
				switch (scalePlacement) {
					case ScalePlacement.Inside:
						rect = new Rect(center.X - this.ScaleBarAscent / 2 - height - scaleOffset, top, height, width);
						direction = TickMarkDirection.Left;
						break;
					case ScalePlacement.Outside:
						rect = new Rect(center.X + this.ScaleBarAscent / 2 + scaleOffset, top, height, width);
						direction = TickMarkDirection.Right;
						break;
					case ScalePlacement.Overlay:
						// For a vertical bar, Overlay shifts the tick right by the offset.
						rect = new Rect(center.X - height / 2 + scaleOffset, top, height, width);
						direction = TickMarkDirection.Left;
						break;
				}
			}

			// Rotations, the custom geometry fit and image centering all use the tick rectangle's
			// center as their anchor.
			Point rotationCenter = new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
			Geometry geometry = null;
			ImageSource imageSource = null;
			Transform transform = null;
			TickMarkType tickMarkType = this.TickMarkType;

			switch (tickMarkType) {
				case TickMarkType.Diamond:
					geometry = DrawingHelper.GetDiamondGeometry(rect);
					break;
				case TickMarkType.Ellipse:
					geometry = new EllipseGeometry(rect);
					break;
				case TickMarkType.Rectangle:
					geometry = new RectangleGeometry(rect);
					break;
				case TickMarkType.RoundedRectangle:
					geometry = new RectangleGeometry(rect, 2, 2);
					break;
				case TickMarkType.SwordBlunt:
					// Sword and triangle shapes receive the placement direction, which the switch
					// above sets to face away from the bar or down/left for Overlay.
					geometry = DrawingHelper.GetSwordGeometry(rect, TickMarkTipStyle.Blunt, direction);
					break;
				case TickMarkType.SwordSharp:
					geometry = DrawingHelper.GetSwordGeometry(rect, TickMarkTipStyle.Sharp, direction);
					break;
				case TickMarkType.TriangleBlunt:
					geometry = DrawingHelper.GetTriangleGeometry(rect, TickMarkTipStyle.Blunt, direction);
					break;
				case TickMarkType.TriangleSharp:
					geometry = DrawingHelper.GetTriangleGeometry(rect, TickMarkTipStyle.Sharp, direction);
					break;
				case TickMarkType.CustomImage:
					imageSource = this.ImageSource;
					break;
				case TickMarkType.CustomGeometry:
					geometry = this.Geometry;
					if (geometry != null) {
						// The translate moves the geometry's bounds center onto the tick center,
						// then the scale about that center fits the bounds to the tick rectangle.
						// Example: bounds (0,0,10,20) and rect (9,50,2,6) give center (10,53),
						// offset (5,43) and scale (0.2,0.3).
						Rect bounds = geometry.Bounds;
						double offsetX = rotationCenter.X - (bounds.Left + bounds.Width / 2);
						double offsetY = rotationCenter.Y - (bounds.Top + bounds.Height / 2);
						double scaleX = rect.Width / bounds.Width;
						double scaleY = rect.Height / bounds.Height;
						TransformGroup transformGroup = new TransformGroup();
						transformGroup.Children.Add(new TranslateTransform(offsetX, offsetY));
						transformGroup.Children.Add(new ScaleTransform(scaleX, scaleY, rotationCenter.X, rotationCenter.Y));
						transform = transformGroup;
					}
					break;
			}

			// The angle is normalized once and shared by every tick and by the shadow.
			double angle = AlgorithmHelper.NormalizeAngle(this.Angle);
			// A null or empty collection draws no ticks, but base.OnRender still runs.
			DoubleCollection values = GetValues();
			if (values != null) {
				foreach (double value in values) {
					// Horizontal ticks move right by the extent; vertical ticks move up, which is
					// why the vertical extent is negated.
					double extent = CalculateExtent(value);
					if (this.Orientation == Orientation.Horizontal)
						drawingContext.PushTransform(new TranslateTransform(extent, 0));
					else
						drawingContext.PushTransform(new TranslateTransform(0, -extent));

					// Each PushTransform is matched by a Pop in a finally block, in reverse order,
					// so the stack stays balanced even if a draw throws. The custom transform is
					// popped only when it was pushed.
					try {
						drawingContext.PushTransform(new RotateTransform(angle, rotationCenter.X, rotationCenter.Y));
						try {
							// Pushed last, so the fit is applied to the geometry first, then the
							// rotation, then the move along the bar.
							if (transform != null)
								drawingContext.PushTransform(transform);
							try {
								if (geometry != null) {
									// The shadow is drawn before the fill so the tick itself
									// paints over it.
									if (this.HasDropShadow)
										ShadowHelper.DrawShadow(drawingContext, geometry, 2, 2, angle);

									drawingContext.DrawGeometry(this.Background, pen, geometry);
								}
								else if (imageSource != null)
									drawingContext.DrawDrawing(new ImageDrawing(imageSource, new Rect(rotationCenter.X - imageSource.Width / 2, rotationCenter.Y - imageSource.Height / 2, imageSource.Width, imageSource.Height)));
							}
							finally {
								if (transform != null)
									drawingContext.Pop();
							}
						}
						finally {
							drawingContext.Pop();
						}
					}
					finally {
						drawingContext.Pop();
					}
				}
			}

            // The base element renders after all tick marks.
            base.OnRender(drawingContext);
		}
		
		#endregion
		
	}

}
