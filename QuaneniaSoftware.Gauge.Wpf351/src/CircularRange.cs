/*
 * Draws a band along a circular scale from StartValue to EndValue, whose thickness can change from
 * StartExtent at one end to EndExtent at the other. OnRender puts the two values in order and
 * turns each into an angle through CalculateAngle. That method maps a value onto the scale's
 * StartAngle and SweepAngle, either linearly or logarithmically. OnRender then picks inner and
 * outer radii from ScalePlacement and hands all four to AlgorithmHelper to build the arc path.
 * Radius, StartAngle and SweepAngle are read from properties that CircularScale registers as
 * inheritable, so a range placed under a scale resolves the scale's values.
 */
namespace QuaneniaSoftware.Windows.Controls.Gauge {
  /// <summary>
  /// Represents a range drawn along a circular scale.
  /// </summary>
  [System.ComponentModel.DesignTimeVisible(false)]
  public class CircularRange : QuaneniaSoftware.Windows.Controls.Gauge.Primitives.RangeBase {
      /// <summary>
      /// Thickness of the band at the EndValue end, as a Unit. It is resolved to pixels against the
      /// scale radius when the range is drawn.
      /// </summary>
      public static readonly System.Windows.DependencyProperty EndExtentProperty;
      /// <summary>
      /// Thickness of the band at the StartValue end. When the two extents differ, the band tapers
      /// from one to the other.
      /// </summary>
      public static readonly System.Windows.DependencyProperty StartExtentProperty;

      /// <summary>
      /// Initializes a new instance of the <see cref="CircularRange"/> class.
      /// </summary>
      public CircularRange() {}

      /// <summary>
      /// Initializes the <see cref="CircularRange"/> type.
      /// </summary>
      static CircularRange() {
          // Both extents default to 5 pixels and use AffectsRender, so changing either one redraws
          // the range.
          EndExtentProperty = System.Windows.DependencyProperty.Register("EndExtent", typeof(QuaneniaSoftware.Windows.Unit), typeof(CircularRange), new System.Windows.FrameworkPropertyMetadata(QuaneniaSoftware.Windows.Unit.Pixel(5.0), System.Windows.FrameworkPropertyMetadataOptions.AffectsRender));
          StartExtentProperty = System.Windows.DependencyProperty.Register("StartExtent", typeof(QuaneniaSoftware.Windows.Unit), typeof(CircularRange), new System.Windows.FrameworkPropertyMetadata(QuaneniaSoftware.Windows.Unit.Pixel(5.0), System.Windows.FrameworkPropertyMetadataOptions.AffectsRender));
      }

      // Methods
      protected double CalculateAngle(double value) {
          // Reads every input once into locals, so the whole calculation uses one consistent set
          // of values.
          double minimum = this.Minimum;
          double maximum = this.Maximum;
          double startAngle = this.StartAngle;
          double sweepAngle = this.SweepAngle;

          // A scale with no span would divide by zero below, so every value maps to one end of the
          // arc: the far end when the scale is reversed, otherwise the start angle.
          if (minimum == maximum) {
              if (this.IsReversed) {
                  return AlgorithmHelper.NormalizeAngle(startAngle + sweepAngle);
              }
              return AlgorithmHelper.NormalizeAngle(startAngle);
          }

          // Clamps the value into minimum to maximum, so a value outside the scale is pinned to an
          // arc end and does not run past the sweep.
          if (value < minimum) {
              value = minimum;
          }
          else if (value > maximum) {
              value = maximum;
          }

          // On a logarithmic scale the offset is the share of log distance covered. Example: base
          // 10, minimum 1, maximum 1000, value 10 and sweep 270 give 270 * (1 - 0) / (3 - 0) = 90
          // degrees.
          if (this.IsLogarithmic) {
              double logBase = this.LogarithmicBase;
              double angleOffset = 0.0;
              // Zero has no finite logarithm, so a value of 0 keeps an offset of 0. When the
              // minimum is 0, its log is left out and the value's log is measured against the
              // maximum's log alone.
              if (0.0 != value) {
                  if (0.0 != minimum) {
                      angleOffset = sweepAngle * (System.Math.Log(value, logBase) - System.Math.Log(minimum, logBase)) / (System.Math.Log(maximum, logBase) - System.Math.Log(minimum, logBase));
                  }
                  else {
                      angleOffset = sweepAngle * System.Math.Log(value, logBase) / System.Math.Log(maximum, logBase);
                  }
              }
              // A reversed scale counts the offset back from the far end of the sweep, not forward
              // from the start.
              if (this.IsReversed) {
                  return AlgorithmHelper.NormalizeAngle(startAngle + sweepAngle - angleOffset);
              }
              return AlgorithmHelper.NormalizeAngle(startAngle + angleOffset);
          }

          // Example: minimum 0, maximum 100, start 135 and sweep 270 give 2.7 degrees per unit.
          // Value 25 then maps to 135 + 67.5 = 202.5. On a reversed scale it maps to 135 + 75 *
          // 2.7 = 337.5.
          double anglePerUnit = sweepAngle / (maximum - minimum);
          if (this.IsReversed) {
              return AlgorithmHelper.NormalizeAngle(startAngle + (maximum - value) * anglePerUnit);
          }
          return AlgorithmHelper.NormalizeAngle(startAngle + (value - minimum) * anglePerUnit);
      }

