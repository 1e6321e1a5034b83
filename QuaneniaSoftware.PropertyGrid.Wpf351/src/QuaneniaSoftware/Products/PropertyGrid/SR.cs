// Own type of the property grid: reads the texts that SRName names from SR.resx.
using System.Globalization;
using System.Resources;

namespace QuaneniaSoftware.Products.PropertyGrid {
	/// <summary>
	/// Provides the texts of the property grid; the resource of an <see cref="SRName"/> is named "LRM." and the
	/// name's parts (e.g. "LRM.UIPropertyGrid.Summary.NoDescriptionText").
	/// </summary>
	public static class SR {

		private static ResourceManager resourceManager;

		private static readonly string[] names = {
			"LRM.UIExpandableCollectionConverter.IndexFormat",
			"LRM.UIExpandableCollectionConverter.MultipleItemsFormat",
			"LRM.UIExpandableCollectionConverter.NoItemsText",
			"LRM.UIExpandableCollectionConverter.NullText",
			"LRM.UIExpandableCollectionConverter.OneItemText",
			"LRM.UIPropertyGrid.AddPropertyChildToolTip",
			"LRM.UIPropertyGrid.ContextMenu.ResetPropertyValueText",
			"LRM.UIPropertyGrid.ContextMenu.ToggleSummaryVisibilityText",
			"LRM.UIPropertyGrid.RemovePropertyChildToolTip",
			"LRM.UIPropertyGrid.Summary.NoDescriptionText",
			"LRM.UIPropertyGrid.Summary.NoDisplayNameText"
		};

		/// <summary>Returns the text of <paramref name="name"/>, formatted with <paramref name="args"/> when any are given.</summary>
		public static string GetString(SRName name, params object[] args) {
			if (resourceManager == null) resourceManager = new ResourceManager(typeof(SR));
			string text = resourceManager.GetString(names[(int)name], CultureInfo.CurrentUICulture);
			if ((text == null) || (args == null) || (args.Length == 0)) return text;
			return string.Format(CultureInfo.CurrentCulture, text, args);
		}
	}
}
