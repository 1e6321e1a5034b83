namespace QuaneniaSoftware.Windows.Controls.Gauge {
	using System;
	using System.Windows.Media;
	
	internal static class ColorHelper {
		public static Color LightenColor(Color color, Single number, Byte alpha) {
			// Only factors 0..10 (scale 0 to 1) apply; anything else returns the color unchanged.
			if ((number <= 10.0)
				&& (number >= 0.0)) {
				// Color.Multiply scales every channel including alpha, so alpha is restored
				// afterwards; number 5 halves RGB.
				Color color2 = Color.Multiply(color, number / 10.0f);
				color2.A = alpha;
				return color2;
			}
			return color;
		}
		
		public static Color LightenColor(Color color, Single number) => LightenColor(color, number, color.A);
		/// <summary>
		/// Darkens by <paramref name="number"/> tenths (0 keeps the color, 10 gives black).
		/// </summary>
		public static Color Darken(Color color, Single number, Byte alpha) => LightenColor(color, 10.0f - number, alpha);
		public static Color Darken(Color color, Single number) => Darken(color, number, color.A);
		
		/// <summary>
		/// Moves every channel <paramref name="number"/> tenths of the way to white (0 keeps the color, 10 gives white).
		/// </summary>
		public static Color Lighten(Color color, Single number, Byte alpha) {
			if ((number > 10.0) || (number < 0.0))
				return color;
			Func<Byte, Byte> lighten = value => (Byte)Math.Round(value + (255 - value) * number / 10.0);
			return Color.FromArgb(alpha, lighten(color.R), lighten(color.G), lighten(color.B));
		}
		
		public static Color Lighten(Color color, Single number) => Lighten(color, number, color.A);
		
		/// <summary>
		/// Returns the color with the given opacity (0 to 1).
		/// </summary>
		public static Color UpdateOpacity(Color color, Single opacity) => Color.FromArgb((Byte)Math.Round(Math.Max(0, Math.Min(1, opacity)) * 255), color.R, color.G, color.B);
		
		public static Color ModColor(Color color, Single number, Byte alpha) {
			if (number >= 1.0) {
				Color newColor = color;
				// Pure black stays black under multiplication, so it is lifted to gray 30 first;
				// factor 2 then gives 60.
				if (newColor == Colors.Black)
					newColor = Color.FromArgb(color.A, 30, 30, 30);
				newColor = Color.Multiply(newColor, number);
				newColor.A = alpha;
				return newColor;
			}
			return color;
		}
		
		public static Color ModColor(Color color, Single number) => ModColor(color, number, color.A);
	}
}
