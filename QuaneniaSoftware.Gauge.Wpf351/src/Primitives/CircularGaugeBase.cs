/*
 * Draws a gauge's circular frame (a rim, a background over it and a glass layer above both) and
 * ties the scale's unit base to a radius. Choosing a frame type sets three separate values:
 * background type, rim type and background radius ratio. Each of these can still be changed on its
 * own afterwards. On every render the rim is drawn first and the background over it, both centred
 * in the control and sized from Radius resolved against half the smaller side; then the base class
 * renders. The glass layer is a child element rebuilt whenever the glass type changes and attached
 * to both the visual and logical trees, so measure, arrange and logical-child enumeration each
 * include it. Changing Radius recomputes the unit bases from the same pixel radius the frame uses.
 */
using QuaneniaSoftware.Windows;
using QuaneniaSoftware.Windows.Controls.Gauge;
using QuaneniaSoftware.Windows.Data;
using QuaneniaSoftware.Windows.Media;
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.Gauge.Primitives {

	/// <summary>
	/// Represents the base control for a gauge with a circular appearance.
	/// </summary>
	[DesignTimeVisible(false)]
	public abstract class CircularGaugeBase : GaugeBase {
		
		/// <summary>
		/// Current glass layer. OnGlassTypeChanged replaces it with a new instance each time and
		/// never reuses the old one, and nothing shown ever sets it back to null.
		/// </summary>
		private CircularGlassEffect glassEffect;

		/// <summary>
		/// Identifies the BackgroundGeometry dependency property.
		/// </summary>
		public static readonly DependencyProperty BackgroundGeometryProperty;
		/// <summary>
		/// Identifies the BackgroundImageSource dependency property.
		/// </summary>
		public static readonly DependencyProperty BackgroundImageSourceProperty;
		/// <summary>
		/// Identifies the BackgroundRadiusRatio dependency property.
		/// </summary>
		public static readonly DependencyProperty BackgroundRadiusRatioProperty;
		/// <summary>
		/// Identifies the BackgroundType dependency property.
		/// </summary>
		public static readonly DependencyProperty BackgroundTypeProperty;
		/// <summary>
		/// Identifies the FrameType dependency property.
		/// </summary>
		public static readonly DependencyProperty FrameTypeProperty;
		/// <summary>
		/// Identifies the GlassType dependency property.
		/// </summary>
		public static readonly DependencyProperty GlassTypeProperty;
		/// <summary>
		/// Identifies the Radius dependency property.
		/// </summary>
		public static readonly DependencyProperty RadiusProperty;
		/// <summary>
		/// Identifies the RimGeometry dependency property.
		/// </summary>
		public static readonly DependencyProperty RimGeometryProperty;
		/// <summary>
		/// Identifies the RimImageSource dependency property.
		/// </summary>
		public static readonly DependencyProperty RimImageSourceProperty;
		/// <summary>
		/// Identifies the RimType dependency property.
		/// </summary>
		public static readonly DependencyProperty RimTypeProperty;

		// Static constructor
		static CircularGaugeBase() {
			// Every property here uses AffectsRender, so setting any of them schedules a new
			// OnRender. The geometry and image properties have no change callbacks because the
			// render methods read them at draw time.
			BackgroundGeometryProperty = DependencyProperty.Register("BackgroundGeometry", typeof(Geometry), typeof(CircularGaugeBase), new FrameworkPropertyMetadata((Geometry)null, FrameworkPropertyMetadataOptions.AffectsRender));
			BackgroundImageSourceProperty = DependencyProperty.Register("BackgroundImageSource", typeof(ImageSource), typeof(CircularGaugeBase), new FrameworkPropertyMetadata((ImageSource)null, FrameworkPropertyMetadataOptions.AffectsRender));
			// The default 0.7846 is 765/975 (0.784615...) rounded to four places, the ratio the
			// CircularOrb preset assigns. The validator makes WPF reject any value outside 0..1
			// with an ArgumentException.
			BackgroundRadiusRatioProperty = DependencyProperty.Register("BackgroundRadiusRatio", typeof(double), typeof(CircularGaugeBase), new FrameworkPropertyMetadata(0.7846, FrameworkPropertyMetadataOptions.AffectsRender), new ValidateValueCallback(IsBetweenZeroAndOneInclusive));

			// The defaults CircularOrb for the background and CircularMediumRim for the rim are
			// what the CircularOrb frame preset writes. This keeps an untouched gauge consistent
			// with its default FrameType.
			BackgroundTypeProperty = DependencyProperty.Register("BackgroundType", typeof(CircularBackgroundType), typeof(CircularGaugeBase), new FrameworkPropertyMetadata(CircularBackgroundType.CircularOrb, FrameworkPropertyMetadataOptions.AffectsRender));
			// WPF does not raise change callbacks for default values, so the CircularOrb preset
			// never runs for an untouched gauge. Consistency with it depends on the matching
			// defaults of the three properties the preset writes.
			FrameTypeProperty = DependencyProperty.Register("FrameType", typeof(CircularFrameType), typeof(CircularGaugeBase), new FrameworkPropertyMetadata(CircularFrameType.CircularOrb, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(OnFrameTypeChanged)));
			// The callback only swaps the glass element; the default None never fires it, which is
			// why the constructor builds the first element itself.
			GlassTypeProperty = DependencyProperty.Register("GlassType", typeof(CircularGlassType), typeof(CircularGaugeBase), new FrameworkPropertyMetadata(CircularGlassType.None, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(OnGlassTypeChanged)));
			// Radius is registered as attached and inherited, so elements below the gauge can read
			// the gauge's value through GetRadius. AffectsArrange and AffectsRender make a change
			// both re-lay out and redraw the control. The callback recomputes the unit bases.
			RadiusProperty = DependencyProperty.RegisterAttached("Radius", typeof(Unit), typeof(CircularGaugeBase), new FrameworkPropertyMetadata(Unit.Percentage(100), FrameworkPropertyMetadataOptions.Inherits | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(OnRadiusChanged)), new ValidateValueCallback(Unit.ValidateIsPositive));
			RimGeometryProperty = DependencyProperty.Register("RimGeometry", typeof(Geometry), typeof(CircularGaugeBase), new FrameworkPropertyMetadata((Geometry)null, FrameworkPropertyMetadataOptions.AffectsRender));
			RimImageSourceProperty = DependencyProperty.Register("RimImageSource", typeof(ImageSource), typeof(CircularGaugeBase), new FrameworkPropertyMetadata((ImageSource)null, FrameworkPropertyMetadataOptions.AffectsRender));
			RimTypeProperty = DependencyProperty.Register("RimType", typeof(CircularRimType), typeof(CircularGaugeBase), new FrameworkPropertyMetadata(CircularRimType.CircularMediumRim, FrameworkPropertyMetadataOptions.AffectsRender));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CircularGaugeBase"/> class.
		/// </summary>
		protected CircularGaugeBase() {
			// Needed because the default GlassType never triggers its callback. Without this call
			// the glass field would stay null and the measure, arrange and logical-children code
			// would silently leave the glass out.
			this.OnGlassTypeChanged();
		}

		/// <summary>
		/// Occurs when the frame background and rim type properties change.
		/// </summary>
		private static void OnFrameTypeChanged(DependencyObject source, DependencyPropertyChangedEventArgs e) {
			// The cast and null check make the static callback a no-op for any source that is not
			// a CircularGaugeBase. Otherwise it forwards to the instance method of the same name.
			CircularGaugeBase gauge = source as CircularGaugeBase;
			if (gauge != null)
				gauge.OnFrameTypeChanged();
		}

		/// <summary>
		/// Occurs when the glass type property changes.
		/// </summary>
		private static void OnGlassTypeChanged(DependencyObject source, DependencyPropertyChangedEventArgs e) {
			CircularGaugeBase gauge = source as CircularGaugeBase;
			if (gauge != null)
				gauge.OnGlassTypeChanged();
		}

		/// <summary>
		/// Occurs when the circular scale radius property changes.
		/// </summary>
		private static void OnRadiusChanged(DependencyObject source, DependencyPropertyChangedEventArgs e) {
			// Because Radius is attached and inherited, this callback can be raised on descendant
			// elements that are not gauges. The null check ignores those, so only the gauge itself
			// recomputes its unit bases.
			CircularGaugeBase gauge = source as CircularGaugeBase;
			if (gauge != null)
				gauge.UpdateUnitBases();
		}

		/// <summary>
		/// Occurs when the property value has changed.
		/// </summary>
		private void OnFrameTypeChanged() {
			// Each branch writes BackgroundType, RimType and BackgroundRadiusRatio as local
			// values, overwriting anything set before. In markup, a background or rim type set
			// ahead of FrameType is lost once FrameType changes. A value matching no case leaves
			// all three untouched. Setting FrameType to its current value raises no callback, so
			// manual edits stay until FrameType actually changes.
			switch (this.FrameType) {
				case CircularFrameType.None:
					this.BackgroundType = CircularBackgroundType.None;
					this.RimType = CircularRimType.None;
					// A ratio of 0 passes validation because the range check is inclusive. Nothing
					// is drawn from it anyway, since background type None makes the background
					// renderer return at once.
					this.BackgroundRadiusRatio = 0;
					break;
				case CircularFrameType.ClippedRectangle:
					this.BackgroundType = CircularBackgroundType.CircularDarkEdge;
					this.RimType = CircularRimType.ClippedRectangle;
					// 885/975 is about 0.9077. With a 100 px radius the background circle is about
					// 90.77 px, so roughly a 9.2 px band of the rim stays visible around it.
					this.BackgroundRadiusRatio = 885.0 / 975.0;
					break;
				case CircularFrameType.CircularGear:
					this.BackgroundType = CircularBackgroundType.CircularSideGradient;
					this.RimType = CircularRimType.CircularGearRim;
					this.BackgroundRadiusRatio = 840.0 / 975.0;
					break;
				case CircularFrameType.SemicircularClippedRectangle:
					this.BackgroundType = CircularBackgroundType.SemicircularTopGradient;
					this.RimType = CircularRimType.SemicircularClippedRectangle;
					// Given as a decimal literal. At a 100 px radius it makes the background
					// radius about 89.6 px.
					this.BackgroundRadiusRatio = 0.8961538461538462;
					break;
				case CircularFrameType.CircularDarkEdge:
					this.BackgroundType = CircularBackgroundType.CircularDarkEdge;
					this.RimType = CircularRimType.CircularNoRimSideGradient;
					this.BackgroundRadiusRatio = 885.0 / 975.0;
					break;
				case CircularFrameType.FanRoundedRectangle:
					this.BackgroundType = CircularBackgroundType.FanSideGradient;
					this.RimType = CircularRimType.FanRoundedRectangle;
					this.BackgroundRadiusRatio = 0.9115384615384615;
					break;
				case CircularFrameType.SemicircularThickRim:
					this.BackgroundType = CircularBackgroundType.SemicircularOrb;
					this.RimType = CircularRimType.SemicircularThickRim;
					this.BackgroundRadiusRatio = 885.0 / 975.0;
					break;
				case CircularFrameType.CircularTopGradient:
					this.BackgroundType = CircularBackgroundType.CircularTopGradient;
					this.RimType = CircularRimType.CircularNoRimMediumGradient;
					// 930/975 is about 0.9538, leaving only about a 4.6 px rim band at a 100 px
					// radius, which suits the no-rim rim types these presets pair with.
					this.BackgroundRadiusRatio = 930.0 / 975.0;
					break;
				case CircularFrameType.CircularEclipseShade:
					this.BackgroundType = CircularBackgroundType.CircularEclipseShade;
					this.RimType = CircularRimType.CircularNoRimMediumGradient;
					this.BackgroundRadiusRatio = 930.0 / 975.0;
					break;
				case CircularFrameType.SemicircularRoundedRectangle:
					this.BackgroundType = CircularBackgroundType.SemicircularSideGradient;
					this.RimType = CircularRimType.SemicircularRoundedRectangle;
					this.BackgroundRadiusRatio = 0.8961538461538462;
					break;
				case CircularFrameType.RoundedRectangle:
					this.BackgroundType = CircularBackgroundType.CircularTopGradient;
					this.RimType = CircularRimType.RoundedRectangle;
					this.BackgroundRadiusRatio = 885.0 / 975.0;
					break;
				case CircularFrameType.CircularThickRim:
					this.BackgroundType = CircularBackgroundType.CircularSideGradient;
					this.RimType = CircularRimType.CircularThickRim;
					this.BackgroundRadiusRatio = 855.0 / 975.0;
					break;
				case CircularFrameType.CircularOrb:
					this.BackgroundType = CircularBackgroundType.CircularOrb;
					this.RimType = CircularRimType.CircularMediumRim;
					// 765/975 = 0.784615..., so the background radius is about 78.46 px at a 100
					// px radius; this equals the registered default ratio to four places.
					this.BackgroundRadiusRatio = 765.0 / 975.0;
					break;
				case CircularFrameType.CircularThickRimEclipse:
					this.BackgroundType = CircularBackgroundType.CircularEclipseShade;
					this.RimType = CircularRimType.CircularThinRim;
					this.BackgroundRadiusRatio = 840.0 / 975.0;
					break;
				case CircularFrameType.FanClippedRectangle:
					this.BackgroundType = CircularBackgroundType.FanTopGradient;
					this.RimType = CircularRimType.FanClippedRectangle;
					this.BackgroundRadiusRatio = 0.9115384615384615;
					break;
				case CircularFrameType.SemicircularThinRim:
					this.BackgroundType = CircularBackgroundType.SemicircularSideGradient;
					this.RimType = CircularRimType.SemicircularThinRim;
					this.BackgroundRadiusRatio = 930.0 / 975.0;
					break;
			}
		}

		/// <summary>
		/// Recreates the glass effect for the current glass type.
		/// </summary>
		private void OnGlassTypeChanged() {
			// The previous layer is detached from both trees before it is replaced, so only one
			// glass layer stays a child of the gauge. It is removed from the visual tree first and
			// the logical tree second, the reverse of how it was added.
			if (this.glassEffect != null) {
				((IVisualParent)this).RemoveVisualChild(this.glassEffect);
				((ILogicalParent)this).RemoveLogicalChild(this.glassEffect);
			}

			// A fresh layer is built for the current GlassType even when that type is None, so
			// some glass element always exists after construction.
			this.glassEffect = new CircularGlassEffect(this.GlassType);
			((ILogicalParent)this).AddLogicalChild(this.glassEffect);
			((IVisualParent)this).AddVisualChild(this.glassEffect);
			// The z-index of 100 is applied after attaching; it decides where the glass falls
			// among the gauge's other layered elements.
			GaugeElement.SetZIndex(this.glassEffect, 100);
		}

		/// <summary>
		/// Arranges the content of the control.
		/// </summary>
		/// <param name="finalSize">The <see cref="T:System.Windows.Size"/> that this control should use to arrange its child content.</param>
		/// <returns>
		/// The <see cref="T:System.Windows.Size"/> that represents the arranged size of this control and its child content.
		/// </returns>
		protected override Size ArrangeOverride(Size finalSize) {
			// The glass is arranged over the full final size from the origin, so it covers the
			// whole control whatever Radius is. The base arrange then handles the remaining
			// content.
			if (this.glassEffect != null)
				this.glassEffect.Arrange(new Rect(new Point(0, 0), finalSize));
			return base.ArrangeOverride(finalSize);
		}

		/// <summary>
		/// Gets or sets the background geometry of the gauge.
		/// </summary>
		/// <value>A <see cref="Geometry"/> value that represents the background geometry of the gauge; the default is <see langword="null"/>.</value>
		public Geometry BackgroundGeometry {
			get { return (Geometry)GetValue(BackgroundGeometryProperty); }
			set { this.SetValue(BackgroundGeometryProperty, value); }
		}

		/// <summary>
		/// Gets or sets the background image source of the gauge.
		/// </summary>
		/// <value>A <see cref="ImageSource"/> value that represents the background image source of the gauge; the default is <see langword="null"/>.</value>
		public ImageSource BackgroundImageSource {
			get { return (ImageSource)GetValue(BackgroundImageSourceProperty); }
			set { SetValue(BackgroundImageSourceProperty, value); }
		}

		/// <summary>
		/// Gets or sets the radius ratio of the background geometry or image content.
		/// </summary>
		/// <value>A <see cref="double"/> value that represents the ratio by which the radius of the circular background is multiplied to calculate the radius of the background geometry or image content; the default is 0.7846.</value>
		public double BackgroundRadiusRatio {
			get { return (double)this.GetValue(BackgroundRadiusRatioProperty); }
			set { this.SetValue(BackgroundRadiusRatioProperty, value); }
		}

		/// <summary>
		/// Gets or sets the background frame of the gauge.
		/// </summary>
		/// <value>A <see cref="CircularBackgroundType"/> value that represents the background frame of the gauge; the default is <see cref="CircularBackgroundType.CircularOrb"/>.</value>
		public CircularBackgroundType BackgroundType {
			get { return (CircularBackgroundType)GetValue(BackgroundTypeProperty); }
			set { SetValue(BackgroundTypeProperty, value); }
		}

		/// <summary>
		/// Gets or sets the frame of the gauge.
		/// </summary>
		/// <value>A <see cref="CircularFrameType"/> value that represents the frame of the gauge; the default is <see cref="CircularFrameType.CircularOrb"/>.</value>
		public CircularFrameType FrameType {
			get { return (CircularFrameType)GetValue(FrameTypeProperty); }
			set { SetValue(FrameTypeProperty, value); }
		}

		/// <summary>
		/// Gets the value of the attached <see cref="RadiusProperty"/> property.
		/// </summary>
		/// <param name="obj">The <see cref="DependencyObject"/> from which to read the attached property value.</param>
		/// <returns>The current attached <see cref="RadiusProperty"/> property value.</returns>
		[AttachedPropertyBrowsableForChildren(IncludeDescendants=true)]
		public static Unit GetRadius(DependencyObject obj) {
			if (obj == null)
				throw new ArgumentNullException("obj");
			return (Unit)obj.GetValue(RadiusProperty);
		}

		/// <summary>
		/// Gets or sets the circular glass effect of the gauge.
		/// </summary>
		/// <value>A <see cref="CircularGlassType"/> value that indicates the circular glass effect of the gauge; the default is <see cref="CircularGlassType.None"/>.</value>
		public CircularGlassType GlassType {
			get { return (CircularGlassType)GetValue(GlassTypeProperty); }
			set { SetValue(GlassTypeProperty, value); }
		}

		/// <summary>
		/// Returns the logical tree children.
		/// </summary>
		/// <value>An <see cref="T:System.Collections.IEnumerator"/> value that represents the children of this object in the logical tree.</value>
		protected override IEnumerator LogicalChildren {
			// Adds the glass layer to the base class's logical children so that logical-tree
			// walks, such as resource lookup and property inheritance, reach it.
			get { return LogicalTreeHelperExtended.Merge(base.LogicalChildren, this.glassEffect); }
		}

		/// <summary>
		/// Measures the size required for the control.
		/// </summary>
		/// <param name="availableSize">The size available to the control.</param>
		/// <returns>A <see cref="T:System.Windows.Size"/> value that represents the measured size required for the control.</returns>
		protected override Size MeasureOverride(Size availableSize) {
			// The glass is measured with the full available size before the base measure. Its
			// desired size does not change the gauge's result, which comes only from the base.
			if (this.glassEffect != null)
				this.glassEffect.Measure(availableSize);
			return base.MeasureOverride(availableSize);
		}

		/// <summary>
		/// Occurs when the gauge control content needs to be rendered.
		/// </summary>
		/// <param name="drawingContext">The drawing instructions for the gauge.</param>
		protected override void OnRender(DrawingContext drawingContext) {
			// The order matters. Each rim shape is a filled disc or plate, so the background,
			// drawn second at the smaller ratio radius, covers the rim's centre and leaves only a
			// ring visible. Swapping the two calls would hide the background under the rim fill.
			this.RenderFrameRim(drawingContext);
			this.RenderFrameBackground(drawingContext);

			// The base render runs last, so whatever it draws lies above the frame.
			base.OnRender(drawingContext);
		}

		/// <summary>
		/// Gets or sets the radius of the circular scale, which is the distance from the center of the gauge to the curve of the scale.
		/// </summary>
		/// <value>A <see cref="Unit"/> structure that represents the radius of the circular scale, which is the distance from the center of the gauge to the curve of the scale.</value>
		public Unit Radius {
			get { return (Unit)GetValue(RadiusProperty); }
			set { SetValue(RadiusProperty, value); }
		}

		/// <summary>
		/// Renders the background of the frame.
		/// </summary>
		/// <param name="drawingContext">The drawing instructions for the background.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		[SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode")]
		protected virtual void RenderFrameBackground(DrawingContext drawingContext) {
			if (drawingContext == null)
				throw new ArgumentNullException("drawingContext");

			// Returns before any geometry is built. The None preset relies on this, since its
			// ratio of 0 would otherwise give a zero-size shape.
			if (this.BackgroundType == CircularBackgroundType.None)
				return;

			// The frame is always centred in the control. Radius is resolved against half the
			// smaller side: for a 300 x 200 control the centre is (150, 100) and the base is 100,
			// so 100 percent gives 100 px.
			Point center = new Point(this.ActualWidth / 2, this.ActualHeight / 2);
			double pixels = this.Radius.GetPixels(Math.Min(this.ActualWidth / 2, this.ActualHeight / 2));
			// step is one thirteenth of the full radius and is taken before any case scales pixels
			// by the ratio, so pen widths follow the outer radius. At 100 px, step is about 7.69
			// and the 0.3 step pens are about 2.31 px wide.
			double step = pixels / 13;

			bool isBackgroundEffectEnabled = false;
			Color backgroundColor = Colors.Transparent;
			// The shaded effects need a SolidColorBrush background, because they derive their
			// colours from a single Color. Any other brush leaves the effect off and is drawn as
			// it is. A null Background fills nothing, since DrawGeometry with a null brush and a
			// null pen draws nothing.
			SolidColorBrush backgroundBrush = this.Background as SolidColorBrush;
			if (backgroundBrush != null) {
				isBackgroundEffectEnabled = this.IsBackgroundEffectEnabled;
				backgroundColor = backgroundBrush.Color;
			}

			// Each case scales pixels by BackgroundRadiusRatio before building its shape; the
			// image case does so only when an image is set. Background types that match no case
			// draw nothing.
			switch (this.BackgroundType) {
				case CircularBackgroundType.CircularDarkEdge: {
						// With a 100 px radius and the ClippedRectangle preset ratio 885/975, this
						// circle's radius is about 90.77 px.
						pixels *= this.BackgroundRadiusRatio;
						Geometry geometry = new EllipseGeometry(center, pixels, pixels);
						if (isBackgroundEffectEnabled) {
							// The circle fills the brush's box, so its edge lies at relative
							// radius 0.5. Against a gradient radius of 0.6, the edge falls at
							// offset 0.5/0.6, about 0.83, between the 0.65 stop and the black
							// stop.
							RadialGradientBrush brush = new RadialGradientBrush();
							brush.Center = new Point(0.5, 0.5);
							brush.GradientOrigin = new Point(0.5, 0.5);
							brush.RadiusX = brush.RadiusY = 0.6;
							brush.GradientStops.Add(new GradientStop(ColorHelper.Lighten(backgroundColor, 2), 0));
							brush.GradientStops.Add(new GradientStop(ColorHelper.Lighten(backgroundColor, 1), 0.65));
							brush.GradientStops.Add(new GradientStop(Colors.Black, 1));
							drawingContext.DrawGeometry(brush, new Pen(Brushes.Black, 1), geometry);
						}
						else
							drawingContext.DrawGeometry(this.Background, null, geometry);
					}
					break;

				case CircularBackgroundType.CircularEclipseShade: {
						pixels *= this.BackgroundRadiusRatio;
						Geometry geometry = new EllipseGeometry(center, pixels, pixels);
						if (isBackgroundEffectEnabled) {
							// Three layers in this order: a vertical linear fill of the whole
							// circle, the same fill on a smaller shade circle, then a radial fill
							// plus outline over the whole circle. The last layer is drawn on top,
							// so the earlier ones show only through its transparent parts.
							Brush brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(backgroundColor, 3), ColorHelper.Lighten(backgroundColor, 5), LinearGradientType.TopToBottom);
							drawingContext.DrawGeometry(brush, null, geometry);

							// Halving pixels gives a shade circle whose centre lies half the
							// radius above the main centre. At radius 78.46 around (150, 100) it
							// is 39.23 px centred at y 60.77, touching the main circle's top at y
							// 21.54 and reaching its centre at y 100.
							pixels /= 2;
							Geometry shadeGeometry = new EllipseGeometry(new Point(center.X, center.Y - pixels), pixels, pixels);
							drawingContext.DrawGeometry(brush, null, shadeGeometry);

							// The radial layer's origin sits at the upper middle of the box (0.5,
							// 0.25), and its radius of 1 spans the full box width, so the shading
							// fades from the top towards the edges.
							RadialGradientBrush radialBrush = new RadialGradientBrush();
							radialBrush.Center = new Point(0.5, 0.25);
							radialBrush.GradientOrigin = new Point(0.5, 0.25);
							radialBrush.RadiusX = radialBrush.RadiusY = 1;
							radialBrush.GradientStops.Add(new GradientStop(ColorHelper.Lighten(backgroundColor, 2.5f, 50), 0));
							radialBrush.GradientStops.Add(new GradientStop(ColorHelper.Darken(backgroundColor, 7, 50), 0.3));
							radialBrush.GradientStops.Add(new GradientStop(ColorHelper.Darken(backgroundColor, 3, 100), 1));

							Pen pen = new Pen();
							pen.Brush = LinearGradientBrushExtension.CreateBrush(backgroundColor, ColorHelper.Darken(backgroundColor, 7, 100), LinearGradientType.TopToBottom);
							pen.Thickness = step * 0.3;
							// Pens straddle the geometry's outline, so half of this step * 0.3
							// stroke lies outside the circle's radius.
							drawingContext.DrawGeometry(radialBrush, pen, geometry);
						}
						else
							drawingContext.DrawGeometry(this.Background, null, geometry);
					}
					break;

				case CircularBackgroundType.CircularOrb: {
						pixels *= this.BackgroundRadiusRatio;
						Geometry backgroundGeometry = new EllipseGeometry(center, pixels, pixels);
						if (isBackgroundEffectEnabled) {
							RadialGradientBrush brush = new RadialGradientBrush();
							// The highlight sits toward the upper right at (0.65, 0.35) and starts
							// as white with alpha 170 of 255, so the background colour partly
							// shows through it at the centre of the highlight.
							brush.Center = new Point(0.65, 0.35);
							brush.GradientOrigin = new Point(0.65, 0.35);
							brush.RadiusX = brush.RadiusY = 0.8;
							brush.GradientStops.Add(new GradientStop(Color.FromArgb(170, 255, 255, 255), 0));
							brush.GradientStops.Add(new GradientStop(backgroundColor, 0.65));
							brush.GradientStops.Add(new GradientStop(Colors.Black, 1));
							drawingContext.DrawGeometry(brush, new Pen(Brushes.Black, 1), backgroundGeometry);
						}
						else
							drawingContext.DrawGeometry(this.Background, null, backgroundGeometry);
					}
					break;

				case CircularBackgroundType.CircularSideGradient: {
						pixels *= this.BackgroundRadiusRatio;
						Geometry geometry = new EllipseGeometry(center, pixels, pixels);
						if (isBackgroundEffectEnabled) {
							// The first draw is a diagonal white-to-colour fill with a stroke; the
							// second draws a radial fill on the same circle without a pen. The
							// second fill covers the first fill and the inner half of the stroke,
							// so only the stroke's outer half stays visible.
							Brush brush = LinearGradientBrushExtension.CreateBrush(Colors.White, backgroundColor, LinearGradientType.TopLeftToBottomRight);
							Pen pen = new Pen();
							pen.Brush = LinearGradientBrushExtension.CreateBrush(backgroundColor, ColorHelper.Darken(backgroundColor, 7), LinearGradientType.BottomToTop);
							pen.Thickness = step * 0.3;
							drawingContext.DrawGeometry(brush, pen, geometry);

							RadialGradientBrush radialBrush = new RadialGradientBrush();
							radialBrush.Center = new Point(0.75, 0.25);
							radialBrush.GradientOrigin = new Point(0.75, 0.25);
							radialBrush.RadiusX = radialBrush.RadiusY = 1;
							radialBrush.GradientStops.Add(new GradientStop(ColorHelper.Lighten(backgroundColor, 2.5f, 200), 0));
							radialBrush.GradientStops.Add(new GradientStop(ColorHelper.Darken(backgroundColor, 7, 200), 0.3));
							radialBrush.GradientStops.Add(new GradientStop(backgroundColor, 1));
							drawingContext.DrawGeometry(radialBrush, null, geometry);
						}
						else
							drawingContext.DrawGeometry(this.Background, null, geometry);
					}
					break;

				case CircularBackgroundType.CircularTopGradient: {
						// The radial fill's highlight lies at the upper centre (0.5, 0.25). The
						// vertical gradient pen forms the edge, and its outer half lies outside
						// the circle.
						pixels *= this.BackgroundRadiusRatio;
						Geometry backgroundGeometry = new EllipseGeometry(center, pixels, pixels);
						if (isBackgroundEffectEnabled) {
							RadialGradientBrush brush = new RadialGradientBrush();
							brush.Center = new Point(0.5, 0.25);
							brush.GradientOrigin = new Point(0.5, 0.25);
							brush.RadiusX = brush.RadiusY = 1;
							brush.GradientStops.Add(new GradientStop(ColorHelper.Lighten(backgroundColor, 5), 0));
							brush.GradientStops.Add(new GradientStop(ColorHelper.Darken(backgroundColor, 3), 0.5));
							brush.GradientStops.Add(new GradientStop(backgroundColor, 1));

							Pen pen = new Pen();
							pen.Brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Lighten(backgroundColor, 2), ColorHelper.Darken(backgroundColor, 0), LinearGradientType.BottomToTop);
							pen.Thickness = step * 0.3;
							drawingContext.DrawGeometry(brush, pen, backgroundGeometry);
						}
						else
							drawingContext.DrawGeometry(this.Background, null, backgroundGeometry);
					}
					break;

				case CircularBackgroundType.CustomBackgroundGeometry: {
						Geometry backgroundGeometry = this.BackgroundGeometry;
						// This return leaves the whole method, not just the case. It is harmless
						// now because nothing follows the switch, but code added after the switch
						// would be skipped when no geometry is set.
						if (backgroundGeometry == null)
							return;

						pixels *= this.BackgroundRadiusRatio;
						Rect bounds = backgroundGeometry.Bounds;
						// The offsets move the centre of the geometry's bounds onto the control
						// centre. Bounds (0, 0, 50, 20) with centre (150, 100) give offsetX 125
						// and offsetY 90.
						double offsetX = center.X - (bounds.Left + (bounds.Width / 2));
						double offsetY = center.Y - (bounds.Top + (bounds.Height / 2));
						// X and Y are scaled independently, so the geometry is stretched to fill a
						// 2 * pixels square whatever its own aspect ratio. The 50 x 20 example at
						// pixels 78.46 gets scales of about 3.14 and 7.85.
						double scaleX = pixels * 2 / bounds.Width;
						double scaleY = pixels * 2 / bounds.Height;
						// A TransformGroup applies its children in order: the shape is first moved
						// onto the centre, then scaled about that centre. Reversing the two would
						// scale about the centre before moving, which changes both the size and
						// the placement.
						TransformGroup transform = new TransformGroup();
						transform.Children.Add(new TranslateTransform(offsetX, offsetY));
						transform.Children.Add(new ScaleTransform(scaleX, scaleY, center.X, center.Y));
						// The pushed transform applies to everything drawn until the matching Pop.
						// The Pop sits in finally so that later drawing, including the base
						// render, is never left transformed.
						drawingContext.PushTransform(transform);

						Brush brush;
						// With effects enabled, the custom shape gets a horizontal left-to-right
						// gradient built from the background colour. Otherwise it uses the
						// Background brush as it is.
						if (isBackgroundEffectEnabled)
							brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(backgroundColor, 0), ColorHelper.Lighten(backgroundColor, 4), LinearGradientType.LeftToRight);
						else
							brush = this.Background;

						try {
							drawingContext.DrawGeometry(brush, null, backgroundGeometry);
						}
						finally {
							drawingContext.Pop();
						}
					}
					break;

				case CircularBackgroundType.CustomBackgroundImage:
					if (this.BackgroundImageSource != null) {
						pixels *= this.BackgroundRadiusRatio;
						// 1.414 is about the square root of 2. A square of side 1.414 * r has a
						// half diagonal of about 0.9997 * r, so the image's corners land on the
						// background circle. At r = 78.46 around (150, 100) the rectangle starts
						// at (94.53, 44.53) with a side of about 110.94.
						double scale = 1.414;
						ImageDrawing imageDrawing = new ImageDrawing(this.BackgroundImageSource, new Rect(center.X - (scale * pixels / 2), center.Y - (scale * pixels / 2), scale * pixels, scale * pixels));
						drawingContext.DrawDrawing(imageDrawing);
					}
					break;

				case CircularBackgroundType.FanSideGradient: {
						pixels *= this.BackgroundRadiusRatio;
						// The fan shape is built from the centre and the scaled radius. The brush
						// and pen pattern matches the other gradient cases; the side and top fan
						// variants differ only in the radial highlight's centre, (0.25, 0.25)
						// here.
						Geometry backgroundGeometry = GeometryFactory.Create(new FanShape(center, pixels));
						if (isBackgroundEffectEnabled) {
							RadialGradientBrush brush = new RadialGradientBrush();
							brush.Center = new Point(0.25, 0.25);
							brush.GradientOrigin = new Point(0.25, 0.25);
							brush.RadiusX = brush.RadiusY = 1;
							brush.GradientStops.Add(new GradientStop(ColorHelper.Lighten(backgroundColor, 5), 0));
							brush.GradientStops.Add(new GradientStop(ColorHelper.Darken(backgroundColor, 3), 0.5));
							brush.GradientStops.Add(new GradientStop(backgroundColor, 1));

							Pen pen = new Pen();
							pen.Brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Lighten(backgroundColor, 2), ColorHelper.Darken(backgroundColor, 0), LinearGradientType.BottomToTop);
							pen.Thickness = step * 0.3;
							drawingContext.DrawGeometry(brush, pen, backgroundGeometry);
						}
						else
							drawingContext.DrawGeometry(this.Background, null, backgroundGeometry);
					}
					break;

				case CircularBackgroundType.FanTopGradient: {
						pixels *= this.BackgroundRadiusRatio;
						// Identical to the side-gradient fan except that the highlight centre is
						// (0.5, 0.25), the upper middle.
						Geometry backgroundGeometry = GeometryFactory.Create(new FanShape(center, pixels));
						if (isBackgroundEffectEnabled) {
							RadialGradientBrush brush = new RadialGradientBrush();
							brush.Center = new Point(0.5, 0.25);
							brush.GradientOrigin = new Point(0.5, 0.25);
							brush.RadiusX = brush.RadiusY = 1;
							brush.GradientStops.Add(new GradientStop(ColorHelper.Lighten(backgroundColor, 5), 0));
							brush.GradientStops.Add(new GradientStop(ColorHelper.Darken(backgroundColor, 3), 0.5));
							brush.GradientStops.Add(new GradientStop(backgroundColor, 1));

							Pen pen = new Pen();
							pen.Brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Lighten(backgroundColor, 2), ColorHelper.Darken(backgroundColor, 0), LinearGradientType.BottomToTop);
							pen.Thickness = step * 0.3;
							drawingContext.DrawGeometry(brush, pen, backgroundGeometry);
						}
						else
							drawingContext.DrawGeometry(this.Background, null, backgroundGeometry);
					}
					break;

				case CircularBackgroundType.SemicircularOrb: {
						pixels *= this.BackgroundRadiusRatio;
						// Same radial fill as the semicircular top gradient but drawn without a
						// pen, so this shape has no stroked edge.
						Geometry backgroundGeometry = GeometryFactory.Create(new SemicircleShape(center, pixels));
						if (isBackgroundEffectEnabled) {
							RadialGradientBrush brush = new RadialGradientBrush();
							brush.Center = new Point(0.5, 0.25);
							brush.GradientOrigin = new Point(0.5, 0.25);
							brush.RadiusX = brush.RadiusY = 1;
							brush.GradientStops.Add(new GradientStop(ColorHelper.Lighten(backgroundColor, 5), 0));
							brush.GradientStops.Add(new GradientStop(ColorHelper.Darken(backgroundColor, 3), 0.5));
							brush.GradientStops.Add(new GradientStop(backgroundColor, 1));
							drawingContext.DrawGeometry(brush, null, backgroundGeometry);
						}
						else
							drawingContext.DrawGeometry(this.Background, null, backgroundGeometry);
					}
					break;

				case CircularBackgroundType.SemicircularSideGradient: {
						pixels *= this.BackgroundRadiusRatio;
						// The semicircle variants repeat the fan pattern; this one puts the
						// highlight at (0.25, 0.25), the upper left.
						Geometry backgroundGeometry = GeometryFactory.Create(new SemicircleShape(center, pixels));
						if (isBackgroundEffectEnabled) {
							RadialGradientBrush brush = new RadialGradientBrush();
							brush.Center = new Point(0.25, 0.25);
							brush.GradientOrigin = new Point(0.25, 0.25);
							brush.RadiusX = brush.RadiusY = 1;
							brush.GradientStops.Add(new GradientStop(ColorHelper.Lighten(backgroundColor, 5), 0));
							brush.GradientStops.Add(new GradientStop(ColorHelper.Darken(backgroundColor, 3), 0.5));
							brush.GradientStops.Add(new GradientStop(backgroundColor, 1));

							Pen pen = new Pen();
							pen.Brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Lighten(backgroundColor, 2), ColorHelper.Darken(backgroundColor, 0), LinearGradientType.BottomToTop);
							pen.Thickness = step * 0.3;
							drawingContext.DrawGeometry(brush, pen, backgroundGeometry);
						}
						else
							drawingContext.DrawGeometry(this.Background, null, backgroundGeometry);
					}
					break;

				case CircularBackgroundType.SemicircularTopGradient: {
						pixels *= this.BackgroundRadiusRatio;
						Geometry backgroundGeometry = GeometryFactory.Create(new SemicircleShape(center, pixels));
						if (isBackgroundEffectEnabled) {
							RadialGradientBrush brush = new RadialGradientBrush();
							brush.Center = new Point(0.5, 0.25);
							brush.GradientOrigin = new Point(0.5, 0.25);
							brush.RadiusX = brush.RadiusY = 1;
							brush.GradientStops.Add(new GradientStop(ColorHelper.Lighten(backgroundColor, 5), 0));
							brush.GradientStops.Add(new GradientStop(ColorHelper.Darken(backgroundColor, 3), 0.5));
							brush.GradientStops.Add(new GradientStop(backgroundColor, 1));

							Pen pen = new Pen();
							pen.Brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Lighten(backgroundColor, 2), ColorHelper.Darken(backgroundColor, 0), LinearGradientType.BottomToTop);
							pen.Thickness = step * 0.3;
							drawingContext.DrawGeometry(brush, pen, backgroundGeometry);
						}
						else
							drawingContext.DrawGeometry(this.Background, null, backgroundGeometry);
					}
					break;
			}
		}

		/// <summary>
		/// Renders the rim of the frame.
		/// </summary>
		/// <param name="drawingContext">The drawing instructions for the rim.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode")]
		protected virtual void RenderFrameRim(DrawingContext drawingContext) {
			if (drawingContext == null)
				throw new ArgumentNullException("drawingContext");

			// Returns before any geometry is built; the None frame preset relies on this together
			// with background type None.
			if (this.RimType == CircularRimType.None)
				return;

			// Same centre and pixel radius as the background, but the rim is never scaled by
			// BackgroundRadiusRatio, so it fills the full radius and the background later covers
			// its inner part.
			Point center = new Point(this.ActualWidth / 2, this.ActualHeight / 2);
			double pixels = this.Radius.GetPixels(Math.Min(this.ActualWidth / 2, this.ActualHeight / 2));
			double step = pixels / 13;

			bool isRimEffectEnabled = false;
			Color rimColor = Colors.Transparent;
			// Same rule as the background: the shaded rim effects need a SolidColorBrush RimBrush,
			// and any other brush is drawn as it is.
			SolidColorBrush rimBrush = this.RimBrush as SolidColorBrush;
			if (rimBrush != null) {
				isRimEffectEnabled = this.IsRimEffectEnabled;
				rimColor = rimBrush.Color;
			}

			switch (this.RimType) {
				case CircularRimType.CircularGearRim: {
						// The fixed 5 px offset does not scale with the gauge, so the gear's teeth
						// keep the same size at every radius. The shape takes the 2 * pixels
						// bounding square, this offset and the literal 12.
						double offset = 5;
						Geometry geometry = GeometryFactory.Create(new GearRingShape(new Rect(center.X - pixels, center.Y - pixels, pixels * 2, pixels * 2), offset, 12));
						if (isRimEffectEnabled) {
							// Three layers when effects are on: a disc at pixels minus 3, the gear
							// ring over it with a 1 px stroke in the rim colour, then an inner
							// disc. At 100 px the discs are 97 and about 87.69 px.
							double radius = pixels - (offset - 2);
							Geometry rimGeometry = new EllipseGeometry(center, radius, radius);
							Brush brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 0), ColorHelper.Lighten(rimColor, 4), LinearGradientType.TopToBottom);
							drawingContext.DrawGeometry(brush, null, rimGeometry);

							brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 0), ColorHelper.Lighten(rimColor, 2), LinearGradientType.BottomToTop);
							drawingContext.DrawGeometry(brush, new Pen(new SolidColorBrush(rimColor), 1), geometry);

							radius = pixels - (step * 1.6);
							rimGeometry = new EllipseGeometry(center, radius, radius);
							brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 0), ColorHelper.Lighten(rimColor, 2), LinearGradientType.TopToBottom);
							drawingContext.DrawGeometry(brush, null, rimGeometry);
						}
						else
							drawingContext.DrawGeometry(this.RimBrush, null, geometry);
					}
					break;

				case CircularRimType.CircularNoRimMediumGradient: {
						// A single disc at full radius; only the background drawn over it
						// afterwards turns it into a ring. The CircularTopGradient preset ratio
						// leaves about 4.6 px at a 100 px radius.
						EllipseGeometry rimGeometry = new EllipseGeometry(center, pixels, pixels);
						if (isRimEffectEnabled) {
							Brush brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 5), ColorHelper.Lighten(rimColor, 2), LinearGradientType.TopLeftToBottomRight, 1);
							drawingContext.DrawGeometry(brush, null, rimGeometry);
						}
						else
							drawingContext.DrawGeometry(this.RimBrush, null, rimGeometry);
					}
					break;

				case CircularRimType.CircularNoRimSideGradient: {
						EllipseGeometry rimGeometry = new EllipseGeometry(center, pixels, pixels);
						if (isRimEffectEnabled) {
							Brush brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 0), ColorHelper.Lighten(rimColor, 4), LinearGradientType.TopToBottom);
							drawingContext.DrawGeometry(brush, null, rimGeometry);
						}
						else
							drawingContext.DrawGeometry(this.RimBrush, null, rimGeometry);
					}
					break;

				case CircularRimType.CircularMediumRim: {
						// Three discs, each smaller and drawn over the last, leave bands of
						// alternating gradients. At 100 px, with step about 7.69, the radii are
						// 100, 95.38 and 93.85, giving bands of about 4.6 and 1.5 px outside the
						// background.
						EllipseGeometry rimGeometry = new EllipseGeometry(center, pixels, pixels);
						if (isRimEffectEnabled) {
							Brush brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 0), ColorHelper.Lighten(rimColor, 4), LinearGradientType.TopToBottom);
							drawingContext.DrawGeometry(brush, null, rimGeometry);

							double maxRadius = pixels - (step * 0.6);
							rimGeometry = new EllipseGeometry(center, maxRadius, maxRadius);
							brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 0), ColorHelper.Lighten(rimColor, 2), LinearGradientType.BottomToTop);
							drawingContext.DrawGeometry(brush, null, rimGeometry);

							maxRadius = pixels - (step * 0.8);
							rimGeometry = new EllipseGeometry(center, maxRadius, maxRadius);
							brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 0), ColorHelper.Lighten(rimColor, 1), LinearGradientType.TopToBottom);
							drawingContext.DrawGeometry(brush, null, rimGeometry);
						}
						else
							drawingContext.DrawGeometry(this.RimBrush, null, rimGeometry);
					}
					break;

				case CircularRimType.CircularThickRim: {
						// Same layering as the medium rim with deeper insets: at 100 px the discs
						// are 100, 93.85 and 90.77, and the last uses a diagonal gradient.
						EllipseGeometry geometry = new EllipseGeometry(center, pixels, pixels);
						if (isRimEffectEnabled) {
							Brush brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 0), ColorHelper.Lighten(rimColor, 4), LinearGradientType.TopToBottom);
							drawingContext.DrawGeometry(brush, null, geometry);

							double maxRadius = pixels - (step * 0.8);
							geometry = new EllipseGeometry(center, maxRadius, maxRadius);
							brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 0), ColorHelper.Lighten(rimColor, 2), LinearGradientType.BottomToTop);
							drawingContext.DrawGeometry(brush, null, geometry);

							maxRadius = pixels - (step * 1.2);
							geometry = new EllipseGeometry(center, maxRadius, maxRadius);
							brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 0), ColorHelper.Lighten(rimColor, 1), LinearGradientType.TopLeftToBottomRight);
							drawingContext.DrawGeometry(brush, null, geometry);
						}
						else
							drawingContext.DrawGeometry(this.RimBrush, null, geometry);
					}
					break;

				case CircularRimType.CircularThinRim: {
						// Disc radii at 100 px are 100, 96.92 and 90.77. The middle disc uses a
						// diagonal gradient, the inner one a vertical gradient.
						EllipseGeometry rimGeometry = new EllipseGeometry(center, pixels, pixels);
						if (isRimEffectEnabled) {
							Brush brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 0), ColorHelper.Lighten(rimColor, 4), LinearGradientType.TopToBottom);
							drawingContext.DrawGeometry(brush, null, rimGeometry);

							double maxRadius = pixels - (step * 0.4);
							rimGeometry = new EllipseGeometry(center, maxRadius, maxRadius);
							brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 2), ColorHelper.Lighten(rimColor, 1), LinearGradientType.TopLeftToBottomRight, 1);
							drawingContext.DrawGeometry(brush, null, rimGeometry);

							maxRadius = pixels - (step * 1.2);
							rimGeometry = new EllipseGeometry(center, maxRadius, maxRadius);
							brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 2), ColorHelper.Lighten(rimColor, 1), LinearGradientType.TopToBottom);
							drawingContext.DrawGeometry(brush, null, rimGeometry);
						}
						else
							drawingContext.DrawGeometry(this.RimBrush, null, rimGeometry);
					}
					break;

				case CircularRimType.RoundedRectangle: {
						// The corner radius is 10 percent of the side: at 100 px the square is 200
						// wide with 20 px corners. An inner plate inset by 0.2 step (about 1.54
						// px) follows with a reversed gradient.
						double offset = pixels * 2 * 0.1;
						Geometry geometry = new RectangleGeometry(new Rect(center.X - pixels, center.Y - pixels, pixels * 2, pixels * 2), offset, offset);
						if (isRimEffectEnabled) {
							Brush brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 0), ColorHelper.Lighten(rimColor, 2), LinearGradientType.TopToBottom);
							drawingContext.DrawGeometry(brush, null, geometry);

							double innerRadius = pixels - (step * 0.2);
							offset = innerRadius * 2 * 0.1;
							geometry = new RectangleGeometry(new Rect(center.X - innerRadius, center.Y - innerRadius, innerRadius * 2, innerRadius * 2), offset, offset);
							Brush innerBrush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 0), ColorHelper.Lighten(rimColor, 2), LinearGradientType.BottomToTop);
							drawingContext.DrawGeometry(innerBrush, null, geometry);

							// The outer and inner brushes are reused for two circles over the
							// square plates, so a ring appears on the square. The background later
							// covers the circles' centre.
							geometry = new EllipseGeometry(center, pixels, pixels);
							drawingContext.DrawGeometry(brush, null, geometry);

							geometry = new EllipseGeometry(center, innerRadius, innerRadius);
							drawingContext.DrawGeometry(innerBrush, null, geometry);
						}
						else
							drawingContext.DrawGeometry(this.RimBrush, null, geometry);
					}
					break;

				case CircularRimType.ClippedRectangle: {
						double offset = pixels * 2 * 0.1;
						// Same four-layer scheme as the rounded rectangle, with clipped corners
						// and a 10 percent corner offset. The final true argument goes to the
						// shape unchanged.
						Geometry rimGeometry = GeometryFactory.Create(new ClippedRectangleShape(new Rect(center.X - pixels, center.Y - pixels, pixels * 2, pixels * 2), offset, offset, true));
						if (isRimEffectEnabled) {
							Brush brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 0), ColorHelper.Lighten(rimColor, 2), LinearGradientType.TopToBottom);
							drawingContext.DrawGeometry(brush, null, rimGeometry);

							double innerRadius = pixels - (step * 0.2);
							offset = innerRadius * 2 * 0.1;
							rimGeometry = GeometryFactory.Create(new ClippedRectangleShape(new Rect(center.X - innerRadius, center.Y - innerRadius, innerRadius * 2, innerRadius * 2), offset, offset, true));
							Brush innerBrush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 0), ColorHelper.Lighten(rimColor, 2), LinearGradientType.BottomToTop);
							drawingContext.DrawGeometry(innerBrush, null, rimGeometry);

							rimGeometry = new EllipseGeometry(center, pixels, pixels);
							drawingContext.DrawGeometry(brush, null, rimGeometry);

							rimGeometry = new EllipseGeometry(center, innerRadius, innerRadius);
							drawingContext.DrawGeometry(innerBrush, null, rimGeometry);
						}
						else
							drawingContext.DrawGeometry(this.RimBrush, null, rimGeometry);
					}
					break;

				case CircularRimType.FanClippedRectangle: {
						double offset = pixels * 2 * 0.07;
						// The plate is two thirds as tall as it is wide: its top sits at centre
						// minus pixels and its bottom at centre plus pixels/3. At 100 px around y
						// 100 it spans y 0 to 133.33 with 14 px corner offsets.
						Geometry geometry = GeometryFactory.Create(new ClippedRectangleShape(new Rect(center.X - pixels, center.Y - pixels, pixels * 2, pixels * 2 * 2 / 3), offset, offset, true));
						if (isRimEffectEnabled) {
							Brush brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 3), ColorHelper.Lighten(rimColor, 2), LinearGradientType.TopToBottom);
							drawingContext.DrawGeometry(brush, null, geometry);

							double innerRadius = pixels - (step * 0.2);
							offset = innerRadius * 2 * 0.07;
							geometry = GeometryFactory.Create(new ClippedRectangleShape(new Rect(center.X - innerRadius, center.Y - innerRadius, innerRadius * 2, innerRadius * 2 * 2 / 3), offset, offset, true));
							Brush innerBrush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 3), ColorHelper.Lighten(rimColor, 2), LinearGradientType.BottomToTop);
							drawingContext.DrawGeometry(innerBrush, null, geometry);

							// Two fan shapes, at 95.38 and 93.85 px for a 100 px radius, are drawn
							// over the plates with the outer and inner brushes.
							innerRadius = pixels - (step * 0.6);
							geometry = GeometryFactory.Create(new FanShape(center, innerRadius));
							drawingContext.DrawGeometry(brush, null, geometry);

							innerRadius = pixels - (step * 0.8);
							geometry = GeometryFactory.Create(new FanShape(center, innerRadius));
							drawingContext.DrawGeometry(innerBrush, null, geometry);
						}
						else
							drawingContext.DrawGeometry(this.RimBrush, null, geometry);
					}
					break;

				case CircularRimType.FanRoundedRectangle: {
						double offset = pixels * 2 * 0.1;
						// Same layout as the clipped fan plate, but with rounded corners at 10
						// percent of the side.
						Geometry geometry = new RectangleGeometry(new Rect(center.X - pixels, center.Y - pixels, pixels * 2, pixels * 2 * 2 / 3), offset, offset);
						if (isRimEffectEnabled) {
							Brush brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 3), ColorHelper.Lighten(rimColor, 2), LinearGradientType.TopToBottom);
							drawingContext.DrawGeometry(brush, null, geometry);

							double innerRadius = pixels - (step * 0.2);
							offset = innerRadius * 2 * 0.1;
							geometry = new RectangleGeometry(new Rect(center.X - innerRadius, center.Y - innerRadius, innerRadius * 2, innerRadius * 2 * 2 / 3), offset, offset);
							Brush innerBrush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 3), ColorHelper.Lighten(rimColor, 2), LinearGradientType.BottomToTop);
							drawingContext.DrawGeometry(innerBrush, null, geometry);

							innerRadius = pixels - (step * 0.6);
							geometry = GeometryFactory.Create(new FanShape(center, innerRadius));
							drawingContext.DrawGeometry(brush, null, geometry);

							innerRadius = pixels - (step * 0.8);
							geometry = GeometryFactory.Create(new FanShape(center, innerRadius));
							drawingContext.DrawGeometry(innerBrush, null, geometry);
						}
						else
							drawingContext.DrawGeometry(this.RimBrush, null, geometry);
					}
					break;

				case CircularRimType.SemicircularClippedRectangle: {
						double offset = pixels * 2 * 0.07;
						// The plate is three quarters as tall as it is wide, so its bottom sits
						// half a radius below the centre. At 100 px around y 100 it spans y 0 to
						// 150 with 14 px corner offsets.
						Geometry geometry = GeometryFactory.Create(new ClippedRectangleShape(new Rect(center.X - pixels, center.Y - pixels, pixels * 2, pixels * 2 * 0.75), offset, offset, true));
						if (isRimEffectEnabled) {
							Brush brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 3), ColorHelper.Lighten(rimColor, 2), LinearGradientType.TopToBottom);
							drawingContext.DrawGeometry(brush, null, geometry);

							double innerRadius = pixels - (step * 0.2);
							offset = innerRadius * 2 * 0.07;
							geometry = GeometryFactory.Create(new ClippedRectangleShape(new Rect(center.X - innerRadius, center.Y - innerRadius, innerRadius * 2, innerRadius * 2 * 0.75), offset, offset, true));
							Brush innerBrush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 3), ColorHelper.Lighten(rimColor, 2), LinearGradientType.BottomToTop);
							drawingContext.DrawGeometry(innerBrush, null, geometry);

							// Two semicircles follow at pixels minus 0.8 step and minus one step,
							// about 93.85 and 92.31 px for a 100 px radius.
							innerRadius = pixels - (step * 0.8);
							geometry = GeometryFactory.Create(new SemicircleShape(center, innerRadius));
							drawingContext.DrawGeometry(brush, null, geometry);

							innerRadius = pixels - step;
							geometry = GeometryFactory.Create(new SemicircleShape(center, innerRadius));
							drawingContext.DrawGeometry(innerBrush, null, geometry);
						}
						else
							drawingContext.DrawGeometry(this.RimBrush, null, geometry);
					}
					break;

				case CircularRimType.SemicircularRoundedRectangle: {
						double offset = pixels * 2 * 0.1;
						Geometry geometry = new RectangleGeometry(new Rect(center.X - pixels, center.Y - pixels, pixels * 2, pixels * 2 * 0.75), offset, offset);
						if (isRimEffectEnabled) {
							Brush brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 3), ColorHelper.Lighten(rimColor, 2), LinearGradientType.TopToBottom);
							drawingContext.DrawGeometry(brush, null, geometry);

							double innerRadius = pixels - (step * 0.2);
							offset = innerRadius * 2 * 0.1;
							geometry = new RectangleGeometry(new Rect(center.X - innerRadius, center.Y - innerRadius, innerRadius * 2, innerRadius * 2 * 0.75), offset, offset);
							Brush innerBrush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 3), ColorHelper.Lighten(rimColor, 2), LinearGradientType.BottomToTop);
							drawingContext.DrawGeometry(innerBrush, null, geometry);

							innerRadius = pixels - (step * 0.8);
							geometry = GeometryFactory.Create(new SemicircleShape(center, innerRadius));
							drawingContext.DrawGeometry(brush, null, geometry);

							innerRadius = pixels - step;
							geometry = GeometryFactory.Create(new SemicircleShape(center, innerRadius));
							drawingContext.DrawGeometry(innerBrush, null, geometry);
						}
						else
							drawingContext.DrawGeometry(this.RimBrush, null, geometry);
					}
					break;

				case CircularRimType.SemicircularThickRim: {
						// An outer semicircle, then one at 93.85 px (for 100 px) with the gradient
						// reversed.
						Geometry geometry = GeometryFactory.Create(new SemicircleShape(center, pixels));
						if (isRimEffectEnabled) {
							Brush brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 3), ColorHelper.Lighten(rimColor, 2), LinearGradientType.TopToBottom);
							drawingContext.DrawGeometry(brush, null, geometry);

							double innerRadius = pixels - (step * 0.8);
							geometry = GeometryFactory.Create(new SemicircleShape(center, innerRadius));
							brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 3), ColorHelper.Lighten(rimColor, 2), LinearGradientType.BottomToTop);
							drawingContext.DrawGeometry(brush, null, geometry);
						}
						else
							drawingContext.DrawGeometry(this.RimBrush, null, geometry);
					}
					break;

				case CircularRimType.SemicircularThinRim: {
						// A single semicircle fill; only the background drawn over it later leaves
						// a visible edge.
						Geometry geometry = GeometryFactory.Create(new SemicircleShape(center, pixels));
						if (isRimEffectEnabled) {
							Brush brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 3), ColorHelper.Lighten(rimColor, 2), LinearGradientType.TopToBottom);
							drawingContext.DrawGeometry(brush, null, geometry);
						}
						else
							drawingContext.DrawGeometry(this.RimBrush, null, geometry);
					}
					break;

				case CircularRimType.CustomRimGeometry: {
						Geometry rimGeometry = this.RimGeometry;
						if (rimGeometry == null)
							return;

						// Same centring and per-axis stretch as the custom background, using the
						// full radius instead of the ratio-scaled one. Pop in finally keeps the
						// transform from leaking into the background drawn next.
						Rect bounds = rimGeometry.Bounds;
						double offsetX = center.X - (bounds.Left + (bounds.Width / 2));
						double offsetY = center.Y - (bounds.Top + (bounds.Height / 2));
						double scaleX = pixels * 2 / bounds.Width;
						double scaleY = pixels * 2 / bounds.Height;
						TransformGroup transform = new TransformGroup();
						transform.Children.Add(new TranslateTransform(offsetX, offsetY));
						transform.Children.Add(new ScaleTransform(scaleX, scaleY, center.X, center.Y));
						drawingContext.PushTransform(transform);

						Brush brush;
						if (isRimEffectEnabled)
							brush = LinearGradientBrushExtension.CreateBrush(ColorHelper.Darken(rimColor, 0), ColorHelper.Lighten(rimColor, 4), LinearGradientType.TopToBottom);
						else
							brush = this.RimBrush;

						try {
							drawingContext.DrawGeometry(brush, null, rimGeometry);
						}
						finally {
							drawingContext.Pop();
						}
					}
					break;

				case CircularRimType.CustomRimImage:
					if (this.RimImageSource != null) {
						// The rectangle's left is centre.X minus half the width, which is 0, so
						// the image fills the control's whole bounds. It ignores Radius and is
						// stretched to the control's aspect ratio.
						ImageDrawing imageDrawing = new ImageDrawing(this.RimImageSource, new Rect(center.X - this.ActualWidth / 2, center.Y - this.ActualHeight / 2, this.ActualWidth, this.ActualHeight));
						drawingContext.DrawDrawing(imageDrawing);
					}
					break;
			}
		}

		/// <summary>
		/// Gets or sets the rim geometry of the gauge.
		/// </summary>
		/// <value>A <see cref="Geometry"/> value that represents the rim geometry of the gauge; the default is <see langword="null"/>.</value>
		public Geometry RimGeometry {
			get { return (Geometry)GetValue(RimGeometryProperty); }
			set { this.SetValue(RimGeometryProperty, value); }
		}

		/// <summary>
		/// Gets or sets the rim image source of the gauge.
		/// </summary>
		/// <value>A <see cref="ImageSource"/> value that represents the rim image source of the gauge; the default is <see langword="null"/>.</value>
		public ImageSource RimImageSource {
			get { return (ImageSource)GetValue(RimImageSourceProperty); }
			set { SetValue(RimImageSourceProperty, value); }
		}

		/// <summary>
		/// Gets or sets the rim frame of the gauge.
		/// </summary>
		/// <value>A <see cref="CircularRimType"/> value that represents the rim frame of the gauge; the default is <see cref="CircularRimType.CircularMediumRim"/>.</value>
		public CircularRimType RimType {
			get { return (CircularRimType)GetValue(RimTypeProperty); }
			set { SetValue(RimTypeProperty, value); }
		}

		/// <summary>
		/// Sets the value of the attached <see cref="RadiusProperty"/> property.
		/// </summary>
		/// <param name="obj">The <see cref="DependencyObject"/> on which to set the attached property value.</param>
		/// <param name="value">The new <see cref="RadiusProperty"/> property value.</param>
		public static void SetRadius(DependencyObject obj, Unit value) {
			if (obj == null)
				throw new ArgumentNullException("obj");
			// A null target is rejected before the call; otherwise the value is set as a local
			// value on the target. With inheritance, descendants that have no local value pick it
			// up.
			obj.SetValue(RadiusProperty, value);
		}

		/// <summary>
		/// Updates unit bases.
		/// </summary>
		protected override void UpdateUnitBases() {
			// Both unit bases get the same pixel radius (100 in the 300 x 200 example) from the
			// same expression the render methods use, so unit-based sizes line up with the frame.
			// Keep the two in step if either changes.
			this.UnitBaseX = this.UnitBaseY = this.Radius.GetPixels(Math.Min(this.ActualWidth / 2, this.ActualHeight / 2));
		}

		/// <summary>
		/// Validates that a value is between zero and one, inclusive.
		/// </summary>
		/// <param name="value">The value to be checked.</param>
		/// <returns>
		/// <see langword="true"/> if value is between zero and one, inclusive.
		/// </returns>
		private static bool IsBetweenZeroAndOneInclusive(object value) {
			// Returning false makes WPF refuse the value with an ArgumentException. This covers
			// the preset's own writes too, so every preset ratio must stay within 0..1; the
			// largest listed is 930/975.
			return ValidationHelper.ValidateDoubleIsBetweenInclusive(value, 0, 1);
		}

	}
}
