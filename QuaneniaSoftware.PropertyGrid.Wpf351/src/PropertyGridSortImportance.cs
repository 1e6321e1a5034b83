#region Using Directives

using System.ComponentModel;

#endregion

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid
{
	/// <summary>Identifies the importance of a property or category when sorted.</summary>
	public enum PropertyGridSortImportance
	{
		/// <summary>Sort first, before everything, including categories.</summary>
		BeforeCategory,
		/// <summary>Categories are sorted first.</summary>
		Category,
		/// <summary>Sort after categories, but before the category's editor.</summary>
		AfterCategory,
		/// <summary>Sort at the very beginning of the category's elements, even before a category's editor.</summary>
		BeforeCategoryEditor,
		/// <summary>Sort where the category editor would normally be.</summary>
		CategoryEditor,
		/// <summary>Sort after the category editor, but before the first property.</summary>
		AfterCategoryEditor,
		/// <summary>Sort before any property.</summary>
		BeforeProperties,
		/// <summary>Properties are sorted first.</summary>
		Properties,
		/// <summary>Sort after all properties, but before anything else that follows in the category.</summary>
		AfterProperties
	}
}
