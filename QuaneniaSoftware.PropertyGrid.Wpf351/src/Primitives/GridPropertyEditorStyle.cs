using System.Windows;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
	/// <summary>
	/// Represents a style that is applicable for a specific property.
	/// </summary>
	public class PropertyEditorStyle {

		#region Fields
		private object key;
		private Style style;
		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyEditorStyle"/> class.
		/// </summary>
		public PropertyEditorStyle() {}
		#endregion

		#region Public Properties
		#region Key

		/// <summary>
		/// Gets or sets the style key.
		/// </summary>
		/// <value>The style key.</value>
		public object Key {
			get { return this.key; }
			set { this.key = value; }
		}
		#endregion
		#region Style

		/// <summary>
		/// Gets or sets the style.
		/// </summary>
		/// <value>The style.</value>
		public Style Style {
			get { return this.style; }
			set { this.style = value; }
		}
		#endregion
		#endregion
	}

	/// <summary>
	/// Represents a collection of <see cref="PropertyEditorStyle"/> objects.
	/// </summary>
	public class PropertyEditorStyleCollection : DeferrableObservableCollection<PropertyEditorStyle> {}
}
