namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors {
	/// <summary>
	/// Represents a class that instructs a collection modifier to set an item.
	/// </summary>
	public class PropertyEditorsModifierActionSet : QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.ListModifierActionSet<PropertyEditor> {
	}
}
