// Stand-in for the control suite's shared base: value checks used as dependency-property validate callbacks.
using System;
using System.Windows;

namespace QuaneniaSoftware.Windows.Data {
	/// <summary>Value checks for <see cref="ValidateValueCallback"/>s.</summary>
	public static class ValidationHelper {
		public static bool ValidateDoubleIsBetweenInclusive(object value, double minimum, double maximum) {
			if (!(value is double))
				return false;
			double v = (double)value;
			return v >= minimum && v <= maximum;
		}

		public static bool ValidateInt32IsBetweenInclusive(object value, int minimum, int maximum) {
			if (!(value is int))
				return false;
			int v = (int)value;
			return v >= minimum && v <= maximum;
		}

		/// <summary>A finite double that is zero or more.</summary>
		public static bool ValidateDoubleIsPositive(object value) {
			if (!(value is double))
				return false;
			double v = (double)value;
			return !double.IsNaN(v) && !double.IsInfinity(v) && v >= 0;
		}

		/// <summary>NaN, or a finite double that is zero or more.</summary>
		public static bool ValidateDoubleIsPositiveOrNaN(object value) {
			if (!(value is double))
				return false;
			double v = (double)value;
			return double.IsNaN(v) || (!double.IsInfinity(v) && v >= 0);
		}

		/// <summary>NaN or any finite double.</summary>
		public static bool ValidateDoubleIsNumberOrNaN(object value) {
			if (!(value is double))
				return false;
			return !double.IsInfinity((double)value);
		}

		/// <summary>A <see cref="Duration"/> that is a time span of zero or more.</summary>
		public static bool ValidateDurationIsPositiveTimeSpan(object value) {
			if (!(value is Duration))
				return false;
			Duration d = (Duration)value;
			return d.HasTimeSpan && d.TimeSpan >= TimeSpan.Zero;
		}
	}
}
