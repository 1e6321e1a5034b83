namespace QuaneniaSoftware.Windows.Controls.Gauge.Primitives
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows;
	using System.Windows.Automation.Peers;
	using System.Windows.Controls;
	using System.Windows.Media;
	using QuaneniaSoftware.ComponentModel;
	using QuaneniaSoftware.Windows;
	using QuaneniaSoftware.Windows.Extensions;
	using QuaneniaSoftware.Windows.Media;

	/// <summary>
	/// Represents a linear tick base.
	/// </summary>
	[DesignTimeVisible(false)]
	public abstract class LinearTickBase : TickBase
	{
		/// <summary>
		/// Calculates the major tick locations for the tick mark element.
		/// </summary>
		/// <param name="rangeStart">The lowest value a tick may have; or <c>NaN</c> for no limit.</param>
		/// <param name="rangeEnd">The highest value a tick may have; or <c>NaN</c> for no limit.</param>
		/// <param name="excludedValues">The values that get no tick; or <see langword="null"/>.</param>
		/// <param name="maximumVisibility">The tick visibility for the maximum value.</param>
		/// <param name="minimumVisibility">The tick visibility for the minimum value.</param>
		/// <returns>A <see cref="DoubleCollection"/> of current tick locations.</returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		internal DoubleCollection CalculateTickLocations(double rangeStart, double rangeEnd, DoubleCollection excludedValues, TickVisibility maximumVisibility, TickVisibility minimumVisibility)
		{
			return this.CalculateTickLocations(this.MajorInterval, this.MajorIntervalType, rangeStart, rangeEnd, excludedValues, maximumVisibility, minimumVisibility);
		}

		/// <summary>
		/// Calculates the minor tick locations for the tick mark element, leaving out the major tick locations.
		/// </summary>
		/// <param name="rangeStart">The lowest value a tick may have; or <c>NaN</c> for no limit.</param>
		/// <param name="rangeEnd">The highest value a tick may have; or <c>NaN</c> for no limit.</param>
		/// <param name="excludedValues">The values that get no tick; or <see langword="null"/>.</param>
		/// <returns>A <see cref="DoubleCollection"/> of current tick locations.</returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		internal DoubleCollection CalculateTickLocations(double rangeStart, double rangeEnd, DoubleCollection excludedValues)
		{
			// Ends are hidden here because the minor result only needs the major locations to
			// remove them.
			DoubleCollection majorTicks = this.CalculateTickLocations(rangeStart, rangeEnd, excludedValues, TickVisibility.Never, TickVisibility.Never);
			DoubleCollection minorTicks = this.CalculateTickLocations(this.MinorInterval, this.MinorIntervalType, rangeStart, rangeEnd, excludedValues, TickVisibility.Never, TickVisibility.Never);

			// Minor locations that fall on major ones are dropped. Both sets are built with hidden
			// ends, so no minor tick can appear at the minimum or maximum.
			DoubleHelper.RemoveAll(minorTicks, majorTicks);

			return minorTicks;
		}

		/// <summary>
		/// Calculates the tick locations for the tick mark element.
		/// </summary>
		/// <param name="interval">The interval between ticks.</param>
		/// <param name="intervalType">The type of interval.</param>
		/// <param name="rangeStart">The lowest value a tick may have; or <c>NaN</c> for no limit.</param>
		/// <param name="rangeEnd">The highest value a tick may have; or <c>NaN</c> for no limit.</param>
		/// <param name="excludedValues">The values that get no tick; or <see langword="null"/>.</param>
		/// <param name="maximumVisibility">The tick visibility for the maximum value.</param>
		/// <param name="minimumVisibility">The tick visibility for the minimum value.</param>
		/// <returns>A <see cref="DoubleCollection"/> of current tick locations.</returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		private DoubleCollection CalculateTickLocations(double interval, IntervalType intervalType, double rangeStart, double rangeEnd, DoubleCollection excludedValues, TickVisibility maximumVisibility, TickVisibility minimumVisibility)
		{
			// A zero interval would never move the walk forward, so it produces no ticks.
			if (0d == interval) return null;

			bool isLogarithmic = false;

			// Use the logarithmic interval when requested, or when the scale itself is logarithmic
			if ((IntervalType.Auto == intervalType && this.IsLogarithmic) || IntervalType.Logarithmic == intervalType)
			{
				isLogarithmic = true;

				// A base of 1 has no growth, so 1^count is always 1 and the walk would never reach
				// the end. No ticks are produced.
				if (1d == interval) return null;
			}

			if (double.IsNaN(interval))
			{
				if (!isLogarithmic) return null;

				// An unset interval means one step per power of the logarithmic base. An even
				// scale has no natural step, so it gets no ticks.
				interval = this.LogarithmicBase;
			}

			// Populate min/max
			IntervalOrigin origin = this.IntervalOrigin;
			double max = this.Maximum;
			double min = this.Minimum;

			// Normalize the allowed range
			if (double.IsNaN(rangeStart)) rangeStart = double.NegativeInfinity;
			if (double.IsNaN(rangeEnd)) rangeEnd = double.PositiveInfinity;

			// The range limits are swapped so that callers may pass them in either order.
			if (rangeStart > rangeEnd)
			{
				double swap = rangeStart;
				rangeStart = rangeEnd;
				rangeEnd = swap;
			}

			// Hide the end ticks that are excluded
			if (excludedValues != null)
			{
				// The end values are looked up with an exact Contains. Walked values are checked
				// with DoubleHelper.Contains when they are added.
				if (TickVisibility.Never != maximumVisibility && excludedValues.Contains(max)) maximumVisibility = TickVisibility.Never;
				if (TickVisibility.Never != minimumVisibility && excludedValues.Contains(min)) minimumVisibility = TickVisibility.Never;
			}

			DoubleCollection values = new DoubleCollection();
			int count = 0;
			double location;

			if (IntervalOrigin.Minimum == origin)
			{
				// With the minimum as origin, the minimum tick follows the interval walk and is
				// shown unless it is Never. The maximum is added up front only when it is Always.
				if (TickVisibility.Always == maximumVisibility) values.Add(max);
				if (TickVisibility.Never != minimumVisibility) values.Add(min);

				// Walk up from the minimum
				location = min;
				// A logarithmic walk steps to min + interval^count and starts at count 0, so the
				// first tick is min + 1. With base 10 and min 0, ticks fall at 1, 10, 100 and so
				// on.
				if (isLogarithmic) location += Math.Pow(interval, count++);

				// A do/while runs the body at least once, even when the first step already passes
				// the end.
				do
				{
					// Only points strictly between min and max are added here, because the ends
					// were already added above. An end is added again only when the maximum
					// visibility is OnInterval and a step lands close to the maximum.
					if ((location > min && location < max) || (TickVisibility.OnInterval == maximumVisibility && DoubleHelper.AreClose(location, max)))
						AddTickLocation(values, location, rangeStart, rangeEnd, excludedValues);

					if (isLogarithmic) location = min + Math.Pow(interval, count++);
					else location += interval;
				}
				while (location <= max || DoubleHelper.AreClose(location, max));
			}
			else if (IntervalOrigin.Maximum == origin)
			{
				// With the maximum as origin, the roles are reversed: the maximum is shown unless
				// it is Never, and the minimum only when it is Always.
				if (TickVisibility.Never != maximumVisibility) values.Add(max);
				if (TickVisibility.Always == minimumVisibility) values.Add(min);

				// Walk down from the maximum
				location = max;
				// The walk down mirrors the walk up, giving max - 1, max - base, max - base^2 and
				// so on. The maximum itself was already added above.
				if (isLogarithmic) location -= Math.Pow(interval, count++);

				do
				{
					if ((location > min && location < max) || (TickVisibility.OnInterval == minimumVisibility && DoubleHelper.AreClose(location, min)))
						AddTickLocation(values, location, rangeStart, rangeEnd, excludedValues);

					if (isLogarithmic) location = max - Math.Pow(interval, count++);
					else location -= interval;
				}
				while (location >= min || DoubleHelper.AreClose(location, min));
			}
			else if (IntervalOrigin.Zero == origin)
			{
				// With zero as origin, neither end lines up with the walk, so an end is added
				// directly only when it is Always.
				if (TickVisibility.Always == maximumVisibility) values.Add(max);
				if (TickVisibility.Always == minimumVisibility) values.Add(min);

				// Walk down from zero
				location = 0d;
				// This walk also runs when min is exactly zero, so that zero itself gets tested.
				if (min <= 0d)
				{
					do
					{
						if (this.IsTickInRange(location, min, max, maximumVisibility, minimumVisibility))
							AddTickLocation(values, location, rangeStart, rangeEnd, excludedValues);

						// The walk down from zero gives 0, -1, -base, -base^2 and so on. On a
						// logarithmic interval, count restarts at zero for the walk up, so both
						// sides use the same magnitudes.
						if (isLogarithmic) location = -Math.Pow(interval, count++);
						else location -= interval;
					}
					while (location >= min || DoubleHelper.AreClose(location, min));
				}

				// Walk up from zero, which is already handled above
				if (max > 0d)
				{
					location = 0d;
					count = 0;

					do
					{
						// Zero was already tested during the walk down whenever min <= 0. Skipping
						// it here keeps it from being added twice.
						if (0d != location && this.IsTickInRange(location, min, max, maximumVisibility, minimumVisibility))
							AddTickLocation(values, location, rangeStart, rangeEnd, excludedValues);

						if (isLogarithmic) location = Math.Pow(interval, count++);
						else location += interval;
					}
					while (location <= max || DoubleHelper.AreClose(location, max));
				}
			}

			return values;
		}

		/// <summary>
		/// Determines whether a tick location lies between the minimum and maximum, or on an end that is shown when on an interval.
		/// </summary>
		/// <param name="location">The tick location.</param>
		/// <param name="min">The minimum value.</param>
		/// <param name="max">The maximum value.</param>
		/// <param name="maximumVisibility">The tick visibility for the maximum value.</param>
		/// <param name="minimumVisibility">The tick visibility for the minimum value.</param>
		/// <returns><c>true</c> if the location gets a tick; otherwise, <c>false</c>.</returns>
		private bool IsTickInRange(double location, double min, double max, TickVisibility maximumVisibility, TickVisibility minimumVisibility)
		{
			return (location > min && location < max)
				|| (TickVisibility.OnInterval == maximumVisibility && DoubleHelper.AreClose(location, max))
				|| (TickVisibility.OnInterval == minimumVisibility && DoubleHelper.AreClose(location, min));
		}

		/// <summary>
		/// Adds a tick location if it lies in the allowed range and is not excluded.
		/// </summary>
		/// <param name="values">The collection of tick locations.</param>
		/// <param name="location">The tick location.</param>
		/// <param name="rangeStart">The lowest value a tick may have.</param>
		/// <param name="rangeEnd">The highest value a tick may have.</param>
		/// <param name="excludedValues">The values that get no tick; or <see langword="null"/>.</param>
		private static void AddTickLocation(DoubleCollection values, double location, double rangeStart, double rangeEnd, DoubleCollection excludedValues)
		{
			if (location >= rangeStart && location <= rangeEnd && !DoubleHelper.Contains(excludedValues, location))
				values.Add(location);
		}

		/// <summary>
		/// Calculates the extent (between <c>0</c> and max <c>ScaleBarExtent</c> property) for the specified value relative to the Minimum and Maximum properties.
		/// </summary>
		/// <param name="value">The value to calculate the extent for (coerced between minimum and maximum).</param>
		/// <returns>The extent for the specifed value relative to the Minimum and Maximum properties (between <c>0</c> and max <c>ScaleBarExtent</c> property).</returns>
		protected double CalculateExtent(double value)
		{
			double min = this.Minimum;
			double max = this.Maximum;
			double scaleBarExtent = this.ScaleBarExtent;

			// An empty range puts everything at the start of the scale bar
			if (min == max)
			{
				// A zero-width value range would divide by zero. The start of the bar is used, and
				// on a reversed scale that is the far end.
				return (this.IsReversed) ? scaleBarExtent : 0d;
			}

			// Coerce the value within the range
			if (value < min)
				value = min;
			else if (value > max)
				value = max;

			// Check if this is a logarithmic scale
			if (this.IsLogarithmic)
			{
				// Get the logarithmic base value
				double logBase = this.LogarithmicBase;
				// A value of 0, or the coerced minimum 0, stays at extent 0 because log 0 is
				// undefined.
				double extent = 0d;

				// Calculate the percentage along the logarithmic curve for the specified value
				if (0d != value)
				{
					// When min is 0, its log is negative infinity, so the extent is measured from
					// log 1 instead. For example, with base 10, max 1000 and value 10, the extent
					// is 1/3 of the bar.
					if (0d == min)
						extent = scaleBarExtent * Math.Log(value, logBase) / Math.Log(max, logBase);
					else
						extent = scaleBarExtent * (Math.Log(value, logBase) - Math.Log(min, logBase)) / (Math.Log(max, logBase) - Math.Log(min, logBase));
				}

				// Return the calculated offset
				return (!this.IsReversed) ? extent : (scaleBarExtent - extent);
			}
			else
			{
				// Calculate the position of the value along the scale bar
				double scaleBarExtentDivFullValueExtent = (scaleBarExtent / (max - min));

				if (this.IsReversed)
				{
					// On a reversed scale, the maximum sits at 0. For example, with min 0, max
					// 100, a bar of 200 and value 25, the result is 150.
					return (max - value) * scaleBarExtentDivFullValueExtent;
				}
				else
				{
					return (value - min) * scaleBarExtentDivFullValueExtent;
				}
			}
		}

		/// <summary>
		/// Gets the orientation of the linear gauge.
		/// </summary>
		/// <value>
		/// The orientation of the linear gauge.
		/// </value>
		protected Orientation Orientation
		{
			get { return (Orientation)this.GetValue(LinearGauge.OrientationProperty); }
		}

		/// <summary>
		/// Gets the scale bar ascent.
		/// </summary>
		/// <value>
		/// The scale bar ascent for the current pane.
		/// </value>
		protected double ScaleBarAscent
		{
			get
			{
				// The bar ascent runs across the bar, so a horizontal gauge measures it against
				// the height.
				Unit barAscent = LinearScale.GetBarAscent(this);

				if (Orientation.Horizontal == Orientation)
				{
					return barAscent.GetPixels(ActualHeight);
				}
				else
				{
					return barAscent.GetPixels(ActualWidth);
				}
			}
		}

		/// <summary>
		/// Gets the scale bar extent.
		/// </summary>
		/// <value>
		/// The scale bar extent for the current pane.
		/// </value>
		protected double ScaleBarExtent
		{
			get
			{
				// The bar extent runs along the bar, so a horizontal gauge measures it against the
				// width.
				Unit barExtent = ScaleBase.GetBarExtent(this);

				if (Orientation.Horizontal == Orientation)
				{
					return barExtent.GetPixels(ActualWidth);
				}
				else
				{
					return barExtent.GetPixels(ActualHeight);
				}
			}
		}
	}
}
