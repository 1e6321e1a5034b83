using QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors;
using QuaneniaSoftware.Windows.Media;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
	/// <summary>
	/// Represents a selector which selects a template for a given value.
	/// </summary>
	public class ValueTemplateSelector : DataTemplateSelector {

		private PropertyGrid propertyGrid;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ValueTemplateSelector"/> class.
		/// </summary>
		/// <param name="propertyGrid">The <see cref="PropertyGrid"/> control this selector is for.</param>
		public ValueTemplateSelector(PropertyGrid propertyGrid) {
			PropertyGrid = propertyGrid;
		}

		/// <summary>
		/// Gets the <see cref="PropertyGrid"/> control this selector is for.
		/// </summary>
		/// <value>The <see cref="PropertyGrid"/> control this selector is for.</value>
		private PropertyGrid PropertyGrid {
			get { return propertyGrid; }
			set { propertyGrid = value; }
		}
		
		/// <summary>
		/// When overridden in a derived class, returns a <see cref="DataTemplate"/> based on custom logic.
		/// </summary>
		/// <param name="item">The data object for which to select the template.</param>
		/// <param name="container">The data-bound object.</param>
		/// <returns>Returns a <see cref="DataTemplate"/> or <c>null</c>.</returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		public override DataTemplate SelectTemplate(object item, DependencyObject container) {
			// Attempt to find the property accessor
			IPropertyDataAccessor propertyAccessor = VisualTreeHelperExtended.GetCurrentOrAncestor(container, typeof(IPropertyDataAccessor)) as IPropertyDataAccessor;
			if (propertyAccessor == null)
				return null;

			// Get the value editor, preferring the one with the better match order
			PropertyEditor valueEditor = null;
			if (PropertyGrid != null) {
				string valueName = propertyAccessor.ValueName;
				Type valueType = propertyAccessor.ValueType;
				PropertyEditor customEditor = PropertyGrid.PropertyEditors.GetValueEditor(valueName, valueType);
				PropertyEditor builtinEditor = BuiltinEditors.PropertyEditors.GetValueEditor(valueName, valueType);
				if ((customEditor != null) && (builtinEditor != null)) {
					if (customEditor.GetMatchOrder(valueName, valueType) > builtinEditor.GetMatchOrder(valueName, valueType))
						valueEditor = builtinEditor;
					else
						valueEditor = customEditor;
				}
				else
					valueEditor = (customEditor != null ? customEditor : builtinEditor);
			}

			// Attempt to find the property accessor template
			DataTemplate valueTemplate = propertyAccessor.ValueTemplate;

			// Attempt to get the value template selector
			if ((valueTemplate == null) && (propertyAccessor.ValueTemplateSelector != null))
				valueTemplate = propertyAccessor.ValueTemplateSelector.SelectTemplate(item, container);

			// Attempt to get the value template key
			if ((valueTemplate == null) && (PropertyGrid != null) && (propertyAccessor.ValueTemplateKey != null))
				valueTemplate = PropertyGrid.FindResource(propertyAccessor.ValueTemplateKey) as DataTemplate;

			// Attempt to find the editor template
			if (valueEditor != null) {
				// Attempt to get the value template
				if (valueTemplate == null)
					valueTemplate = valueEditor.ValueTemplate;

				// Attempt to get the value template selector
				if ((valueTemplate == null) && (valueEditor.ValueTemplateSelector != null))
					valueTemplate = valueEditor.ValueTemplateSelector.SelectTemplate(item, container);

				// Attempt to get the value template key
				if ((valueTemplate == null) && (PropertyGrid != null) && (valueEditor.ValueTemplateKey != null))
					valueTemplate = PropertyGrid.FindResource(valueEditor.ValueTemplateKey) as DataTemplate;
			}

			// Fall back to the default template
			if ((valueTemplate == null) && (PropertyGrid != null))
				valueTemplate = PropertyGrid.FindResource(BuiltinEditors.DefaultValueTemplateKey) as DataTemplate;

			// Get the framework element to add the resources to
			FrameworkElement frameworkElement = container as FrameworkElement;
			if ((valueEditor != null) && (valueEditor.ValueStyles != null) && (frameworkElement != null)) {
				// Add any value styles as resources
				foreach (PropertyEditorStyle valueStyle in valueEditor.ValueStyles)
					frameworkElement.Resources[valueStyle.Key] = valueStyle.Style;
			}

			return valueTemplate;
		}
	}
}
