/*
 * Draws a filled, optionally bordered four-cornered band beside or over a linear gauge scale,
 * running from StartValue to EndValue. The band's thickness can differ at each end, so it may
 * taper. OnRender maps the two values to pixel positions along the scale axis, on a linear or
 * logarithmic scale, and may reverse the direction. It then places the band across the axis
 * according to ScalePlacement and ScaleOffset, and builds a closed path filled with Background.
 * Orientation, bar thickness and bar length are read through dependency properties owned by
 * LinearGauge, LinearScale and ScaleBase rather than stored here.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.Gauge {

	/// <summary>
	/// Defines a color and length applied to an area behind a gauge.
	/// </summary>
	[System.ComponentModel.DesignTimeVisible(false)]
	public class LinearRange : QuaneniaSoftware.Windows.Controls.Gauge.Primitives.RangeBase {

		/// <summary>
		/// Identifies the <see cref="EndAscent"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty EndAscentProperty = DependencyProperty.Register("EndAscent", typeof(Unit), typeof(LinearRange), new FrameworkPropertyMetadata(Unit.Pixel(5), FrameworkPropertyMetadataOptions.AffectsRender));
		/// <summary>
		/// Identifies the <see cref="StartAscent"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty StartAscentProperty = DependencyProperty.Register("StartAscent", typeof(Unit), typeof(LinearRange), new FrameworkPropertyMetadata(Unit.Pixel(5), FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>
		/// Gets or sets the ascent of the linear range end.
		/// </summary>
		public Unit EndAscent {
			// Resolved in OnRender against ActualHeight for a horizontal gauge and against
			// ActualWidth for a vertical one; the default is 5 pixels.
			get { return (Unit)GetValue(EndAscentProperty); }
			set { SetValue(EndAscentProperty, value); }
		}

		/// <summary>
		/// Draws the content of a <see cref="T:System.Windows.Media.DrawingContext" /> for the linear range.
		/// </summary>
		/// <param name="drawingContext">The <see cref="T:System.Windows.Media.DrawingContext" /> to render to.</param>
		protected override void OnRender(DrawingContext drawingContext) {
			if (drawingContext == null) throw new ArgumentNullException("drawingContext");

			Point actualCenter = new Point(this.ActualWidth / 2, this.ActualHeight / 2);
			// Both values are shifted so that Minimum becomes zero; for example, with Minimum 20
			// and StartValue 30, startValue becomes 10.
			double maximum = this.Maximum, minimum = this.Minimum, startValue = this.StartValue - minimum, endValue = this.EndValue - minimum;
			// A zero-length band is not drawn, and base.OnRender is skipped as well because of the
			// early return.
			if (startValue == endValue) return;

			// Before reversal, point1 and point4 sit at the start value and point2 and point3 at
			// the end value; point1 and point2 form one long edge and point3 and point4 the other.
			Point point1 = new Point(), point2 = new Point(), point3 = new Point(), point4 = new Point();
			double swap;
			Point swapPoint;

			#region Horizontal

			if (this.Orientation == Orientation.Horizontal) {
				double linearStartAscent = this.StartAscent.GetPixels(this.ActualHeight), linearEndAscent = this.EndAscent.GetPixels(this.ActualHeight);
				// Orders the values so start is the lower one, and swaps the ascents with them so
				// each thickness stays at its own value.
				if (endValue < startValue) {
					swap = startValue;
					startValue = endValue;
					endValue = swap;
					swap = linearStartAscent;
					linearStartAscent = linearEndAscent;
					linearEndAscent = swap;
				}

				#region ScaleLength

				// The factor is pixels per value unit; for example, an extent of 200 with a range
				// of 0 to 100 gives 2, so a start of 25 lands 50 pixels from the scale's low end.
				double linearScaleLength = this.ScaleBarExtent, linearScaleAscent = this.ScaleBarAscent, linearScaleFactor;
				if (this.IsLogarithmic) {
					double logBaseBy = this.LogarithmicBase, logShiftBy = 0;
					// With a minimum of 0 the shift stays 0. Minimum 10, maximum 1000, base 10 and
					// extent 200 give a shift of 1 and a factor of 100, so StartValue 100 maps to
					// log(100)-1 = 1, which is 100 pixels.
					if (minimum != 0) logShiftBy = Math.Log(minimum, logBaseBy);
					// calculate the length of the segment for a single tick
					linearScaleFactor = linearScaleLength / (Math.Log(maximum, logBaseBy) - logShiftBy);
					// convert every value to log(n) from using 'value' to PixelPosition
					startValue = Math.Log(startValue + minimum, logBaseBy) - logShiftBy;
					// Adding minimum back undoes the earlier shift, so the logarithm is taken of
					// the real value.
					endValue = Math.Log(endValue + minimum, logBaseBy) - logShiftBy;
				}
				else {
					// calculate the length of the segment for a single tick
					linearScaleFactor = linearScaleLength / (maximum - minimum);
				}
				#endregion

				#region Flip Positions

				// When reversed, positions are measured leftward from the scale's right end; for
				// example, width 300 and extent 200 put that end at 250, so an offset of 50 pixels
				// gives X 200.
				if (this.IsReversed) {
					double centerLine = actualCenter.X + (linearScaleLength / 2);
					point1.X = point4.X = centerLine - (startValue * linearScaleFactor);
					point2.X = point3.X = centerLine - (endValue * linearScaleFactor);
				}
				else {
					double centerLine = actualCenter.X - (linearScaleLength / 2);
					point1.X = point4.X = centerLine + (startValue * linearScaleFactor);
					point2.X = point3.X = centerLine + (endValue * linearScaleFactor);
				}
				#endregion

				#region Placement

				// Inside hangs the band below the bar's lower edge, Outside stacks it above the
				// upper edge, and Overlay centres each end's ascent on the baseline; Inside adds
				// ScaleOffset while the other two subtract it.
				double scaleOffset = this.ScaleOffset.GetPixels(this.ActualHeight), baseLine;
				switch (this.ScalePlacement) {
					case ScalePlacement.Inside:
						baseLine = actualCenter.Y + scaleOffset;
						point1.Y = point2.Y = baseLine + (linearScaleAscent / 2);
						point4.Y = point1.Y + linearStartAscent;
						point3.Y = point2.Y + linearEndAscent;
						break;
					case ScalePlacement.Outside:
						baseLine = actualCenter.Y - scaleOffset;
						point4.Y = point3.Y = baseLine - (linearScaleAscent / 2);
						point1.Y = point4.Y - linearStartAscent;
						point2.Y = point3.Y - linearEndAscent;
						break;
					case ScalePlacement.Overlay:
						baseLine = actualCenter.Y - scaleOffset;
						point1.Y = baseLine - (linearStartAscent / 2);
						point4.Y = baseLine + (linearStartAscent / 2);
						point2.Y = baseLine - (linearEndAscent / 2);
						point3.Y = baseLine + (linearEndAscent / 2);
						break;
				}
				#endregion

				// Reversal left point1 to the right of point2, so both pairs are swapped to trace
				// the figure in the same corner order as the unreversed case.
				if (this.IsReversed) {
					swapPoint = point1;
					point1 = point2;
					point2 = swapPoint;
					swapPoint = point4;
					point4 = point3;
					point3 = swapPoint;
				}
			}

			#endregion

			#region Vertical

			else {
				// A vertical gauge measures ascents across its width.
				double linearStartAscent = this.StartAscent.GetPixels(this.ActualWidth), linearEndAscent = this.EndAscent.GetPixels(this.ActualWidth);
				if (endValue < startValue) {
					swap = startValue;
					startValue = endValue;
					endValue = swap;
					swap = linearStartAscent;
					linearStartAscent = linearEndAscent;
					linearEndAscent = swap;
				}

				#region ScaleLength
				double linearScaleLength = this.ScaleBarExtent, linearScaleAscent = this.ScaleBarAscent, linearScaleFactor;
				if (this.IsLogarithmic) {
					double logBaseBy = this.LogarithmicBase, logShiftBy = 0;
					if (minimum != 0) logShiftBy = Math.Log(minimum, logBaseBy);
					// calculate the length of the segment for a single tick
					linearScaleFactor = linearScaleLength / (Math.Log(maximum, logBaseBy) - logShiftBy);
					// convert every value to log(n) from using 'value' to PixelPosition
					startValue = Math.Log(startValue + minimum, logBaseBy) - logShiftBy;
					endValue = Math.Log(endValue + minimum, logBaseBy) - logShiftBy;
				}
				else {
					// calculate the length of the segment for a single tick
					linearScaleFactor = linearScaleLength / (maximum - minimum);
				}
				#endregion

				#region Flip Positions

				// Unreversed, the low end is at the bottom (centre plus half the extent) and
				// values rise upward; reversed, they grow downward from the top. point1 and point2
				// take the end value, point3 and point4 the start value.
				if (this.IsReversed) {
					double centerLine = actualCenter.Y - (linearScaleLength / 2);
					point1.Y = point2.Y = centerLine + (endValue * linearScaleFactor);
					point3.Y = point4.Y = centerLine + (startValue * linearScaleFactor);
				}
				else {
					double centerLine = actualCenter.Y + (linearScaleLength / 2);
					point1.Y = point2.Y = centerLine - (endValue * linearScaleFactor);
					point3.Y = point4.Y = centerLine - (startValue * linearScaleFactor);
				}
				#endregion

				#region Placement

				// Inside places the band to the left of the bar, Outside to the right and Overlay
				// centred on the baseline; here Inside subtracts ScaleOffset and the other two add
				// it.
				double scaleOffset = this.ScaleOffset.GetPixels(this.ActualWidth), baseLine;
				switch (this.ScalePlacement) {
					case ScalePlacement.Inside:
						baseLine = actualCenter.X - scaleOffset;
						point2.X = point3.X = baseLine - (linearScaleAscent / 2);
						point1.X = point2.X - linearEndAscent;
						point4.X = point3.X - linearStartAscent;
						break;
					case ScalePlacement.Outside:
						baseLine = actualCenter.X + scaleOffset;
						point1.X = point4.X = baseLine + (linearScaleAscent / 2);
						point2.X = point1.X + linearEndAscent;
						point3.X = point4.X + linearStartAscent;
						break;
					case ScalePlacement.Overlay:
						baseLine = actualCenter.X + scaleOffset;
						point1.X = baseLine - (linearEndAscent / 2);
						point2.X = baseLine + (linearEndAscent / 2);
						point4.X = baseLine - (linearStartAscent / 2);
						point3.X = baseLine + (linearStartAscent / 2);
						break;
				}
				#endregion

				// Reversal put the end-value corners at the bottom, so the pairs are swapped to
				// make point1 and point2 the top corners again.
				if (this.IsReversed) {
					swapPoint = point1;
					point1 = point4;
					point4 = swapPoint;
					swapPoint = point2;
					point2 = point3;
					point3 = swapPoint;
				}
			}
			#endregion

			// With no brush or a zero width the pen stays null, and the band is filled without an
			// outline.
			Pen pen = null;
			if ((this.BorderBrush != null) && (this.BorderWidth != 0)) {
				pen = new Pen();
				pen.Brush = this.BorderBrush;
				pen.DashStyle = this.BorderDashStyle;
				pen.Thickness = this.BorderWidth;
			}

			PathFigure figure = new PathFigure();
			figure.StartPoint = point1;
			figure.Segments.Add(new LineSegment(point2, true));
			figure.Segments.Add(new LineSegment(point3, true));
			figure.Segments.Add(new LineSegment(point4, true));
			figure.Segments.Add(new LineSegment(point1, true));
			figure.IsClosed = true;
			PathGeometry geometry = new PathGeometry();
			geometry.Figures.Add(figure);

			// The shadow is drawn first, offset by 2 and 2, so the fill is painted over it.
			if (this.HasDropShadow) ShadowHelper.DrawShadow(drawingContext, geometry, 2, 2);
			drawingContext.DrawGeometry(this.Background, pen, geometry);
			base.OnRender(drawingContext);
		}

		/// <summary>
		/// Gets the orientation of the <see cref="QuaneniaSoftware.Windows.Controls.Gauge.Primitives.ScaleBase"/>.
		/// </summary>
		protected Orientation Orientation { get { return (Orientation)GetValue(LinearGauge.OrientationProperty); } }
		/// <summary>
		/// Gets the ascent of <see cref="QuaneniaSoftware.Windows.Controls.Gauge.LinearScale"/>.
		/// </summary>
		protected double ScaleBarAscent {
			// The bar's thickness across the axis: a horizontal gauge resolves it against height,
			// a vertical one against width.
			get {
				Unit barAscent = LinearScale.GetBarAscent(this);
				if (Orientation.Horizontal == this.Orientation) return barAscent.GetPixels(this.ActualHeight); else return barAscent.GetPixels(this.ActualWidth);
			}
		}
		/// <summary>
		/// Gets the extent of <see cref="QuaneniaSoftware.Windows.Controls.Gauge.LinearScale"/>.
		/// </summary>
		protected double ScaleBarExtent {
			// The bar's length along the axis, which sets the pixel span of the whole value range.
			get {
				Unit barExtent = QuaneniaSoftware.Windows.Controls.Gauge.Primitives.ScaleBase.GetBarExtent(this);
				if (Orientation.Horizontal == this.Orientation) return barExtent.GetPixels(this.ActualWidth); else return barExtent.GetPixels(this.ActualHeight);
			}
		}

		/// <summary>
		/// Gets or sets the ascent of the linear range start.
		/// </summary>
		public Unit StartAscent {
			// Resolved against the same dimension as EndAscent; it is swapped with EndAscent when
			// EndValue is below StartValue.
			get { return (Unit)GetValue(StartAscentProperty); }
			set { SetValue(StartAscentProperty, value); }
		}
	}

}
