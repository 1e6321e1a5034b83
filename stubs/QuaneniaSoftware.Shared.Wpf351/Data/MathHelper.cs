// Stand-in for the control suite's shared base: numeric helpers.
namespace QuaneniaSoftware.Windows.Data {
	/// <summary>Numeric helpers.</summary>
	public static class MathHelper {
		/// <summary>Returns <paramref name="value"/> limited to [<paramref name="minimum"/>, <paramref name="maximum"/>]; the minimum wins when they cross.</summary>
		public static double Range(double value, double minimum, double maximum) {
			if (value > maximum)
				value = maximum;
			if (value < minimum)
				value = minimum;
			return value;
		}
	}
}
