#region Using Directives

using System.ComponentModel;

#endregion

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>Represents an <see cref="PropertyDescriptor" /> that represents a collection entry property.</summary>
	public interface ICollectionEntryPropertyDescriptor
	{
		/// <summary>Gets a value indicating whether the entry can be removed.</summary>
		/// <remarks>The <see cref="PropertyDescriptor.IsReadOnly" /> is usually false for removable entries.</remarks>
		bool CanRemove { get; }

		/// <summary>Attempts to remove the entry.</summary>
		void Remove();
	}
}
