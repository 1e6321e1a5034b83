// Own type of the property grid: the base of the property grid theme dictionaries.
using QuaneniaSoftware.Windows.Themes;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Themes {
	/// <summary>
	/// Provides a base class for all PropertyGrid theme dictionaries.
	/// </summary>
	public abstract class PropertyGridBaseDictionary : ThemedResourceDictionary {

		/// <summary>
		/// The theme group name.
		/// </summary>
		public const string GroupName = "PropertyGrid";

		/// <summary>
		/// Returns the theme group name.
		/// </summary>
		public override string Group { get { return GroupName; } }
	}
}
