#region Using Directives


#endregion

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>Represents a type converter that supports collection transformation.</summary>
	public interface ICollectionTypeConverter
	{
		/// <summary>Adds an item to the collection.</summary>
		/// <param name="propertyDataAccessor">The <see cref="IPropertyDataAccessor" /> into which the item should be added.</param>
		/// <param name="item">The item to add.</param>
		/// <returns><c>true</c> if the item was added; otherwise, <c>false</c>.</returns>
		bool AddItem(IPropertyDataAccessor propertyDataAccessor, object item);

		/// <summary>Returns a value indicating whether an item can be added to the collection.</summary>
		/// <param name="propertyDataAccessor">The <see cref="IPropertyDataAccessor" /> into which an item should be added.</param>
		/// <returns><c>true</c> if an item can be added; otherwise, <c>false</c>.</returns>
		bool CanAddItem(IPropertyDataAccessor propertyDataAccessor);

		/// <summary>Creates a new item for the collection.</summary>
		/// <param name="propertyDataAccessor">The <see cref="IPropertyDataAccessor" /> for which to create an item.</param>
		/// <returns>The created item.</returns>
		object CreateItem(IPropertyDataAccessor propertyDataAccessor);
	}
}
