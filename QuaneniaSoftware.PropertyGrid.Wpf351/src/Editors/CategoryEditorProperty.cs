using System;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors {
	/// <summary>
	/// Represents a property which belongs within a <see cref="CategoryEditor"/>.
	/// </summary>
	public class CategoryEditorProperty {

		private string propertyName;
		private Type propertyType;

		/// <summary>
		/// Initializes a new instance of the <see cref="CategoryEditorProperty"/> class.
		/// </summary>
		public CategoryEditorProperty() {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CategoryEditorProperty"/> class.
		/// </summary>
		/// <param name="name">The name of the property.</param>
		/// <param name="type">The type of property.</param>
		public CategoryEditorProperty(string name, Type type) {
			PropertyName = name;
			PropertyType = type;
		}
		
		/// <summary>
		/// Gets or sets the name of the property.
		/// </summary>
		/// <value>The name of the property.</value>
		public string PropertyName {
			get { return propertyName; }
			set { propertyName = value; }
		}

		/// <summary>
		/// Gets or sets the type of the property.
		/// </summary>
		/// <value>The type of the property.</value>
		public Type PropertyType {
			get { return propertyType; }
			set { propertyType = value; }
		}
	}
}
