using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid {
	/// <summary>
	/// Represents a property of primitive type within a <see cref="PropertyGrid"/>.
	/// </summary>
	public class PropertyGridPropertyItem : PropertyGridItem, IPropertyDataAccessor {

		// Dependency properties
		/// <summary>
		/// Identifies the <c>CanReset</c> dependency property.
		/// </summary>
		public static readonly DependencyProperty CanResetProperty = DependencyProperty.Register("CanReset", typeof(bool?), typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(null, OnCanResetChanged, CoerceCanReset));
		/// <summary>
		/// Identifies the <c>Category</c> dependency property.
		/// </summary>
		public static readonly DependencyProperty CategoryProperty = DependencyProperty.Register("Category", typeof(string), typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(null));
		/// <summary>
		/// Identifies the <c>DefaultValue</c> dependency property.
		/// </summary>
		public static readonly DependencyProperty DefaultValueProperty = DependencyProperty.Register("DefaultValue", typeof(object), typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(null, OnDefaultValueChanged));
		/// <summary>
		/// Identifies the <c>IsLimitedToStandardValues</c> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsLimitedToStandardValuesProperty = DependencyProperty.Register("IsLimitedToStandardValues", typeof(bool?), typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(null, OnIsLimitedToStandardValuesChanged, CoerceIsLimitedToStandardValues));
		/// <summary>
		/// Identifies the <c>IsModified</c> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsModifiedProperty = DependencyProperty.Register("IsModified", typeof(bool?), typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(null, OnIsModifiedChanged, CoerceIsModified));
		/// <summary>
		/// Identifies the <c>IsReadOnly</c> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(false, OnIsReadOnlyChanged));
		/// <summary>
		/// Identifies the <c>NameTemplate</c> dependency property.
		/// </summary>
		public static readonly DependencyProperty NameTemplateProperty = DependencyProperty.Register("NameTemplate", typeof(DataTemplate), typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(null));
		/// <summary>
		/// Identifies the <c>NameTemplateSelector</c> dependency property.
		/// </summary>
		public static readonly DependencyProperty NameTemplateSelectorProperty = DependencyProperty.Register("NameTemplateSelector", typeof(DataTemplateSelector), typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(null));
		/// <summary>
		/// Identifies the <c>StandardValues</c> dependency property.
		/// </summary>
		public static readonly DependencyProperty StandardValuesProperty = DependencyProperty.Register("StandardValues", typeof(IEnumerable), typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(null, OnStandardValuesChanged, CoerceStandardValues));
		/// <summary>
		/// Identifies the <c>Value</c> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(object), typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));
		/// <summary>
		/// Identifies the <c>ValueName</c> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueNameProperty = DependencyProperty.Register("ValueName", typeof(string), typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(null, OnValueNameChanged, CoerceValueName));
		/// <summary>
		/// Identifies the <c>ValueTemplate</c> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueTemplateProperty = DependencyProperty.Register("ValueTemplate", typeof(DataTemplate), typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(null));
		/// <summary>
		/// Identifies the <c>ValueTemplateSelector</c> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueTemplateSelectorProperty = DependencyProperty.Register("ValueTemplateSelector", typeof(DataTemplateSelector), typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(null));
		/// <summary>
		/// Identifies the <c>ValueType</c> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueTypeProperty = DependencyProperty.Register("ValueType", typeof(Type), typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(null, OnValueTypeChanged, CoerceValueType));

		/// <summary>
		/// Initializes static members of the <see cref="PropertyGridPropertyItem"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "XML Documentation")]
		static PropertyGridPropertyItem() {
			DisplayNameProperty.OverrideMetadata(typeof(PropertyGridPropertyItem), new FrameworkPropertyMetadata(null, OnDisplayNameChanged, CoerceDisplayName));
		}

		/// <summary>
		/// Coerces the value of <see cref="PropertyGridPropertyItem.CanResetProperty"/>.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> instance.</param>
		/// <param name="baseValue">The value to coerce.</param>
		/// <returns>The coerced value.</returns>
		private static object CoerceCanReset(DependencyObject d, object baseValue) {

			// Check if we can use the default value
			if (baseValue == null) {

				// Try to lookup the default value and see if it is different than the current value
				PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)d;
				object defaultValue = propertyItem.DefaultValue;
				object value = propertyItem.Value;
				if (defaultValue == null) {
					if (value == null) return false;
				}
				else {
					if (value != null) return !value.Equals(defaultValue);
				}

				// The value should be different, so return true
				return true;
			}

			// Return the value
			return baseValue;
		}

		/// <summary>
		/// Coerces the value of <see cref="PropertyGridPropertyItem.DisplayNameProperty"/>.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> instance.</param>
		/// <param name="baseValue">The value to coerce.</param>
		/// <returns>The coerced value.</returns>
		private static object CoerceDisplayName(DependencyObject d, object baseValue) {
			PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)d;
			return baseValue ?? propertyItem.ValueName;
		}

		/// <summary>
		/// Coerces the value of <see cref="PropertyGridPropertyItem.IsLimitedToStandardValuesProperty"/>.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> instance.</param>
		/// <param name="baseValue">The value to coerce.</param>
		/// <returns>The coerced value.</returns>
		private static object CoerceIsLimitedToStandardValues(DependencyObject d, object baseValue) {

			// Check if we can use the default value
			if (baseValue == null) {

				// Try to lookup the converter and see if standard values are supported by it
				PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)d;
				if (propertyItem.Value != null) {
					TypeConverter converter = TypeDescriptor.GetConverter(propertyItem.Value);
					if ((converter != null) && (converter.GetStandardValuesSupported())) return converter.GetStandardValuesExclusive();
				}
				else if (propertyItem.ValueType != null) {
					TypeConverter converter = TypeDescriptor.GetConverter(propertyItem.ValueType);
					if ((converter != null) && (converter.GetStandardValuesSupported())) return converter.GetStandardValuesExclusive();
				}

				// There is no converter or standard values for this type descriptor, so return false
				return false;
			}

			// Return the value
			return baseValue;
		}

		/// <summary>
		/// Coerces the value of <see cref="PropertyGridPropertyItem.IsModifiedProperty"/>.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> instance.</param>
		/// <param name="baseValue">The value to coerce.</param>
		/// <returns>The coerced value.</returns>
		private static object CoerceIsModified(DependencyObject d, object baseValue) {

			// Check if we can use the default value
			if (baseValue == null) {

				// Try to lookup the default value and see if it is different than the current value
				PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)d;
				object defaultValue = propertyItem.DefaultValue;
				object value = propertyItem.Value;
				if (defaultValue == null) {
					if (value != null) return true;
				}
				else {
					if (value != null) return !defaultValue.Equals(value);
				}

				// The value is not considered modified, so return false
				return false;
			}

			// Return the value
			return baseValue;
		}

		/// <summary>
		/// Coerces the value of <see cref="PropertyGridPropertyItem.StandardValuesProperty"/>.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> instance.</param>
		/// <param name="baseValue">The value to coerce.</param>
		/// <returns>The coerced value.</returns>
		private static object CoerceStandardValues(DependencyObject d, object baseValue) {

			// Check if we can use the default value
			if (baseValue == null) {

				// Try to lookup the converter and see if standard values are supported by it
				PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)d;
				if (propertyItem.Value != null) {
					TypeConverter converter = TypeDescriptor.GetConverter(propertyItem.Value);
					if ((converter != null) && (converter.GetStandardValuesSupported())) {
						ICollection standardValuesCollection = converter.GetStandardValues();
						if ((standardValuesCollection != null) && (standardValuesCollection.Count > 0)) {
							object[] standardValues = new object[standardValuesCollection.Count];
							standardValuesCollection.CopyTo(standardValues, 0);
							return standardValues;
						}
					}
				}
				else if (propertyItem.ValueType != null) {
					TypeConverter converter = TypeDescriptor.GetConverter(propertyItem.ValueType);
					if ((converter != null) && (converter.GetStandardValuesSupported())) {
						ICollection standardValuesCollection = converter.GetStandardValues();
						if ((standardValuesCollection != null) && (standardValuesCollection.Count > 0)) {
							object[] standardValues = new object[standardValuesCollection.Count];
							standardValuesCollection.CopyTo(standardValues, 0);
							return standardValues;
						}
					}
				}

				// There is no converter or standard values for this type descriptor, so return null
				return null;
			}

			// Return the value
			return baseValue;
		}

		/// <summary>
		/// Coerces the value of <see cref="PropertyGridPropertyItem.ValueNameProperty"/>.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> instance.</param>
		/// <param name="baseValue">The value to coerce.</param>
		/// <returns>The coerced name.</returns>
		private static object CoerceValueName(DependencyObject d, object baseValue) {

			// Check if we can use the automatic value
			if (baseValue == null) {

				// Try to lookup the name automatically using binding information
				PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)d;
				if (propertyItem.Value == null) return null;
				BindingExpression bindingExpression = propertyItem.GetBindingExpression(PropertyGridPropertyItem.ValueProperty);
				if (bindingExpression != null)
					if (bindingExpression.ParentBinding != null)
						if (bindingExpression.ParentBinding.Path != null) return bindingExpression.ParentBinding.Path.Path;
				return null;
			}
			return baseValue;
		}

		/// <summary>
		/// Coerces the value of <see cref="PropertyGridPropertyItem.ValueTypeProperty"/>.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> instance.</param>
		/// <param name="baseValue">The value to coerce.</param>
		/// <returns>The coerced value.</returns>
		private static object CoerceValueType(DependencyObject d, object baseValue) {

			// Check if we can use the automatic value
			if (baseValue == null) {

				// Try to lookup the value type automatically
				PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)d;
				if (propertyItem.Value != null) return propertyItem.Value.GetType();
				return null;
			}
			return baseValue;
		}

		/// <summary>
		/// Called when the <c>CanReset</c> property has changed.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> instance.</param>
		/// <param name="e">Information about the event.</param>
		private static void OnCanResetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)d;
			propertyItem.OnPropertyChanged("CanReset");
		}

		/// <summary>
		/// Called when the <c>DefaultValue</c> property has changed.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> instance.</param>
		/// <param name="e">Information about the event.</param>
		private static void OnDefaultValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)d;

			// Re-evaluate the dependant properties
			propertyItem.CoerceValue(PropertyGridPropertyItem.CanResetProperty);
			propertyItem.CoerceValue(PropertyGridPropertyItem.IsModifiedProperty);

			propertyItem.OnPropertyChanged("DefaultValue");
		}

		/// <summary>
		/// Called when the <c>DisplayName</c> property has changed.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> instance.</param>
		/// <param name="e">Information about the event.</param>
		private static void OnDisplayNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)d;
			propertyItem.OnPropertyChanged("DisplayName");
		}

		/// <summary>
		/// Called when the <c>IsLimitedToStandardValues</c> property has changed.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> instance.</param>
		/// <param name="e">Information about the event.</param>
		private static void OnIsLimitedToStandardValuesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)d;
			propertyItem.OnPropertyChanged("IsLimitedToStandardValues");
		}

		/// <summary>
		/// Called when the <c>IsModified</c> property has changed.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> instance.</param>
		/// <param name="e">Information about the event.</param>
		private static void OnIsModifiedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)d;
			propertyItem.OnPropertyChanged("IsModified");
		}

		/// <summary>
		/// Called when the <c>IsReadOnly</c> property has changed.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> instance.</param>
		/// <param name="e">Information about the event.</param>
		private static void OnIsReadOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)d;
			propertyItem.OnPropertyChanged("IsReadOnly");
		}

		/// <summary>
		/// Called when the <c>StandardValues</c> property has changed.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> instance.</param>
		/// <param name="e">Information about the event.</param>
		private static void OnStandardValuesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)d;
			propertyItem.OnPropertyChanged("StandardValues");
		}

		/// <summary>
		/// Called when the <c>Value</c> property has changed.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> instance.</param>
		/// <param name="e">Information about the event.</param>
		private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)d;

			// Re-evaluate the dependant properties
			propertyItem.CoerceValue(PropertyGridPropertyItem.CanResetProperty);
			propertyItem.CoerceValue(PropertyGridPropertyItem.IsLimitedToStandardValuesProperty);
			propertyItem.CoerceValue(PropertyGridPropertyItem.IsModifiedProperty);
			propertyItem.CoerceValue(PropertyGridPropertyItem.StandardValuesProperty);
			propertyItem.CoerceValue(PropertyGridPropertyItem.ValueNameProperty);
			propertyItem.CoerceValue(PropertyGridPropertyItem.ValueTypeProperty);

			// Refresh the property data
			((IPropertyDataAccessor)propertyItem).Refresh();
		}

		/// <summary>
		/// Called when the <c>ValueName</c> property has changed.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> instance.</param>
		/// <param name="e">Information about the event.</param>
		private static void OnValueNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)d;

			// Re-evaluate the dependant properties
			propertyItem.CoerceValue(PropertyGridPropertyItem.DisplayNameProperty);

			propertyItem.OnPropertyChanged("ValueName");
		}

		/// <summary>
		/// Called when the <c>ValueType</c> property has changed.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> instance.</param>
		/// <param name="e">Information about the event.</param>
		private static void OnValueTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			PropertyGridPropertyItem propertyItem = (PropertyGridPropertyItem)d;

			// Re-evaluate the dependant properties
			propertyItem.CoerceValue(PropertyGridPropertyItem.IsLimitedToStandardValuesProperty);
			propertyItem.CoerceValue(PropertyGridPropertyItem.StandardValuesProperty);

			propertyItem.OnPropertyChanged("ValueType");
		}

		/// <summary>
		/// Gets the category of the specified item.
		/// </summary>
		/// <param name="propertyItem">The item.</param>
		/// <returns>The category of the item.</returns>
		private static string GetCategory(PropertyGridPropertyItem propertyItem) {
			return propertyItem.Category;
		}

		/// <summary>
		/// Gets the type converter for the current value, or for the value type if there is no value.
		/// </summary>
		/// <param name="propertyItem">The item.</param>
		/// <returns>The type converter, if any; otherwise, <c>null</c>.</returns>
		private static TypeConverter GetValueConverter(PropertyGridPropertyItem propertyItem) {
			object value = propertyItem.Value;
			if (value != null) return TypeDescriptor.GetConverter(value);

			Type valueType = propertyItem.ValueType;
			if (valueType != null) return TypeDescriptor.GetConverter(valueType);

			return null;
		}

		/// <summary>
		/// Converts the specified string value to its corresponding related value.
		/// </summary>
		/// <param name="text">The string value.</param>
		/// <returns>The converted value.</returns>
		private object ConvertToValue(string text) {
			TypeConverter converter = ((IPropertyDataAccessor)this).Converter;
			if (converter == null)
				return null;

			// Convert from a string
			if (converter.CanConvertFrom(typeof(string))) return converter.ConvertFrom(text);

			return null;
		}

		/// <summary>
		/// Converts the specified value to its corresponding string.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>The string equivalent.</returns>
		private string ConvertToText(object value) {
			TypeConverter converter = ((IPropertyDataAccessor)this).Converter;

			// Convert to a string
			if ((converter != null) && (converter.CanConvertTo(typeof(string)))) return (string)converter.ConvertTo(value, typeof(string));

			// Convert using the ToString method
			if (value != null) return value.ToString();

			// Return null
			return null;
		}

		#region IPropertyDataAccessor

		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		void IPropertyDataAccessor.AddChild() {
		}

		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		bool IPropertyDataAccessor.CanAddChild {
			get { return false; }
		}

		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		bool IPropertyDataAccessor.CanRemove {
			get { return false; }
		}

		bool IPropertyDataAccessor.CanReset {
			get { return this.CanReset == true; }
		}
		
		string IPropertyDataAccessor.Category {
			get {
				Converter<PropertyGridPropertyItem, string> getCategory = GetCategory;
				if (this.Dispatcher.CheckAccess()) return getCategory(this);
				return (string)this.Dispatcher.Invoke(DispatcherPriority.Normal, getCategory, this);
			}
		}
		
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		TypeConverter IPropertyDataAccessor.Converter {
			get {
				Converter<PropertyGridPropertyItem, TypeConverter> getConverter = GetValueConverter;
				if (this.Dispatcher.CheckAccess()) return getConverter(this);
				return (TypeConverter)this.Dispatcher.Invoke(DispatcherPriority.Normal, getConverter, this);
			}
		}

		bool IPropertyDataAccessor.IsLimitedToStandardValues {
			get { return this.IsLimitedToStandardValues == true; }
		}

		/// <summary>
		/// Gets a value indicating whether this item can be merged with others in a multiple selection.
		/// </summary>
		/// <value>
		/// <c>true</c> if this item can be merged with others in a multiple selection; otherwise, <c>false</c>.
		/// </value>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsMergable {
			get { return false; }
		}
		
		bool IPropertyDataAccessor.IsModified {
			get { return this.IsModified == true; }
		}

		/// <summary>
		/// Gets or sets the name of the key used to identify the item name.
		/// </summary>
		/// <value>
		/// The name of the key used to identify the item name, if a custom name template
		/// is used; otherwise, <c>null</c>. The default is <c>null</c>.
		/// </value>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public object NameTemplateKey {
			get { return null; }
		}

		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		void IPropertyDataAccessor.OnRemoved(IPropertyDataAccessor propertyDataAccessor) {
		}

		IPropertyDataAccessor IPropertyDataAccessor.Parent {
			get { return null; }
		}
		
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		void IPropertyDataAccessor.Refresh() {
			this.OnPropertyChanged("StandardValues");
			this.OnPropertyChanged("Value");
			this.OnPropertyChanged("ValueName");
		}

		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		void IPropertyDataAccessor.Remove() {
		}

		/// <summary>
		/// Gets the standard values.
		/// </summary>
		/// <value>
		/// The standard values as string instances.
		/// </value>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		IEnumerable<string> IPropertyDataAccessor.StandardValuesAsStrings {
			get {

				// Check if there are standard values
				IEnumerable standardValues = this.StandardValues;
				if (standardValues != null) {

					// Loop through the standard values
					List<string> list = new List<string>();
					foreach (object value in standardValues) {
						string stringValue = this.ConvertToText(value);
						if (stringValue != null) list.Add(stringValue);
					}
					if (list.Count > 0) return list;

				}

				return null;
			}
		}

		/// <summary>
		/// Gets the target object.
		/// </summary>
		/// <value>The target object.</value>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		object IPropertyDataAccessor.Target {
			get { return null; }
		}

		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		string IPropertyDataAccessor.ValueAsString {
			get { return this.ConvertToText(Value); }
			set { Value = this.ConvertToValue(value); }
		}

		#endregion

		/// <summary>
		/// Gets the collection of values.
		/// </summary>
		/// <value>The collection of values.</value>
		public object[] Values {
			get { return new object[] { Value }; }
		}

		/// <summary>
		/// Gets or sets the name of the key used to identify the item value.
		/// </summary>
		/// <value>
		/// The name of the key used to identify the item value, if a custom value template
		/// is used; otherwise, <c>null</c>. The default is <c>null</c>.
		/// </value>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public object ValueTemplateKey {
			get { return null; }
		}

		#region CLR Accessors

		/// <summary>
		/// Indicates whether the value of the property can be reset.
		/// </summary>
		public virtual bool? CanReset {
			get { return (bool?)GetValue(CanResetProperty); }
			set { SetValue(CanResetProperty, value); }
		}

		/// <summary>
		/// Gets or sets the category that this item belongs to.
		/// </summary>
		/// <value>
		/// The category that this item belongs to.
		/// </value>
		/// <remarks>
		/// This takes effect only when in category sort mode.
		/// </remarks>
		public virtual string Category {
			get { return (string)GetValue(CategoryProperty); }
			set { SetValue(CategoryProperty, value); }
		}

		/// <summary>
		/// Gets or sets the default value.
		/// </summary>
		public virtual object DefaultValue {
			get { return GetValue(DefaultValueProperty); }
			set { SetValue(DefaultValueProperty, value); }
		}

		/// <summary>
		/// Indicates if the property is limited to standard values.
		/// </summary>
		public virtual bool? IsLimitedToStandardValues {
			get { return (bool?)GetValue(IsLimitedToStandardValuesProperty); }
			set { SetValue(IsLimitedToStandardValuesProperty, value); }
		}

		/// <summary>
		/// Indicates whether the property has been modified from its default value.
		/// </summary>
		public virtual bool? IsModified {
			get { return (bool?)GetValue(IsModifiedProperty); }
			set { SetValue(IsModifiedProperty, value); }
		}

		/// <summary>
		/// Gets or sets whether the item value can be edited.
		/// </summary>
		/// <value>
		/// <c>true</c> if the item value cannot be edited; otherwise, <c>false</c>.
		/// </value>
		public virtual bool IsReadOnly {
			get { return (bool)GetValue(IsReadOnlyProperty); }
			set { SetValue(IsReadOnlyProperty, value); }
		}

		/// <summary>
		/// Gets or sets the template used to display the name.
		/// </summary>
		public virtual DataTemplate NameTemplate {
			get { return (DataTemplate)GetValue(NameTemplateProperty); }
			set { SetValue(NameTemplateProperty, value); }
		}

		/// <summary>
		/// Gets or sets the template selector used to display the name.
		/// </summary>
		public virtual DataTemplateSelector NameTemplateSelector {
			get { return (DataTemplateSelector)GetValue(NameTemplateSelectorProperty); }
			set { SetValue(NameTemplateSelectorProperty, value); }
		}

		/// <summary>
		/// Resets the value of the property to its default value.
		/// </summary>
		public virtual void Reset() {
			this.Value = this.DefaultValue;
		}

		/// <summary>
		/// Gets or sets the collection of standard values.
		/// </summary>
		public virtual IEnumerable StandardValues {
			get { return (IEnumerable)GetValue(StandardValuesProperty); }
			set { SetValue(StandardValuesProperty, value); }
		}

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>The value.</value>
		public virtual object Value {
			get { return GetValue(ValueProperty); }
			set { SetValue(ValueProperty, value); }
		}

		/// <summary>
		/// Gets or sets the name used to as the value.
		/// </summary>
		/// <value>The name used to as the value.</value>
		public virtual string ValueName {
			get { return (string)GetValue(ValueNameProperty); }
			set { SetValue(ValueNameProperty, value); }
		}

		/// <summary>
		/// Gets or sets the template used to display the value.
		/// </summary>
		public virtual DataTemplate ValueTemplate {
			get { return (DataTemplate)GetValue(ValueTemplateProperty); }
			set { SetValue(ValueTemplateProperty, value); }
		}

		/// <summary>
		/// Gets or sets the template selector used to display the value.
		/// </summary>
		public virtual DataTemplateSelector ValueTemplateSelector {
			get { return (DataTemplateSelector)GetValue(ValueTemplateSelectorProperty); }
			set { SetValue(ValueTemplateSelectorProperty, value); }
		}

		/// <summary>
		/// Gets or sets the type of the value.
		/// </summary>
		public virtual Type ValueType {
			get { return (Type)GetValue(ValueTypeProperty); }
			set { SetValue(ValueTypeProperty, value); }
		}

		#endregion

	}

}