      protected override void OnRender(System.Windows.Media.DrawingContext drawingContext) {
          if (drawingContext == null) {
              throw new System.ArgumentNullException("drawingContext");
          }

          double startValue = this.StartValue;
          double endValue = this.EndValue;
          // Equal values give a band of zero length. The method returns early, and base.OnRender
          // is skipped as well.
          if (startValue == endValue) {
              return;
          }

          // Both extents are resolved with the scale radius as the reference length, so relative
          // units follow the size of the gauge.
          double startExtent = this.StartExtent.GetPixels(this.Radius);
          double endExtent = this.EndExtent.GetPixels(this.Radius);
          // Puts the smaller value first. The extents are swapped along with the values, so each
          // thickness stays with the value it was set for.
          if (endValue < startValue) {
              double swap = startValue;
              startValue = endValue;
              endValue = swap;
              swap = startExtent;
              startExtent = endExtent;
              endExtent = swap;
          }

          double startAngle = AlgorithmHelper.NormalizeAngle(this.CalculateAngle(startValue));
          double endAngle = AlgorithmHelper.NormalizeAngle(this.CalculateAngle(endValue));
          // On a reversed scale the smaller value lies at the later angle, so the angles are
          // swapped to keep the arc starting at startAngle.
          if (this.IsReversed) {
              double swap = startAngle;
              startAngle = endAngle;
              endAngle = swap;
          }

          // A zero difference between the two angles leaves nothing to draw.
          double sweepAngle = AlgorithmHelper.GetAngleDifference(startAngle, endAngle);
          if (0.0 == sweepAngle) {
              return;
          }

          // The centre is the middle of the element, the same point CircularScale uses for its
          // bar, so the range and the bar line up.
          System.Windows.Point center = new System.Windows.Point(this.ActualWidth / 2.0, this.ActualHeight / 2.0);
          double startInnerRadius = 0.0;
          double startOuterRadius = 0.0;
          double endInnerRadius = 0.0;
          double endOuterRadius = 0.0;
          double scaleOffset = this.ScaleOffset.GetPixels(this.Radius);

          // Example for Inside: radius 100, bar 5, offset 0 and extents 10 and 20 give an outer
          // radius of 95 at both ends, with inner radii of 85 at the start and 75 at the end. A
          // placement not matched here leaves all four radii at zero.
          switch (this.ScalePlacement) {
              case QuaneniaSoftware.Windows.Controls.Gauge.ScalePlacement.Inside: {
                  double outerRadius = this.Radius - this.ScaleBarExtent - scaleOffset;
                  startInnerRadius = outerRadius - startExtent;
                  startOuterRadius = outerRadius;
                  endInnerRadius = outerRadius - endExtent;
                  endOuterRadius = outerRadius;
                  break;
              }
              // Outside starts the band the offset's distance beyond the scale radius and grows it
              // outward by each extent.
              case QuaneniaSoftware.Windows.Controls.Gauge.ScalePlacement.Outside: {
                  double innerRadius = this.Radius + scaleOffset;
                  startInnerRadius = innerRadius;
                  startOuterRadius = innerRadius + startExtent;
                  endInnerRadius = innerRadius;
                  endOuterRadius = innerRadius + endExtent;
                  break;
              }
              // Overlay centres the band on the bar's midline (radius minus half the bar extent,
              // plus the offset), with half of each extent on either side.
              case QuaneniaSoftware.Windows.Controls.Gauge.ScalePlacement.Overlay: {
                  double middleRadius = this.Radius - this.ScaleBarExtent / 2.0 + scaleOffset;
                  startInnerRadius = middleRadius - startExtent / 2.0;
                  startOuterRadius = middleRadius + startExtent / 2.0;
                  endInnerRadius = middleRadius - endExtent / 2.0;
                  endOuterRadius = middleRadius + endExtent / 2.0;
                  break;
              }
          }

          // The band gets an outline only when a border brush and a non-zero width are both set.
          // With a null pen, DrawGeometry fills the shape without a stroke.
          System.Windows.Media.Pen pen = null;
          if ((this.BorderBrush != null) && (0.0 != this.BorderWidth)) {
              pen = new System.Windows.Media.Pen();
              pen.Brush = this.BorderBrush;
              pen.DashStyle = this.BorderDashStyle;
              pen.Thickness = this.BorderWidth;
          }

          // Large extents on a small radius can make radii negative. For example, Inside with
          // radius 10, bar 5 and extent 20 gives an inner radius of -15, so each radius is clamped
          // at zero.
          if (startOuterRadius < 0.0) {
              startOuterRadius = 0.0;
          }
          if (startInnerRadius < 0.0) {
              startInnerRadius = 0.0;
          }
          if (endOuterRadius < 0.0) {
              endOuterRadius = 0.0;
          }
          if (endInnerRadius < 0.0) {
              endInnerRadius = 0.0;
          }

          // Separate start and end radii are passed, so the path can be wider at one end than at
          // the other.
          System.Windows.Media.Geometry geometry = AlgorithmHelper.GetArcPathGeometry(new AlgorithmHelper.VariableArcPathGeometryParameters(center, startOuterRadius, startInnerRadius, endOuterRadius, endInnerRadius, startAngle, sweepAngle));
          if (this.HasDropShadow) {
              // The shadow is drawn before the band so that it sits underneath it.
              ShadowHelper.DrawShadow(drawingContext, geometry, 2.0, 2.0);
          }

          drawingContext.DrawGeometry(this.Background, pen, geometry);
          base.OnRender(drawingContext);
      }

