#region Using Directives

using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;

#endregion

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>Represents an abstract data accessor in a grid.</summary>
	public interface IDataAccessor 
	{
		/// <summary>Gets a default description that can be used by accessors that have no explicitly assigned description.</summary>
		string Description { get; }

		/// <summary>Gets a default display name that can be used by accessors that have no explicitly assigned display name.</summary>
		string DisplayName { get; }

		/// <summary>Gets the <see cref="PropertyGridSortImportance" /> of the data accessor.</summary>
		PropertyGridSortImportance SortImportance { get; }
	}
}
