#region Using Directives

using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.ComponentModel;

#endregion

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>Identifies what type of a data accessor instance.</summary>
	public enum DataAccessorType
	{
		/// <summary>No type.</summary>
		None,
		/// <summary>A category.</summary>
		Category,
		/// <summary>A category editor.</summary>
		CategoryEditor,
		/// <summary>A property.</summary>
		Property
	}
}