      // Properties
      /// <summary>
      /// Gets or sets the extent of the range at its ending value.
      /// </summary>
      /// <value>The extent of the range at its ending value.</value>
      public QuaneniaSoftware.Windows.Unit EndExtent {
          get {
              return (QuaneniaSoftware.Windows.Unit) this.GetValue(EndExtentProperty);
          }
          set {
              this.SetValue(EndExtentProperty, value);
          }
      }

      /// <summary>
      /// Gets the radius of the owning scale, in pixels.
      /// </summary>
      /// <value>The radius of the owning scale, in pixels.</value>
      protected double Radius {
          get {
              // Resolves the inherited Radius Unit against half the smaller of ActualWidth and
              // ActualHeight, which is the largest circle that fits. For example, a 300 by 200
              // element gives a reference length of 100.
              return ((QuaneniaSoftware.Windows.Unit) this.GetValue(CircularScale.RadiusProperty)).GetPixels(System.Math.Min(this.ActualWidth / 2.0, this.ActualHeight / 2.0));
          }
      }

      /// <summary>
      /// Gets the extent of the owning scale's bar, in pixels.
      /// </summary>
      /// <value>The extent of the owning scale's bar, in pixels.</value>
      protected double ScaleBarExtent {
          get {
              // Reads the BarExtent value resolved on this element, with the scale radius as the
              // reference length. The Inside and Overlay placements use it to clear or centre on
              // the bar.
              return QuaneniaSoftware.Windows.Controls.Gauge.Primitives.ScaleBase.GetBarExtent(this).GetPixels(this.Radius);
          }
      }

      /// <summary>
      /// Gets the start angle of the owning scale (in degrees).
      /// </summary>
      /// <value>The start angle of the owning scale (in degrees).</value>
      protected double StartAngle {
          get {
              // Reads the scale's inheritable start angle. CircularScale accepts only values from
              // 0 to 360.
              return (double) this.GetValue(CircularScale.StartAngleProperty);
          }
      }

      /// <summary>
      /// Gets or sets the extent of the range at its starting value.
      /// </summary>
      /// <value>The extent of the range at its starting value.</value>
      public QuaneniaSoftware.Windows.Unit StartExtent {
          get {
              return (QuaneniaSoftware.Windows.Unit) this.GetValue(StartExtentProperty);
          }
          set {
              this.SetValue(StartExtentProperty, value);
          }
      }

      /// <summary>
      /// Gets the sweep angle of the owning scale (in degrees).
      /// </summary>
      /// <value>The sweep angle of the owning scale (in degrees).</value>
      protected double SweepAngle {
          get {
              // Reads the scale's inheritable sweep. CircularScale accepts only values from 0 to
              // 360, and its default is a full 360-degree circle.
              return (double) this.GetValue(CircularScale.SweepAngleProperty);
          }
      }
  }
}
