namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors {
	/// <summary>
	/// Modifies the <see cref="PropertyEditor">PropertyEditors</see>.
	/// </summary>
	public class PropertyEditorsModifier : QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.ListModifier<PropertyEditor> {

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyEditorsModifier"/> class.
		/// </summary>
		public PropertyEditorsModifier()
			: base(BuiltinEditors.PropertyEditors) {
		}

	}
}
