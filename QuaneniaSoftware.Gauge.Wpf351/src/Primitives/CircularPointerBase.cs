using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media.Animation;
using QuaneniaSoftware.Windows;
using QuaneniaSoftware.Windows.Controls.Gauge.Primitives;

namespace QuaneniaSoftware.Windows.Controls.Gauge.Primitives
{
	/// <summary>
	/// The abstract base class for a circular pointer element.
	/// </summary>
	[DesignTimeVisible(false)]
	public abstract class CircularPointerBase : PointerBase
	{

		private Storyboard animateValueAngleStoryboard;

		#region Dependency Properties

		/// <summary>
		/// Identifies the PointerDirection dependency property.
		/// </summary>
		public static readonly DependencyProperty PointerDirectionProperty =
			DependencyProperty.Register("PointerDirection", typeof(CircularPointerDirection), typeof(CircularPointerBase),
			new FrameworkPropertyMetadata(CircularPointerDirection.Normal, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>
		/// Identifies the ValueAngle dependency property.
		/// </summary>
		protected static readonly DependencyProperty ValueAngleProperty =
			DependencyProperty.Register("ValueAngle", typeof(double), typeof(CircularPointerBase), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(OnDisplayValuePropertyChanged), new CoerceValueCallback(CoerceValueAngle)));

		#endregion

		/// <summary>
		/// Initializes static members of the <see cref="CircularPointerBase"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
		static CircularPointerBase()
		{
			// Override metadata inherited properties
			TickSetBase.IsLogarithmicProperty.OverrideMetadata(typeof(CircularPointerBase), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnInherited_IsLogarithmicPropertyChanged)));
			TickSetBase.IsReversedProperty.OverrideMetadata(typeof(CircularPointerBase), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnInherited_IsReversedPropertyChanged)));
			TickSetBase.MaximumProperty.OverrideMetadata(typeof(CircularPointerBase), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnInherited_MaximumPropertyChanged)));
			TickSetBase.MinimumProperty.OverrideMetadata(typeof(CircularPointerBase), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnInherited_MinimumPropertyChanged)));
			CircularScale.StartAngleProperty.OverrideMetadata(typeof(CircularPointerBase), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnInherited_StartAnglePropertyChanged)));
			CircularScale.SweepAngleProperty.OverrideMetadata(typeof(CircularPointerBase), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnInherited_SweepAnglePropertyChanged)));
			PointerBase.ValueProperty.OverrideMetadata(typeof(CircularPointerBase), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnValuePropertyChanged)));
		}

		/// <summary>
		/// Coerces the angle to 0 - 360.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> the coercion is applied on.</param>
		/// <param name="value">The value to coerce.</param>
		/// <returns>The coerced value.</returns>
		private static object CoerceValueAngle(DependencyObject d, object value)
		{
			double newValueAngle = (double)value;
			while (newValueAngle > 360)
				newValueAngle -= 360;
			while (newValueAngle < 0)
				newValueAngle += 360;
			return newValueAngle;
		}

		/// <summary>
		/// Called when the IsLogarithmic property changes.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> the event occurred on.</param>
		/// <param name="e">A DependencyPropertyChangedEventArgs that contains the event data.</param>
		new private static void OnInherited_IsLogarithmicPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			CircularPointerBase target = (CircularPointerBase)d;
			target.UpdateValueAngle();
		}

		/// <summary>
		/// Called when the IsReversed property changes.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> the event occurred on.</param>
		/// <param name="e">A DependencyPropertyChangedEventArgs that contains the event data.</param>
		new private static void OnInherited_IsReversedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			CircularPointerBase target = (CircularPointerBase)d;
			target.UpdateValueAngle();
		}

		/// <summary>
		/// Called when the Maximum property changes.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> the event occurred on.</param>
		/// <param name="e">A DependencyPropertyChangedEventArgs that contains the event data.</param>
		new private static void OnInherited_MaximumPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			CircularPointerBase target = (CircularPointerBase)d;
			target.UpdateValueAngle();
		}

		/// <summary>
		/// Called when the Minimum property changes.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> the event occurred on.</param>
		/// <param name="e">A DependencyPropertyChangedEventArgs that contains the event data.</param>
		new private static void OnInherited_MinimumPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			CircularPointerBase target = (CircularPointerBase)d;
			target.UpdateValueAngle();
		}

		/// <summary>
		/// Called when the StartAngle property changes.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> the event occurred on.</param>
		/// <param name="e">A DependencyPropertyChangedEventArgs that contains the event data.</param>
		new private static void OnInherited_StartAnglePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			CircularPointerBase target = (CircularPointerBase)d;
			target.UpdateValueAngle();
		}

		/// <summary>
		/// Called when the SweepAngle property changes.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> the event occurred on.</param>
		/// <param name="e">A DependencyPropertyChangedEventArgs that contains the event data.</param>
		new private static void OnInherited_SweepAnglePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			CircularPointerBase target = (CircularPointerBase)d;
			target.UpdateValueAngle();
		}

		/// <summary>
		/// Called when a property value changes.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> the event occurred on.</param>
		/// <param name="e">A DependencyPropertyChangedEventArgs that contains the event data.</param>
		new private static void OnDisplayValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			CircularPointerBase target = (CircularPointerBase)d;
			target.UpdateDisplayValue();
		}

		/// <summary>
		/// Called when the Value property changes.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> the event occurred on.</param>
		/// <param name="e">A DependencyPropertyChangedEventArgs that contains the event data.</param>
		private static void OnValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			CircularPointerBase target = (CircularPointerBase)d;
			target.UpdateValueAngle();
		}

		/// <summary>
		/// Calculates the angle that matches a given value.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>The angle.</returns>
		protected double CalculateAngle(double value)
		{
			double Minimum = this.Minimum;
			double Maximum = this.Maximum;
			double SweepAngle = this.SweepAngle;
			if (Minimum == Maximum)
			{
				if (this.IsReversed)
					return AlgorithmHelper.NormalizeAngle(SweepAngle);
				return 0;
			}

			if (value < Minimum)
				value = Minimum;
			else if (value > Maximum)
				value = Maximum;

			if (this.IsLogarithmic)
			{
				// Logarithmic formula
				double logBase = this.LogarithmicBase;
				double angle = 0.0;

				if (value != 0)
				{
					if (Minimum != 0)
						angle = SweepAngle * (Math.Log(value, logBase) - Math.Log(Minimum, logBase)) / (Math.Log(Maximum, logBase) - Math.Log(Minimum, logBase));
					else
						angle = SweepAngle * Math.Log(value, logBase) / Math.Log(Maximum, logBase);
				}

				if (IsReversed)
					return SweepAngle - angle;
				else
					return angle;
			}
			else
			{
				// Linear formula
				double factor = (SweepAngle / (Maximum - Minimum));
				if (this.IsReversed)
					return ((Maximum - value) * factor);
				else
					return ((value - Minimum) * factor);
			}
		}

		/// <summary>
		/// Calculates the value that matches a given point.
		/// </summary>
		/// <param name="point">The point.</param>
		/// <returns>The value.</returns>
		protected override double CalculateValue(Point point)
		{
			Point center = new Point(this.ActualWidth / 2, this.ActualHeight / 2);
			double angle = AlgorithmHelper.GetAngle(center, point);
			return this.CalculateValue(angle);
		}

		/// <summary>
		/// Calculates the value that matches a given angle.
		/// </summary>
		/// <param name="angle">The angle.</param>
		/// <returns>The value.</returns>
		protected double CalculateValue(double angle)
		{
			double Minimum = this.Minimum;
			double Maximum = this.Maximum;
			if (Minimum == Maximum)
				return Minimum;

			double StartAngle = this.StartAngle;
			if (angle == StartAngle)
				return (this.IsReversed ? Maximum : Minimum);

			double SweepAngle = this.SweepAngle;
			if (angle == AlgorithmHelper.NormalizeAngle(StartAngle + SweepAngle))
				return (this.IsReversed ? Minimum : Maximum);

			double relativeAngle = AlgorithmHelper.GetAngleDifference(StartAngle, angle);
			double value;

			if (relativeAngle > SweepAngle)
			{
				// Outside of the sweep, so use the nearer end of the scale
				if (relativeAngle - SweepAngle <= (360 - SweepAngle) / 2)
					return (this.IsReversed ? Minimum : Maximum);
				else
					return (this.IsReversed ? Maximum : Minimum);
			}

			if (this.IsLogarithmic)
			{
				// Logarithmic formula
				double logBase = this.LogarithmicBase;
				if (Minimum <= 0)
					Minimum = 1;

				double factor = (Math.Log(Maximum, logBase) - Math.Log(Minimum, logBase)) / SweepAngle;
				if (IsReversed)
					value = Math.Log(Maximum, logBase) - relativeAngle * factor;
				else
					value = relativeAngle * factor + Math.Log(Minimum, logBase);

				value = Math.Pow(logBase, value);

				if (value < Minimum)
					return Minimum;
				else if (value > Maximum)
					return Maximum;
				return value;
			}
			else
			{
				// Linear formula
				double factor = (Maximum - Minimum) / SweepAngle;
				if (IsReversed)
					value = Maximum - relativeAngle * factor;
				else
					value = relativeAngle * factor + Minimum;

				if (value < Minimum)
					return Minimum;
				else if (value > Maximum)
					return Maximum;
				return value;
			}
		}

		/// <summary>
		/// Gets or sets the direction the pointer moves when the value changes.
		/// </summary>
		public CircularPointerDirection PointerDirection
		{
			get { return (CircularPointerDirection)this.GetValue(PointerDirectionProperty); }
			set { this.SetValue(PointerDirectionProperty, value); }
		}

		/// <summary>
		/// Gets the radius of the circular scale in pixels.
		/// </summary>
		/// <value>The radius.</value>
		protected double Radius
		{
			get { return ((Unit)this.GetValue(CircularScale.RadiusProperty)).GetPixels(Math.Min(ActualWidth / 2, ActualHeight / 2)); }
		}

		/// <summary>
		/// Gets the scale bar extent in pixels.
		/// </summary>
		/// <value>The scale bar extent.</value>
		protected double ScaleBarExtent
		{
			get { return ScaleBase.GetBarExtent(this).GetPixels(this.Radius); }
		}

		/// <summary>
		/// Gets the StartAngle for the scale.
		/// </summary>
		/// <value>The StartAngle.</value>
		protected double StartAngle
		{
			get { return (double)this.GetValue(CircularScale.StartAngleProperty); }
		}

		/// <summary>
		/// Gets the SweepAngle for the scale.
		/// </summary>
		/// <value>The SweepAngle.</value>
		protected double SweepAngle
		{
			get { return (double)this.GetValue(CircularScale.SweepAngleProperty); }
		}

		/// <summary>
		/// Updates the display value.
		/// </summary>
		protected virtual void UpdateDisplayValue()
		{
			this.DisplayValue = this.CalculateValue(this.StartAngle + this.ValueAngle);
		}

		/// <summary>
		/// Updates the value angle.
		/// </summary>
		protected virtual void UpdateValueAngle()
		{
			double currentValueAngle = this.ValueAngle;
			double targetValueAngle = this.CalculateAngle(this.Value);

			if (this.animateValueAngleStoryboard == null)
			{
				// Create a new storyboard
				this.animateValueAngleStoryboard = new Storyboard();
			}
			else
			{
				// Reset the storyboard
				this.animateValueAngleStoryboard.Children.Clear();
			}

			if ((this.IsInitialized) && ((!this.IsDragging) || (this.IsDraggingAnimated)))
			{
				// Determine the duration range
				Duration maximumDuration = this.DampeningMaximumDuration;
				double maximumMilliseconds = 0;
				if (maximumDuration.HasTimeSpan)
					maximumMilliseconds = maximumDuration.TimeSpan.TotalMilliseconds;

				Duration minimumDuration = this.DampeningMinimumDuration;
				double minimumMilliseconds = 0;
				if (minimumDuration.HasTimeSpan)
					minimumMilliseconds = minimumDuration.TimeSpan.TotalMilliseconds;

				if (minimumMilliseconds > maximumMilliseconds)
					minimumMilliseconds = maximumMilliseconds;

				double sweepAngle = this.SweepAngle;

				// If the animation will be instant, don't bother using the storyboard
				if ((maximumMilliseconds != 0) && (sweepAngle != 0))
				{
					if (sweepAngle == 360)
					{
						CircularPointerDirection direction = this.PointerDirection;
						if (direction == CircularPointerDirection.Clockwise)
						{
							if (targetValueAngle < currentValueAngle)
								targetValueAngle += 360;
						}
						else if (direction == CircularPointerDirection.Counterclockwise)
						{
							if (currentValueAngle < targetValueAngle)
								targetValueAngle -= 360;
						}
						else if (direction == CircularPointerDirection.ShortestDistance)
						{
							if (Math.Abs(currentValueAngle - targetValueAngle) > Math.Abs(currentValueAngle - (targetValueAngle + 360)))
							{
								// Take shortest distance through 360
								targetValueAngle += 360;
							}
							else if (Math.Abs(currentValueAngle - targetValueAngle) > Math.Abs(currentValueAngle - (targetValueAngle - 360)))
							{
								// Take shortest distance through 0
								targetValueAngle -= 360;
							}
						}
					}

					// Calculate duration
					double newDurationMilliseconds = minimumMilliseconds + (maximumMilliseconds - minimumMilliseconds) * (Math.Abs(targetValueAngle - currentValueAngle) / sweepAngle);

					Duration newDuration = new Duration(TimeSpan.FromMilliseconds(newDurationMilliseconds));
					DoubleAnimation da = new DoubleAnimation(currentValueAngle, targetValueAngle, newDuration, FillBehavior.HoldEnd);
					Storyboard.SetTargetProperty(da, new PropertyPath(CircularPointerBase.ValueAngleProperty));
					this.animateValueAngleStoryboard.Children.Add(da);
				}
			}

			if (this.animateValueAngleStoryboard.Children.Count > 0)
			{
				// Animate
				this.animateValueAngleStoryboard.Begin(this, HandoffBehavior.SnapshotAndReplace, false);
			}
			else
			{
				// The change is instant, so directly set the angle
				this.BeginAnimation(CircularPointerBase.ValueAngleProperty, null);
				this.ValueAngle = targetValueAngle;
			}
		}

		/// <summary>
		/// Gets or sets the value angle.
		/// </summary>
		protected double ValueAngle
		{
			get { return (double)this.GetValue(ValueAngleProperty); }
			set { this.SetValue(ValueAngleProperty, value); }
		}
	}
}
