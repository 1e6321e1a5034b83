// Stand-in for the control suite's shared base: a resource dictionary that belongs to one theme of one control group.
using System;
using System.Reflection;
using System.Windows;

namespace QuaneniaSoftware.Windows.Themes {
	/// <summary>
	/// A resource dictionary for one theme (<see cref="Theme"/>) of one group of controls (<see cref="Group"/>); its XAML
	/// is loaded from <see cref="LocationUri"/> when the <see cref="ThemeManager"/> applies it.
	/// </summary>
	public abstract class ThemedResourceDictionary : ResourceDictionary {
		/// <summary>Gets the relative pack URI of the dictionary's XAML.</summary>
		public abstract Uri LocationUri { get; }

		/// <summary>Gets the theme name ('Name.SubName' or a <see cref="CommonThemeName"/> name).</summary>
		public abstract string Theme { get; }

		/// <summary>Gets the name of the control group the dictionary styles.</summary>
		public abstract string Group { get; }

		/// <summary>Loads the XAML from <see cref="LocationUri"/> once.</summary>
		public void EnsureLoaded() {
			if (this.Source == null)
				this.Source = this.LocationUri;
		}

		/// <summary>Returns the relative pack URI of <c>Themes/<paramref name="fileName"/></c> in <paramref name="assembly"/>.</summary>
		public static Uri GetLocationUri(Assembly assembly, string fileName) {
			if (assembly == null)
				throw new ArgumentNullException("assembly");
			return new Uri("/" + assembly.GetName().Name + ";component/Themes/" + fileName, UriKind.Relative);
		}
	}
}
