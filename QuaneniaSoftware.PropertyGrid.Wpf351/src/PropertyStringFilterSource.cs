#region Using Directives

using System;

#endregion

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid
{
	/// <summary>Identifies a string source to filter on.</summary>
	public enum PropertyStringFilterSource
	{
		/// <summary>The <see cref="PropertyGridProperty.Category">PropertyGridProperty.Category</see> property's value.</summary>
		Category,
		/// <summary>The <see cref="PropertyGridProperty.DisplayName">PropertyGridProperty.DisplayName</see> property's value.</summary>
		DisplayName,
		/// <summary>The <see cref="PropertyGridProperty.Description">PropertyGridProperty.Description</see> property's value.</summary>
		Description,
		/// <summary>The <see cref="PropertyGridProperty.ValueName">PropertyGridProperty.ValueName</see> property's value.</summary>
		ValueName,
		/// <summary>The <see cref="PropertyGridProperty.ValueType">PropertyGridProperty.ValueType</see> property's value.</summary>
		ValueType
	}
}
