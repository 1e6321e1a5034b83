/*
 * Compares, finds and removes doubles in WPF DoubleCollections using a small tolerance.
 */
using System;
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.Gauge
{
	internal static class DoubleHelper
	{
		/// <summary>
		/// The exact check lets equal infinities match, because their difference is NaN; otherwise
		/// a gap under 1E-11 counts as equal.
		/// </summary>
		public static Boolean AreClose(Double value1, Double value2) => value1 == value2 || Math.Abs(value1 - value2) < 1E-11;
		public static Boolean Contains(DoubleCollection collection, Double val) {
			if (collection != null) {
				foreach (double value in collection)
					if (AreClose(value, val))
						return true;
			}
			return false;
		}
		public static Boolean RemoveAll(DoubleCollection collection, DoubleCollection toRemove) {
			Int32 num = 0;
			Boolean result = false;
			if (null != collection && null != toRemove && toRemove.Count != 0) {
				// Walking backward means RemoveAt never shifts an index that is still to be
				// visited.
				for (num = collection.Count - 1; num >= 0; num--) {
					if (Contains(toRemove, collection[num])) {
						collection.RemoveAt(num);
						result = true;
					}
				}
			}
			return result;
		}
	}
}
