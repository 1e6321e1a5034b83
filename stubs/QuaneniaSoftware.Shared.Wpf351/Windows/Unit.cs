// Stand-in for the control suite's shared base: a length in pixels or in percent of a base length.
using System;
using System.Globalization;

namespace QuaneniaSoftware.Windows {
	/// <summary>The kind of a <see cref="Unit"/>.</summary>
	public enum UnitType {
		Pixel,
		Percentage
	}

	/// <summary>A length that is either absolute (pixels) or relative (percent of a base length).</summary>
	public struct Unit : IEquatable<Unit> {
		private readonly double value;
		private readonly UnitType unitType;

		public Unit(double value, UnitType unitType) {
			this.value = value;
			this.unitType = unitType;
		}

		public double Value { get { return this.value; } }

		public UnitType UnitType { get { return this.unitType; } }

		public static Unit Pixel(double value) { return new Unit(value, UnitType.Pixel); }

		public static Unit Percentage(double value) { return new Unit(value, UnitType.Percentage); }

		/// <summary>Returns the length in pixels; a percentage is taken of <paramref name="baseLength"/>.</summary>
		public double GetPixels(double baseLength) {
			return this.unitType == UnitType.Percentage ? baseLength * this.value / 100.0 : this.value;
		}

		public static implicit operator Unit(double value) { return Pixel(value); }

		/// <summary>Validates that a value is a <see cref="Unit"/> with a positive (or zero) finite length.</summary>
		public static bool ValidateIsPositive(object value) {
			if (!(value is Unit))
				return false;
			double v = ((Unit)value).value;
			return !double.IsNaN(v) && !double.IsInfinity(v) && v >= 0;
		}

		public bool Equals(Unit other) { return this.unitType == other.unitType && this.value.Equals(other.value); }

		public override bool Equals(object obj) { return obj is Unit && this.Equals((Unit)obj); }

		public override int GetHashCode() { return this.value.GetHashCode() ^ (int)this.unitType; }

		public override string ToString() {
			return this.value.ToString(CultureInfo.InvariantCulture) + (this.unitType == UnitType.Percentage ? "%" : string.Empty);
		}
	}
}
