#region Using Directives


#endregion

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid
{
	/// <summary>Identifies how a collection's display mode is determined.</summary>
	public enum PropertyGridCollectionDisplayMode
	{
		/// <summary>Determine the editor display mode automatically.</summary>
		Default,
		/// <summary>Always display the collection with an expandable UI.</summary>
		Expandable,
		/// <summary>Always display the collection with an editable-inline UI.</summary>
		EditableInline
	}
}
