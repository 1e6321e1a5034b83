// Own type of the property grid: a category editor of PropertyGrid.CategoryEditors.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Markup;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors {
	/// <summary>
	/// Represents an editor that edits several properties of a category with one template.
	/// </summary>
	[ContentProperty("Properties")]
	public class CategoryEditor {

		private string category;
		private string description;
		private string displayName;
		private DataTemplate editorTemplate;
		private object editorTemplateKey;
		private CategoryEditorPropertyCollection properties = new CategoryEditorPropertyCollection();

		/// <summary>Gets or sets the category the editor appears in; an empty string stands for the Misc category.</summary>
		public string Category {
			get { return this.category; }
			set { this.category = value; }
		}

		/// <summary>Gets or sets the description.</summary>
		public string Description {
			get { return this.description; }
			set { this.description = value; }
		}

		/// <summary>Gets or sets the display name.</summary>
		public string DisplayName {
			get { return this.displayName; }
			set { this.displayName = value; }
		}

		/// <summary>Gets or sets the template that edits the properties.</summary>
		public DataTemplate EditorTemplate {
			get { return this.editorTemplate; }
			set { this.editorTemplate = value; }
		}

		/// <summary>Gets or sets the resource key of the template that edits the properties.</summary>
		public object EditorTemplateKey {
			get { return this.editorTemplateKey; }
			set { this.editorTemplateKey = value; }
		}

		/// <summary>Gets the properties the editor edits.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public CategoryEditorPropertyCollection Properties {
			get { return this.properties; }
		}

		/// <summary>Returns whether the editor edits the property of the specified accessor (same name, and same type where one is given).</summary>
		public virtual bool ConsumesProperty(IPropertyDataAccessor propertyDataAccessor) {
			if (propertyDataAccessor == null) return false;
			foreach (CategoryEditorProperty property in this.properties) {
				if ((property != null) && (property.PropertyName == propertyDataAccessor.ValueName) &&
					((property.PropertyType == null) || (property.PropertyType == propertyDataAccessor.ValueType)))
					return true;
			}
			return false;
		}
	}
}
