#region Using Directives


#endregion

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid
{
	/// <summary>Identifies a boolean source to filter on.</summary>
	public enum PropertyBooleanFilterSource
	{
		/// <summary>The <see cref="PropertyGridProperty.CanReset">PropertyGridProperty.CanReset</see> property's value.</summary>
		CanReset,
		/// <summary>The <see cref="PropertyGridProperty.IsLimitedToStandardValues">PropertyGridProperty.IsLimitedToStandardValues</see> property's value.</summary>
		IsLimitedToStandardValues,
		/// <summary>The <see cref="PropertyGridProperty.IsMergable">PropertyGridProperty.IsMergable</see> property's value.</summary>
		IsMergable,
		/// <summary>The <see cref="PropertyGridProperty.IsModified">PropertyGridProperty.IsModified</see> property's value.</summary>
		IsModified,
		/// <summary>The <see cref="PropertyGridProperty.IsReadOnly">PropertyGridProperty.IsReadOnly</see> property's value.</summary>
		IsReadOnly
	}
}
