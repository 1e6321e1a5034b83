namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors {
	/// <summary>
	/// Represents a class that instructs a collection modifier to clear itself.
	/// </summary>
	public class PropertyEditorsModifierActionClear : QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.ListModifierActionClear<PropertyEditor> {
	}
}
