namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors {
	/// <summary>
	/// Represents a class that instructs a collection modifier to remove an item.
	/// </summary>
	public class PropertyEditorsModifierActionRemove : QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.ListModifierActionRemove<PropertyEditor> {
	}
}
