/*
 * Converts between the pointer's value and a pixel distance along the scale bar (ValueExtent), and
 * animates that distance when the value or the scale settings change. The static constructor
 * overrides metadata so that changes to log mode, reversal, range or Value all call
 * UpdateValueExtent. UpdateValueExtent turns Value into an extent through CalculateExtent and then
 * either animates ValueExtent or sets it directly. Each change to ValueExtent, including every
 * animation frame, is turned back into DisplayValue through CalculateValue. A point on the control
 * is mapped the other way: first to an extent measured from the start of the bar, then to a value.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using QuaneniaSoftware.Windows.Data;

namespace QuaneniaSoftware.Windows.Controls.Gauge.Primitives {
	/// <summary>Represents a pointer within a linear gauge.</summary>
	[DesignTimeVisible(false)]
	public abstract class LinearPointerBase : PointerBase {
		
		/// <summary>
		/// Reused across updates, with its children cleared each time, so at most one extent
		/// animation is queued.
		/// </summary>
		private Storyboard animationStoryboard;
		
		/// <summary>Identifies the <see cref="ValueExtent"/> dependency property.</summary>
		protected static readonly DependencyProperty ValueExtentProperty = DependencyProperty.Register(
			"ValueExtent",
			typeof(double),
			typeof(LinearPointerBase),
			new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(ValueExtentProperty_Changed)),
			new ValidateValueCallback(ValidationHelper.ValidateDoubleIsPositive));

		/// <summary>
		/// Initializes static members of the <see cref="LinearPointerBase"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
		static LinearPointerBase() {
			// These overrides only add callbacks for this type, so every scale or value setting
			// that moves the pointer recomputes its extent.
			TickSetBase.IsLogarithmicProperty.OverrideMetadata(typeof(LinearPointerBase), new FrameworkPropertyMetadata(new PropertyChangedCallback(IsLogarithmicProperty_Changed)));
			TickSetBase.IsReversedProperty.OverrideMetadata(typeof(LinearPointerBase), new FrameworkPropertyMetadata(new PropertyChangedCallback(IsReversedProperty_Changed)));
			TickSetBase.MaximumProperty.OverrideMetadata(typeof(LinearPointerBase), new FrameworkPropertyMetadata(new PropertyChangedCallback(MaximumProperty_Changed)));
			TickSetBase.MinimumProperty.OverrideMetadata(typeof(LinearPointerBase), new FrameworkPropertyMetadata(new PropertyChangedCallback(MinimumProperty_Changed)));
			PointerBase.ValueProperty.OverrideMetadata(typeof(LinearPointerBase), new FrameworkPropertyMetadata(new PropertyChangedCallback(ValueProperty_Changed)));
		}

		private static void IsLogarithmicProperty_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			LinearPointerBase targetObject = (LinearPointerBase)d;
			targetObject.UpdateValueExtent();
		}

		private static void IsReversedProperty_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			LinearPointerBase targetObject = (LinearPointerBase)d;
			targetObject.UpdateValueExtent();
		}

		private static void MaximumProperty_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			LinearPointerBase targetObject = (LinearPointerBase)d;
			targetObject.UpdateValueExtent();
		}

		private static void MinimumProperty_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			LinearPointerBase targetObject = (LinearPointerBase)d;
			targetObject.UpdateValueExtent();
		}

		/// <summary>
		/// Runs on every animated frame, so DisplayValue follows the pointer's current position
		/// rather than jumping straight to Value.
		/// </summary>
		private static void ValueExtentProperty_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			LinearPointerBase targetObject = (LinearPointerBase)d;
			targetObject.UpdateDisplayValue();
		}

		private static void ValueProperty_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			LinearPointerBase targetObject = (LinearPointerBase)d;
			targetObject.UpdateValueExtent();
		}

		/// <summary>
		/// Calculates a value for the specified point.
		/// </summary>
		/// <param name="point">The point.</param>
		/// <returns>The value.</returns>
		protected override double CalculateValue(Point point) {
			// barMinus is the pixel coordinate where the bar starts. A horizontal bar starts at
			// the left edge of a centred bar. A vertical bar grows upward, so it starts at the
			// bottom edge. For example, with ActualHeight 200 and a bar extent of 160, the start
			// is y=180, and a point at y=100 gives an extent of 80. Points before the start clamp
			// to 0, and points past the end are clamped by CalculateValue(double).
			double barMinus = this.Orientation == Orientation.Horizontal ? this.ActualWidth / 2 - this.ScaleBarExtent / 2 : this.ActualHeight / 2 + this.ScaleBarExtent / 2;
			if (this.Orientation == Orientation.Horizontal)
				return this.CalculateValue(Math.Max(point.X - barMinus, 0));
			else
				return this.CalculateValue(Math.Max(barMinus - point.Y, 0));
		}

		/// <summary>
		/// Calculates a value for the specified extent on the scale bar.
		/// </summary>
		/// <param name="extent">The extent.</param>
		/// <returns>The value.</returns>
		protected double CalculateValue(double extent) {
			// Validate
			double minimum = this.Minimum;
			double maximum = this.Maximum;
			double barExtent = this.ScaleBarExtent;
			// An empty range would divide by zero below, so the end of the range that matches the
			// bar's start is returned instead.
			if (minimum == maximum)
				return (this.IsReversed ? this.Maximum : this.Minimum);

			// Calculate the value
			double valuePerExtentUnit;
			double value;

			bool isLogarithmic = this.IsLogarithmic;
			double logarithmicBase = this.LogarithmicBase;

			// In linear mode, a range of 0..100 on a 200-pixel bar gives 0.5 per pixel, so extent
			// 50 maps to 25, or to (200-50)*0.5=75 when reversed.
			valuePerExtentUnit = (maximum - minimum) / barExtent;
			if (isLogarithmic) {
				// Log mode works in log space. With a minimum of 0 the log-space minimum stays 0,
				// so extent 0 maps to base^0=1. For example, with base 10, min 0, max 1000 and a
				// 300-pixel bar, each pixel is 0.01 log units, and extent 150 gives 10^1.5, about
				// 31.6.
				if (minimum == 0)
					valuePerExtentUnit = Math.Log(maximum, logarithmicBase) / barExtent;
				else {
					valuePerExtentUnit = (Math.Log(maximum, logarithmicBase) - Math.Log(minimum, logarithmicBase)) / barExtent;
					minimum = Math.Log(minimum, logarithmicBase);
				}
				maximum = Math.Log(maximum, logarithmicBase);
			}

			if (this.IsReversed)
				value = (barExtent - extent) * valuePerExtentUnit + minimum;
			else
				value = extent * valuePerExtentUnit + minimum;

			// Check constraints
			if (value < minimum)
				value = minimum;
			// Clamping happens in the same space as the computed value (log space in log mode),
			// before Pow converts the value back.
			if (value > maximum)
				value = maximum;

			if (isLogarithmic)
				value = Math.Pow(logarithmicBase, value);
			return value;
		}

		/// <summary>
		/// Calculates the extent based on a value.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>The extent.</returns>
		protected double CalculateExtent(double value) {
			// Validate
			double minimum = this.Minimum;
			double maximum = this.Maximum;
			double barExtent = this.ScaleBarExtent;
			// Mirrors CalculateValue: an empty range places the pointer at the bar's start, which
			// is the far end when reversed.
			if (minimum == maximum)
				return (this.IsReversed ? barExtent : 0);

			// Check constraints
			if (value < minimum)
				value = minimum;
			else if (value > maximum)
				value = maximum;

			// Calculate the extent
			double extentPerValueUnit;
			double extent;
			if (this.IsLogarithmic) {
				double logarithmicBase = this.LogarithmicBase;
				extent = 0;
				// A value of 0 has no logarithm, so it stays at extent 0. As an example, with base
				// 10, min 1, max 100 and a 200-pixel bar, a value of 10 gives 200*(1-0)/(2-0)=100.
				if (value != 0) {
					if (minimum != 0)
						extent = barExtent * (Math.Log(value, logarithmicBase) - Math.Log(minimum, logarithmicBase)) / (Math.Log(maximum, logarithmicBase) - Math.Log(minimum, logarithmicBase));
					else
						extent = barExtent * Math.Log(value, logarithmicBase) / Math.Log(maximum, logarithmicBase);
				}
				if (this.IsReversed)
					return barExtent - extent;
				return extent;
			}

			// For example, with a range of 0..100 on a 200-pixel bar, a value of 25 gives 50, or
			// (100-25)*2=150 when reversed.
			extentPerValueUnit = barExtent / (maximum - minimum);
			if (this.IsReversed)
				return (maximum - value) * extentPerValueUnit;
			return (value - minimum) * extentPerValueUnit;
		}

		/// <summary>
		/// Called when the <see cref="FrameworkElement.RenderSize"/> property changes.
		/// </summary>
		/// <param name="sizeInfo">Details of the old and new size involved in the change.</param>
		protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo) {
			// ScaleBarExtent is resolved from ActualWidth or ActualHeight, so a resize moves the
			// pixel position of the same value.
			this.UpdateValueExtent();
			base.OnRenderSizeChanged(sizeInfo);
		}

		/// <summary>
		/// Gets the orientation of the pointer.
		/// </summary>
		protected Orientation Orientation {
			// Read from LinearGauge's orientation property on this element instead of a property
			// of the pointer's own.
			get { return (Orientation)this.GetValue(LinearGauge.OrientationProperty); }
		}

		/// <summary>
		/// Gets the scale bar ascent.
		/// </summary>
		protected double ScaleBarAscent { 
			get {
				// Ascent runs across the bar, so it is resolved against height for a horizontal
				// bar and against width for a vertical one.
				Unit barAscent = LinearScale.GetBarAscent(this);
				if (this.Orientation == Orientation.Horizontal)
					return barAscent.GetPixels(this.ActualHeight);
				return barAscent.GetPixels(this.ActualWidth); 			
			}
		}
		
		/// <summary>
		/// Gets the scale bar extent.
		/// </summary>
		protected double ScaleBarExtent { 
			get {
				// Extent runs along the bar, so it is resolved against the size on the bar's own
				// axis.
				Unit barExtent = ScaleBase.GetBarExtent(this);
				if (this.Orientation == Orientation.Horizontal)
					return barExtent.GetPixels(this.ActualWidth);
				return barExtent.GetPixels(this.ActualHeight); 			
			}
		}

		/// <summary>
		/// Updates the display value.
		/// </summary>
		protected virtual void UpdateDisplayValue() {
			// Derived from the extent, not from Value, so the displayed number matches where the
			// pointer currently sits.
			this.DisplayValue = this.CalculateValue(this.ValueExtent);
		}
		
		/// <summary>
		/// Updates the value extent.
		/// </summary>
		protected virtual void UpdateValueExtent() {
			// Cancel any existing animation
			if (this.animationStoryboard == null)
				this.animationStoryboard = new Storyboard();
			else
				this.animationStoryboard.Children.Clear();
			// This may be a mid-animation value, so a new animation starts from where the pointer
			// actually is.
			double oldExtent = this.ValueExtent;
			double newExtent = this.CalculateExtent(this.Value);

			// Check whether or not to animate
			if ((this.IsInitialized) && ((!this.IsDragging) || (this.IsDraggingAnimated))) {
				// Calculate the duration
				Duration dampeningMaximumDuration = this.DampeningMaximumDuration;
				// Durations without a TimeSpan, such as Automatic or Forever, count as 0. A
				// maximum of 0 turns animation off.
				double durationMaximum = (dampeningMaximumDuration.HasTimeSpan ? dampeningMaximumDuration.TimeSpan.TotalMilliseconds : 0);
				Duration dampeningMinimumDuration = this.DampeningMinimumDuration;
				double durationMinimum = (dampeningMinimumDuration.HasTimeSpan ? dampeningMinimumDuration.TimeSpan.TotalMilliseconds : 0);
				if (durationMinimum > durationMaximum)
					durationMinimum = durationMaximum;
				double barExtent = this.ScaleBarExtent;

				if ((durationMaximum != 0) && (barExtent != 0)) {
					// Duration scales with the fraction of the bar travelled. For example, with
					// min 100 ms, max 500 ms, a 200-pixel bar and a move of 50 pixels, the
					// duration is 100+400*0.25=200 ms.
					double duration = durationMinimum + (durationMaximum - durationMinimum) * (Math.Abs(newExtent - oldExtent) / barExtent);

					// Animate
					Duration animationDuration = new Duration(TimeSpan.FromMilliseconds(duration));
					DoubleAnimation animation = new DoubleAnimation(oldExtent, newExtent, animationDuration, FillBehavior.HoldEnd);
					// Only the property is set here; Begin(this) supplies the target element.
					Storyboard.SetTargetProperty(animation, new PropertyPath(ValueExtentProperty));
					this.animationStoryboard.Children.Add(animation);
				}
			}

			// SnapshotAndReplace takes the current animated value and replaces the running
			// animation rather than queuing after it.
			if (this.animationStoryboard.Children.Count > 0)
				this.animationStoryboard.Begin(this, HandoffBehavior.SnapshotAndReplace, false);
			else {
				// The running animation must be removed first, or its held value would keep
				// masking the local value set next.
				this.BeginAnimation(ValueExtentProperty, null);
				this.ValueExtent = newExtent;
			}
		}

		/// <summary>
		/// Gets or sets the extent of the value for the pointer.
		/// </summary>
		protected double ValueExtent {
			get { return (double)this.GetValue(ValueExtentProperty); }
			set { 
				this.SetValue(ValueExtentProperty, value); }
		}
	}
}
