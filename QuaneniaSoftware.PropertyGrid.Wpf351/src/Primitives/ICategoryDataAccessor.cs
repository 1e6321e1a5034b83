#region Using Directives


#endregion

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>Represents a category in a grid.</summary>
	public interface ICategoryDataAccessor : IDataAccessor
	{
		/// <summary>Gets the data accessors associated with the category.</summary>
		DataAccessorCollection Accessors { get; }
	}
}
