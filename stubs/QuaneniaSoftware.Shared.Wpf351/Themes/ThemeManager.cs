// Stand-in for the control suite's shared base: holds the current theme and merges the registered dictionaries of it.
using System;
using System.Collections.Generic;
using System.Windows;

namespace QuaneniaSoftware.Windows.Themes {
	/// <summary>
	/// Keeps the current theme name; the registered <see cref="ThemedResourceDictionary"/>s whose theme matches it
	/// (names compared without '.', '_' and case) are merged into the application resources, the others taken out.
	/// </summary>
	public static class ThemeManager {
		private static readonly List<ThemedResourceDictionary> registered = new List<ThemedResourceDictionary>();
		private static string currentTheme;

		/// <summary>Gets or sets the current theme name, e.g. "Office2007Black".</summary>
		public static string CurrentTheme {
			get { return currentTheme; }
			set {
				if (currentTheme == value)
					return;
				currentTheme = value;
				foreach (ThemedResourceDictionary dictionary in registered.ToArray())
					Apply(dictionary);
			}
		}

		/// <summary>Registers a dictionary and applies it when its theme is the current one.</summary>
		public static void RegisterThemedResourceDictionary(ThemedResourceDictionary dictionary) {
			if (dictionary == null)
				throw new ArgumentNullException("dictionary");
			if (registered.Contains(dictionary))
				return;
			registered.Add(dictionary);
			Apply(dictionary);
		}

		/// <summary>Returns whether two theme names mean the same theme ("Office2007Black" = "Office2007.Black" = "Office2007_Black").</summary>
		public static bool AreSameTheme(string theme1, string theme2) {
			if (theme1 == null || theme2 == null)
				return false;
			return string.Equals(Normalize(theme1), Normalize(theme2), StringComparison.OrdinalIgnoreCase);
		}

		private static string Normalize(string theme) {
			return theme.Replace(".", string.Empty).Replace("_", string.Empty);
		}

		private static void Apply(ThemedResourceDictionary dictionary) {
			Application application = Application.Current;
			if (application == null)
				return;
			var merged = application.Resources.MergedDictionaries;
			if (AreSameTheme(dictionary.Theme, currentTheme)) {
				dictionary.EnsureLoaded();
				if (!merged.Contains(dictionary))
					merged.Add(dictionary);
			} else {
				merged.Remove(dictionary);
			}
		}
	}
}
