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
