using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors;
using QuaneniaSoftware.Windows.Data;
using QuaneniaSoftware.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
	/// <summary>
	/// A DataTemplateSelector for selecting <see cref="DataTemplate" /> instances based on the current <see cref="PropertyGridEditorOptions.NameTemplate" />, <see cref="PropertyGridEditorOptions.NameTemplateKey" />, <see cref="PropertyGridEditorOptions.NameTemplateSelector" />, or <see cref="PropertyEditor.NameTemplateKey">name editor settings</see>.
	/// </summary>
	public class NameTemplateSelector : DataTemplateSelector {
		private PropertyGrid propertyGrid = null;

		/// <summary>
		/// Initializes a new instance of <see cref="NameTemplateSelector" />.
		/// </summary>
		/// <param name="propertyGrid">The <see cref="PropertyGrid" /> associated with the property nodes.</param>
		public NameTemplateSelector(PropertyGrid propertyGrid) {
			this.PropertyGrid = propertyGrid;
		}

		/// <summary>
		/// Gets the <see cref="PropertyGrid" /> associated with the property nodes.
		/// </summary>
		private PropertyGrid PropertyGrid {
			get { return propertyGrid; }
			set { propertyGrid = value; }
		}

		/// <summary>
		/// Returns the <see cref="DataTemplate" /> based on custom logic.
		/// </summary>
		/// <param name="item">The data object for which to select the template.</param>
		/// <param name="container">The data-bound object.</param>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		public override DataTemplate SelectTemplate(object item, DependencyObject container) {
			// Get the data accessor
			var dataAccessor = VisualTreeHelperExtended.GetCurrentOrAncestor(container, typeof(IPropertyDataAccessor)) as IPropertyDataAccessor;
			// Without an accessor in or above the container there is nothing to read names or
			// settings from, so no template is chosen.
			if (dataAccessor == null) return null;

			// Setup
			PropertyEditor propertyEditor = null;
			DataTemplate result = null;

			// With no grid, no editor is looked up and no resource key can be resolved, so only
			// the accessor's template or selector can apply.
			if (this.PropertyGrid != null) {
				// Get settings
				string valueName = dataAccessor.ValueName;
				var valueType = dataAccessor.ValueType;

				// Find the editor types
				PropertyEditor customEditor = this.PropertyGrid.PropertyEditors.GetNameEditor(valueName, valueType);
				PropertyEditor builtinEditor = BuiltinEditors.PropertyEditors.GetNameEditor(valueName, valueType);

				if ((customEditor != null) && (builtinEditor != null)) {
					int customMatchOrder = customEditor.GetMatchOrder(valueName, valueType);
					int builtinMatchOrder = builtinEditor.GetMatchOrder(valueName, valueType);
					// Lower match order wins, so the grid's own editor takes a tie against the
					// built-in one; with only one found, that one is used.
					propertyEditor = customMatchOrder <= builtinMatchOrder ? customEditor : builtinEditor;
				}
				else
					propertyEditor = customEditor ?? builtinEditor;
			}

			// Check the data accessor's template, selector and key
			result = dataAccessor.NameTemplate;
			// The property's own settings take precedence, in the order template, selector, then
			// resource key; each later source is tried only while the result is still null.
			if ((result == null) && (dataAccessor.NameTemplateSelector != null)) result = dataAccessor.NameTemplateSelector.SelectTemplate(item, container);
			if ((result == null) && (this.PropertyGrid != null) && (dataAccessor.NameTemplateKey != null))
				result = this.PropertyGrid.FindResource(dataAccessor.NameTemplateKey) as DataTemplate;

			// Check the editor's template, selector and key
			if (propertyEditor != null) {
				// Editor settings only fill in when the property supplied no template, so a
				// property-level template always beats its editor's.
				if (result == null) result = propertyEditor.NameTemplate;
				if ((result == null) && (propertyEditor.NameTemplateSelector != null)) result = propertyEditor.NameTemplateSelector.SelectTemplate(item, container);
				if ((result == null) && (this.PropertyGrid != null) && (propertyEditor.NameTemplateKey != null))
					result = this.PropertyGrid.FindResource(propertyEditor.NameTemplateKey) as DataTemplate;
			}

			// If no template found, use the default
			if ((result == null) && (this.PropertyGrid != null))
				result = this.PropertyGrid.FindResource(BuiltinEditors.DefaultNameTemplateKey) as DataTemplate;

			// Register the style collection
			var element = container as FrameworkElement;
			// Styles are set in the container's resources on every selection; a key already
			// present there is replaced.
			if ((propertyEditor != null) && (propertyEditor.NameStyles != null) && (element != null)) {
				foreach (var pair in propertyEditor.NameStyles)
					element.Resources[pair.Key] = pair.Style;
			}

			return result;
		}
	}
}
