namespace QuaneniaSoftware.Products.PropertyGrid
{
	/// <summary>Identifies a .NET resource that uses a SR class.</summary>
	public enum SRName
	{
		/// <summary>Represents the LRM.UIExpandableCollectionConverter.IndexFormat resource.</summary>
		UIExpandableCollectionConverterIndexFormat,
		/// <summary>Represents the LRM.UIExpandableCollectionConverter.MultipleItemsFormat resource.</summary>
		UIExpandableCollectionConverterMultipleItemsFormat,
		/// <summary>Represents the LRM.UIExpandableCollectionConverter.NoItemsText resource.</summary>
		UIExpandableCollectionConverterNoItemsText,
		/// <summary>Represents the LRM.UIExpandableCollectionConverter.NullText resource.</summary>
		UIExpandableCollectionConverterNullText,
		/// <summary>Represents the LRM.UIExpandableCollectionConverter.OneItemText resource.</summary>
		UIExpandableCollectionConverterOneItemText,
		/// <summary>Represents the LRM.UIPropertyGrid.AddPropertyChildToolTip resource.</summary>
		UIPropertyGridAddPropertyChildToolTip,
		/// <summary>Represents the LRM.UIPropertyGrid.ContextMenu.ResetPropertyValueText resource.</summary>
		UIPropertyGridContextMenuResetPropertyValueText,
		/// <summary>Represents the LRM.UIPropertyGrid.ContextMenu.ToggleSummaryVisibilityText resource.</summary>
		UIPropertyGridContextMenuToggleSummaryVisibilityText,
		/// <summary>Represents the LRM.UIPropertyGrid.RemovePropertyChildToolTip resource.</summary>
		UIPropertyGridRemovePropertyChildToolTip,
		/// <summary>Represents the LRM.UIPropertyGrid.Summary.NoDescriptionText resource.</summary>
		UIPropertyGridSummaryNoDescriptionText,
		/// <summary>Represents the LRM.UIPropertyGrid.Summary.NoDisplayNameText resource.</summary>
		UIPropertyGridSummaryNoDisplayNameText
	}
}
