using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;
using QuaneniaSoftware.Windows.Media;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Diagnostics.CodeAnalysis;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors {

	/// <summary>
	/// Represents a set of property editors built into the property grid.
	/// </summary>
	public static class BuiltinEditors {

		private static ResourceKey propertyEditorsModifierKey;
		private static ResourceKey textBlockNameTemplateKey;
		private static ResourceKey brushValueTemplateKey;
		private static ResourceKey checkBoxValueTemplateKey;
		private static ResourceKey comboBoxStringValueTemplateKey;
		private static ResourceKey comboBoxValueTemplateKey;
		private static ResourceKey dialogTextBoxValueTemplate;
		private static ResourceKey dynamicStringValueTemplateKey;
		private static ResourceKey dynamicValueTemplateKey;
		private static ResourceKey radioButtonListStringValueTemplateKey;
		private static ResourceKey radioButtonListValueTemplateKey;
		private static ResourceKey textBoxValueTemplateKey;
		private static ResourceKey threeStateCheckBoxValueTemplateKey;
		private static ResourceKey defaultNameTemplateKey;
		private static ResourceKey defaultValueTemplateKey;
		private static PropertyEditorCollection propertyEditors;

		/// <summary>
		/// Static constructor for the <see cref="BuiltinEditors"/> class.
		/// </summary>
		static BuiltinEditors() {
			DefaultNameTemplateKey = TextBlockNameTemplateKey;
			DefaultValueTemplateKey = DynamicValueTemplateKey;

			PropertyEditors = new PropertyEditorCollection();
			PropertyEditors.Add(new PropertyEditor(typeof(bool), CheckBoxValueTemplateKey));
			PropertyEditors.Add(new PropertyEditor(typeof(bool?), ThreeStateCheckBoxValueTemplateKey));
			PropertyEditors.Add(new PropertyEditor(typeof(Brush), BrushValueTemplateKey));
			PropertyEditors.Add(new PropertyEditor(typeof(Array), TextBoxValueTemplateKey));
			PropertyEditors.Add(new PropertyEditor(typeof(ICollection), TextBoxValueTemplateKey));
			PropertyEditors.Add(new PropertyEditor(typeof(ICollection<>), TextBoxValueTemplateKey));
		}
		
		/// <summary>
		/// Gets the key of the editors modifier which contains the property editors.
		/// </summary>
		/// <value>The key of the editors modifier which contains the property editors.</value>
		public static ResourceKey PropertyEditorsModifierKey {
			get {if (propertyEditorsModifierKey == null) propertyEditorsModifierKey = new ComponentResourceKey(typeof(PropertyGrid), "PropertyEditorsModifier"); return propertyEditorsModifierKey; }
		}

		/// <summary>
		/// Gets the key to a <see cref="DataTemplate"/> for builtin name editors based on <see cref="System.Windows.Controls.TextBlock"/>.
		/// </summary>
		/// <value>The key to a <see cref="DataTemplate"/> for builtin name editors based on <see cref="System.Windows.Controls.TextBlock"/>.</value>
		public static ResourceKey TextBlockNameTemplateKey {
			get {if (textBlockNameTemplateKey == null) textBlockNameTemplateKey = new ComponentResourceKey(typeof(PropertyGrid), "TextBlockNameTemplate"); return textBlockNameTemplateKey; }
		}

		/// <summary>
		/// Gets the key to a <see cref="DataTemplate"/> for builtin value editors based on <see cref="Brush"/>.
		/// </summary>
		/// <value>The key to a <see cref="DataTemplate"/> for builtin value editors based on <see cref="Brush"/>.</value>
		public static ResourceKey BrushValueTemplateKey {
			get {if (brushValueTemplateKey == null) brushValueTemplateKey = new ComponentResourceKey(typeof(PropertyGrid), "BrushValueTemplate"); return brushValueTemplateKey; }
		}

		/// <summary>
		/// Gets the key to a <see cref="DataTemplate"/> for builtin value editors based on <see cref="System.Windows.Controls.CheckBox"/>.
		/// </summary>
		/// <value>The key to a <see cref="DataTemplate"/> for builtin value editors based on <see cref="System.Windows.Controls.CheckBox"/>.</value>
		public static ResourceKey CheckBoxValueTemplateKey {
			get {if (checkBoxValueTemplateKey == null) checkBoxValueTemplateKey = new ComponentResourceKey(typeof(PropertyGrid), "CheckBoxValueTemplate"); return checkBoxValueTemplateKey; }
		}

		/// <summary>
		/// Gets the key to a <see cref="DataTemplate"/> for builtin value editors based on <see cref="System.Windows.Controls.ComboBox"/> of strings.
		/// </summary>
		/// <value>The key to a <see cref="DataTemplate"/> for builtin value editors based on <see cref="System.Windows.Controls.ComboBox"/> of strings.</value>
		public static ResourceKey ComboBoxStringValueTemplateKey {
			get {if (comboBoxStringValueTemplateKey == null) comboBoxStringValueTemplateKey = new ComponentResourceKey(typeof(PropertyGrid), "ComboBoxStringValueTemplate"); return comboBoxStringValueTemplateKey; }
		}

		/// <summary>
		/// Gets the key to a <see cref="DataTemplate"/> for builtin value editors based on <see cref="System.Windows.Controls.ComboBox"/>.
		/// </summary>
		/// <value>The key to a <see cref="DataTemplate"/> for builtin value editors based on <see cref="System.Windows.Controls.ComboBox"/>.</value>
		public static ResourceKey ComboBoxValueTemplateKey {
			get {if (comboBoxValueTemplateKey == null) comboBoxValueTemplateKey = new ComponentResourceKey(typeof(PropertyGrid), "ComboBoxValueTemplate"); return comboBoxValueTemplateKey; }
		}

		/// <summary>
		/// Gets the key to a <see cref="DataTemplate"/> for builtin value editors based on <see cref="System.Windows.Controls.TextBox"/> and a dialog editor.
		/// </summary>
		/// <value>The key to a <see cref="DataTemplate"/> for builtin value editors based on <see cref="System.Windows.Controls.TextBox"/> and a dialog editor.</value>
		public static ResourceKey DialogTextBoxValueTemplateKey {
			get {if (dialogTextBoxValueTemplate == null) dialogTextBoxValueTemplate = new ComponentResourceKey(typeof(PropertyGrid), "DialogTextBoxValueTemplate"); return dialogTextBoxValueTemplate; }
		}

		/// <summary>
		/// Gets the key to a <see cref="DataTemplate"/> for builtin value editors based on a <see cref="string"/> value.
		/// </summary>
		/// <value>The key to a <see cref="DataTemplate"/> for builtin value editors based on a <see cref="string"/> value.</value>
		public static ResourceKey DynamicStringValueTemplateKey {
			get {if (dynamicStringValueTemplateKey == null) dynamicStringValueTemplateKey = new ComponentResourceKey(typeof(PropertyGrid), "DynamicStringValueTemplate"); return dynamicStringValueTemplateKey; }
		}

		/// <summary>
		/// Gets the key to a <see cref="DataTemplate"/> for builtin value editors.
		/// </summary>
		/// <value>The key to a <see cref="DataTemplate"/> for builtin value editors.</value>
		public static ResourceKey DynamicValueTemplateKey {
			get {if (dynamicValueTemplateKey == null) dynamicValueTemplateKey = new ComponentResourceKey(typeof(PropertyGrid), "DynamicValueTemplate"); return dynamicValueTemplateKey; }
		}

		/// <summary>
		/// Gets the key to a <see cref="DataTemplate"/> for builtin value editors based on <see cref="System.Windows.Controls.RadioButton"/> of strings.
		/// </summary>
		/// <value>The key to a <see cref="DataTemplate"/> for builtin value editors based on <see cref="System.Windows.Controls.RadioButton"/> of strings.</value>
		public static ResourceKey RadioButtonListStringValueTemplateKey {
			get {if (radioButtonListStringValueTemplateKey == null) radioButtonListStringValueTemplateKey = new ComponentResourceKey(typeof(PropertyGrid), "RadioButtonListStringValueTemplate"); return radioButtonListStringValueTemplateKey; }
		}

		/// <summary>
		/// Gets the key to a <see cref="DataTemplate"/> for builtin value editors based on <see cref="System.Windows.Controls.RadioButton"/>.
		/// </summary>
		/// <value>The key to a <see cref="DataTemplate"/> for builtin value editors based on <see cref="System.Windows.Controls.RadioButton"/>.</value>
		public static ResourceKey RadioButtonListValueTemplateKey {
			get {if (radioButtonListValueTemplateKey == null) radioButtonListValueTemplateKey = new ComponentResourceKey(typeof(PropertyGrid), "RadioButtonListValueTemplate"); return radioButtonListValueTemplateKey; }
		}

		/// <summary>
		/// Gets the key to a <see cref="DataTemplate"/> for builtin value editors based on <see cref="System.Windows.Controls.TextBox"/>.
		/// </summary>
		/// <value>The key to a <see cref="DataTemplate"/> for builtin value editors based on <see cref="System.Windows.Controls.TextBox"/>.</value>
		public static ResourceKey TextBoxValueTemplateKey {
			get {if (textBoxValueTemplateKey == null) textBoxValueTemplateKey = new ComponentResourceKey(typeof(PropertyGrid), "TextBoxValueTemplate"); return textBoxValueTemplateKey; }
		}

		/// <summary>
		/// Gets the key to a <see cref="DataTemplate"/> for builtin value editors based on <see cref="System.Windows.Controls.CheckBox"/> with three states.
		/// </summary>
		/// <value>The key to a <see cref="DataTemplate"/> for builtin value editors based on <see cref="System.Windows.Controls.CheckBox"/> with three state.</value>
		public static ResourceKey ThreeStateCheckBoxValueTemplateKey {
			get {if (threeStateCheckBoxValueTemplateKey == null) threeStateCheckBoxValueTemplateKey = new ComponentResourceKey(typeof(PropertyGrid), "ThreeStateCheckBoxValueTemplate"); return threeStateCheckBoxValueTemplateKey; }
		}

		/// <summary>
		/// Gets or sets the key to the <see cref="DataTemplate"/> to use for default name editors.
		/// </summary>
		/// <value>The key to the <see cref="DataTemplate"/> to use for default name editors.</value>
		public static ResourceKey DefaultNameTemplateKey {
			get { return defaultNameTemplateKey; }
			set { defaultNameTemplateKey = value; }
		}

		/// <summary>
		/// Gets or sets the key to the <see cref="DataTemplate"/> to use for default value editors.
		/// </summary>
		/// <value>The key to the <see cref="DataTemplate"/> to use for default value editors.</value>
		public static ResourceKey DefaultValueTemplateKey {
			get { return defaultValueTemplateKey; }
			set { defaultValueTemplateKey = value; }
		}
		
		/// <summary>
		/// Gets the <see cref="PropertyEditorCollection"/> of builtin editors.
		/// </summary>
		/// <value>The <see cref="PropertyEditorCollection"/> of builtin editors.</value>
		public static PropertyEditorCollection PropertyEditors {
			get { return propertyEditors; }
			private set { propertyEditors = value; }
		}
	}
}
