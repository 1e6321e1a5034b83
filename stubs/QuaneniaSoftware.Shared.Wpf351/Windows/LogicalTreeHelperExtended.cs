// Stand-in for the control suite's shared base: merges logical-children enumerators.
using System.Collections;
using System.Collections.Generic;

namespace QuaneniaSoftware.Windows {
	/// <summary>Helpers for the logical tree.</summary>
	public static class LogicalTreeHelperExtended {
		/// <summary>
		/// Enumerates, in order, the items of each given enumerator or collection (usually the base logical children
		/// first); a single element given in place of a collection is enumerated as itself; null is skipped.
		/// </summary>
		public static IEnumerator Merge(params object[] collectionsOrElements) {
			return MergeItems(collectionsOrElements).GetEnumerator();
		}

		private static IEnumerable<object> MergeItems(object[] collectionsOrElements) {
			if (collectionsOrElements == null)
				yield break;
			foreach (object part in collectionsOrElements) {
				if (part == null)
					continue;
				IEnumerator enumerator = part as IEnumerator;
				IEnumerable enumerable = part as IEnumerable;
				if (enumerator == null && enumerable != null && !(part is string))
					enumerator = enumerable.GetEnumerator();
				if (enumerator != null) {
					while (enumerator.MoveNext())
						yield return enumerator.Current;
				} else {
					yield return part;
				}
			}
		}
	}
}
