// Own type of the property grid: registers the assembly's theme dictionaries with the ThemeManager.
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Themes;
using QuaneniaSoftware.Windows.Controls.TreeListView.Themes;
using QuaneniaSoftware.Windows.Themes;

namespace QuaneniaSoftware.Products.PropertyGrid {
	/// <summary>
	/// Registers the PropertyGrid and TreeListView theme dictionaries of this assembly with the <see cref="ThemeManager"/>,
	/// which merges those of the current theme.
	/// </summary>
	public class PropertyGridAssemblyThemedResourceDictionaryRegistrar {

		/// <summary>Registers the dictionaries.</summary>
		public void Register() {
			ThemedResourceDictionary[] dictionaries = {
				PropertyGridAeroNormalColorDictionary.Instance,
				PropertyGridClassicDictionary.Instance,
				PropertyGridLunaHomesteadDictionary.Instance,
				PropertyGridLunaMetallicDictionary.Instance,
				PropertyGridLunaNormalColorDictionary.Instance,
				PropertyGridOffice2007BlackDictionary.Instance,
				PropertyGridOffice2007BlueDictionary.Instance,
				PropertyGridOffice2007SilverDictionary.Instance,
				PropertyGridRoyaleNormalColorDictionary.Instance,
				TreeListViewAeroNormalColorDictionary.Instance,
				TreeListViewClassicDictionary.Instance,
				TreeListViewLunaHomesteadDictionary.Instance,
				TreeListViewLunaMetallicDictionary.Instance,
				TreeListViewLunaNormalColorDictionary.Instance,
				TreeListViewRoyaleNormalColorDictionary.Instance
			};
			foreach (ThemedResourceDictionary dictionary in dictionaries)
				ThemeManager.RegisterThemedResourceDictionary(dictionary);
		}
	}
}
