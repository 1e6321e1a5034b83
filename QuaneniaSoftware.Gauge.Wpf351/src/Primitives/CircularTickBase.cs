namespace QuaneniaSoftware.Windows.Controls.Gauge.Primitives
{
	using QuaneniaSoftware.Windows.Media;
	using System;
	using System.Windows;
	using System.Windows.Media;

	/// <summary>
	/// Represents the base class for a circular tick for an <see cref="IScale"/> within a gauge.
	/// </summary>
	[System.ComponentModel.DesignTimeVisible(false)]
	public abstract class CircularTickBase : TickBase
	{
		internal DoubleCollection CalculateTicks(double ticksMin, double ticksMax, DoubleCollection visibilityValues, TickVisibility maximumVisibility, TickVisibility minimumVisibility)
		{ return CalculateTicks(this.MajorInterval, this.MajorIntervalType, ticksMin, ticksMax, visibilityValues, maximumVisibility, minimumVisibility); }

		internal DoubleCollection CalculateTicks(double ticksMin, double ticksMax, DoubleCollection visibilityValues)
		{ 
			// Passing Never for both ends keeps the end values out of the major list, which here
			// only serves to filter the minor ticks.
			DoubleCollection majorTicks = CalculateTicks(ticksMin, ticksMax, visibilityValues, TickVisibility.Never, TickVisibility.Never);
			DoubleCollection minorTicks = CalculateTicks(this.MinorInterval, this.MinorIntervalType, ticksMin, ticksMax, visibilityValues, TickVisibility.Never, TickVisibility.Never);
			// Minor ticks that coincide with major ticks are dropped so the two kinds never draw
			// at the same value.
			DoubleHelper.RemoveAll(minorTicks, majorTicks);
			return minorTicks;
		}

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private DoubleCollection CalculateTicks(double interval, IntervalType intervalType, double ticksMin, double ticksMax, DoubleCollection visibilityValues, TickVisibility maximumVisibility, TickVisibility minimumVisibility)
		{
			// A zero step would never advance the loops, so no ticks are produced.
			if (0d == interval)
				return null;

			// Determine if this is a logarithmic interval
			bool isLogarithmic = false;
			// A Default interval type follows the scale's own logarithmic setting.
			if (((IntervalType.Default == intervalType) && this.IsLogarithmic) || (IntervalType.Logarithmic == intervalType))
			{
				isLogarithmic = true;

				// Handle invalid logarithmic base
				if (1d == interval)
					return null;
			}

			if (Double.IsNaN(interval))
			{
				// A NaN interval falls back to the logarithmic base when logarithmic; a linear
				// scale has no such fallback and yields no ticks.
				if (!isLogarithmic)
					return null;
				interval = this.LogarithmicBase;
			}

			// Store the scale's data information
			IntervalOrigin intervalOrigin = this.IntervalOrigin;
			double scaleMax = this.Maximum;
			double scaleMin = this.Minimum;
			// A sweep that is a whole multiple of 360 degrees puts the minimum and maximum on the
			// same spot, so the minimum end tick is then left out to avoid a double tick.
			bool isFullCircle = (0d == AlgorithmHelper.NormalizeAngle(this.SweepAngle));
			
			// Check if a min/max was not provided
			if (Double.IsNaN(ticksMin))
				ticksMin = Double.NegativeInfinity;
			if (Double.IsNaN(ticksMax))
				ticksMax = Double.PositiveInfinity;

			// Ensure the ticksMin is not greater than the ticksMax
			if (ticksMin > ticksMax)
			{
				double swap = ticksMin;
				ticksMin = ticksMax;
				ticksMax = swap;
			}

			// Hide the end ticks that are already covered by the visibility collection
			if (null != visibilityValues)
			{
				// An end value already drawn by the visibility collection is not added a second
				// time.
				if ((TickVisibility.Never != maximumVisibility) && visibilityValues.Contains(scaleMax))
					maximumVisibility = TickVisibility.Never;
				if ((TickVisibility.Never != minimumVisibility) && visibilityValues.Contains(scaleMin))
					minimumVisibility = TickVisibility.Never;
			}

			// Create the collection
			DoubleCollection result = new DoubleCollection();
			int tickIndex = 0;

			if (QuaneniaSoftware.Windows.Controls.Gauge.IntervalOrigin.Minimum == intervalOrigin)
			{
				// Add the Minimum and Maximum VALUES as ticks if they're visible
				if (TickVisibility.Always == maximumVisibility)
					result.Add(scaleMax);
				// With the minimum origin the minimum always lies on an interval, so any
				// visibility other than Never shows it.
				if ((TickVisibility.Never != minimumVisibility) && !isFullCircle)
					result.Add(scaleMin);

				// Calculate the forward ticks
				double value = scaleMin;
				if (isLogarithmic)
					value += Math.Pow(interval, tickIndex++);
				do
				{
					// Only values strictly inside the range are added here; the maximum itself is
					// added only when it falls exactly on an interval step and its visibility is
					// OnInterval.
					if (((value > scaleMin) && (value < scaleMax)) || ((TickVisibility.OnInterval == maximumVisibility) && DoubleHelper.AreClose(value, scaleMax)))
					{
						if ((value >= ticksMin) && (value <= ticksMax) && !DoubleHelper.Contains(visibilityValues, value))
							result.Add(value);
					}

					// Each logarithmic value is recomputed from the minimum rather than
					// accumulated, so every tick is exactly the minimum plus interval^n.
					if (isLogarithmic)
						value = scaleMin + Math.Pow(interval, tickIndex++);
					else
						value += interval;
				}
				while (value <= scaleMax);
			}
			else if (QuaneniaSoftware.Windows.Controls.Gauge.IntervalOrigin.Maximum == intervalOrigin)
			{
				// Add the Minimum and Maximum VALUES as ticks if they're visible
				if (TickVisibility.Never != maximumVisibility)
					result.Add(scaleMax);
				// With the maximum origin the maximum always lies on an interval, which is why the
				// maximum is added above for any visibility other than Never.
				if ((TickVisibility.Always == minimumVisibility) && !isFullCircle)
					result.Add(scaleMin);

				// Calculate the reverse ticks
				double value = scaleMax;
				// Mirrors the minimum origin: logarithmic ticks count down as the maximum minus
				// interval^n.
				if (isLogarithmic)
					value -= Math.Pow(interval, tickIndex++);
				do
				{
					if (((value > scaleMin) && (value < scaleMax)) || ((TickVisibility.OnInterval == minimumVisibility) && DoubleHelper.AreClose(value, scaleMin) && !isFullCircle))
					{
						if ((value >= ticksMin) && (value <= ticksMax) && !DoubleHelper.Contains(visibilityValues, value))
							result.Add(value);
					}

					if (isLogarithmic)
						value = scaleMax - Math.Pow(interval, tickIndex++);
					else
						value -= interval;
				}
				while (value >= scaleMin);
			}
			else if (QuaneniaSoftware.Windows.Controls.Gauge.IntervalOrigin.Zero == intervalOrigin)
			{
				// Add the Minimum and Maximum VALUES as ticks if they're visible
				if (TickVisibility.Always == maximumVisibility)
					result.Add(scaleMax);
				if ((TickVisibility.Always == minimumVisibility) && !isFullCircle)
					result.Add(scaleMin);

				// Calculate the reverse ticks
				double value = 0d;
				// The zero origin walks outward in both directions, so zero itself is only emitted
				// by this downward pass, and only when zero is at or above the minimum.
				if (scaleMin <= 0d)
				{
					do
					{
						if (((value > scaleMin) && (value < scaleMax)) || 
							((TickVisibility.OnInterval == maximumVisibility) && DoubleHelper.AreClose(value, scaleMax)) ||
							((TickVisibility.OnInterval == minimumVisibility) && DoubleHelper.AreClose(value, scaleMin) && !isFullCircle))
						{
							if ((value >= ticksMin) && (value <= ticksMax) && !DoubleHelper.Contains(visibilityValues, value))
								result.Add(value);
						}

						if (isLogarithmic)
							value = -Math.Pow(interval, tickIndex++);
						else
							value -= interval;
					}
					while (value >= scaleMin);
				}

				// Calculate the forward ticks
				if (scaleMax > 0d)
				{
					value = 0d;
					// The index restarts so the upward logarithmic pass begins again at interval^0
					// = 1.
					tickIndex = 0;
					do
					{
						// Zero was already handled by the downward pass, so it is skipped here to
						// avoid a duplicate.
						if (0d != value)
						{
							if (((value > scaleMin) && (value < scaleMax)) || 
								((TickVisibility.OnInterval == maximumVisibility) && DoubleHelper.AreClose(value, scaleMax)) ||
								((TickVisibility.OnInterval == minimumVisibility) && DoubleHelper.AreClose(value, scaleMin)))
							{
								if ((value >= ticksMin) && (value <= ticksMax) && !DoubleHelper.Contains(visibilityValues, value))
									result.Add(value);
							}
						}

						if (isLogarithmic)
							value = Math.Pow(interval, tickIndex++);
						else
							value += interval;
					}
					while (value <= scaleMax);
				}
			}

			return result;
		}

		/// <summary>
		/// Calculates at what angle on the circular scale the specified value would fall.
		/// </summary>
		/// <param name="value">The value to plot.</param>
		/// <returns>The value converted in degrees to an angle.</returns>
		protected double CalculateAngle(double value)
		{
			double scaleMin = this.Minimum;
			double scaleMax = this.Maximum;
			double scaleStartAngle = this.StartAngle;
			double scaleSweepAngle = this.SweepAngle;

			// Handle an empty range
			if (scaleMin == scaleMax)
			{
				if (IsReversed)
					return AlgorithmHelper.NormalizeAngle(scaleStartAngle + scaleSweepAngle);
				else
					return AlgorithmHelper.NormalizeAngle(scaleStartAngle);
			}

			// Keep the value within the scale's range
			if (value < scaleMin)
				value = scaleMin;
			else if (value > scaleMax)
				value = scaleMax;

			if (IsLogarithmic)
			{
				double logarithmicBase = this.LogarithmicBase;

				// Calculate the angle between the scale start angle and the angle to which we're pointing
				double lineAngle = 0d;
				// A value of 0 stays at the start angle, since its logarithm is undefined.
				if (0d != value)
				{
					// Log of 0 is negative infinity, so a zero minimum is measured from log(1) = 0
					// instead; with base 10, a maximum of 100 and a 270 degree sweep, a value of
					// 10 lands at 135 degrees.
					if (0d == scaleMin)
						lineAngle = scaleSweepAngle * Math.Log(value, logarithmicBase) / Math.Log(scaleMax, logarithmicBase);
					else
						lineAngle = scaleSweepAngle * (Math.Log(value, logarithmicBase) - Math.Log(scaleMin, logarithmicBase)) / (Math.Log(scaleMax, logarithmicBase) - Math.Log(scaleMin, logarithmicBase));
				}

				// Return the angle
				if (IsReversed)
					return AlgorithmHelper.NormalizeAngle(scaleStartAngle + scaleSweepAngle - lineAngle);
				else
					return AlgorithmHelper.NormalizeAngle(scaleStartAngle + lineAngle);
			}
			else
			{
				// Calculate the angle between the scale start angle and the angle to which we're pointing
				double rangeFactor = scaleSweepAngle / (scaleMax - scaleMin);

				// Return the angle
				if (IsReversed)
					return AlgorithmHelper.NormalizeAngle(scaleStartAngle + (scaleMax - value) * rangeFactor);
				else
					return AlgorithmHelper.NormalizeAngle(scaleStartAngle + (value - scaleMin) * rangeFactor);
			}
		}

		/// <summary>
		/// Gets the actual radius, in pixels.
		/// </summary>
		/// <value>The actual radius.</value>
		protected double Radius
		{
			get
			{ return ((QuaneniaSoftware.Windows.Unit)this.GetValue(CircularScale.RadiusProperty)).GetPixels(Math.Min(this.ActualWidth / 2, this.ActualHeight / 2)); }
		}

		/// <summary>
		/// Gets the actual scale bar extent, in pixels.
		/// </summary>
		/// <value>The actual scale bar extent, in pixels.</value>
		protected double ScaleBarExtent
		{ get { return ScaleBase.GetBarExtent(this).GetPixels(this.Radius); } }

		/// <summary>
		/// Gets the start angle.
		/// </summary>
		/// <value>The start angle.</value>
		protected double StartAngle
		{ get { return (double)this.GetValue(CircularScale.StartAngleProperty); } }

		/// <summary>
		/// Gets the sweep angle.
		/// </summary>
		/// <value>The sweep angle.</value>
		protected double SweepAngle
		{ get { return (double)this.GetValue(CircularScale.SweepAngleProperty); } }
	}
}
