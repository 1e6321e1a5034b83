namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors {
	/// <summary>
	/// Represents a class that instructs a collection modifier to add an item.
	/// </summary>
	public class PropertyEditorsModifierActionAdd : QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.ListModifierActionAdd<PropertyEditor> {
	}
}
