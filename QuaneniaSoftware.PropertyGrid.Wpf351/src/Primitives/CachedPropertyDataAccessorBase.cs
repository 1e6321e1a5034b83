#define CODE_ANALYSIS
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {

	/// <summary>
	/// Provides a base implementation of <see cref="IPropertyDataAccessor"/> that caches some information.
	/// </summary>
	public abstract class CachedPropertyDataAccessorBase : PropertyDataAccessorBase {

		// Stores cache data
		private enum Flags {
			CanAddChild,
			CanRemove,
			Category,
			Converter,
			Description,
			DisplayName,
			IsLimitedToStandardValues,
			IsMergable,
			IsModified,
			IsReadOnly,
			NameTemplate,
			NameTemplateKey,
			NameTemplateSelector,
			SortImportance,
			StandardValues,
			StandardValuesAsStrings,
			Value,
			ValueAsString,
			ValueName,
			Values,
			ValueTemplate,
			ValueTemplateKey,
			ValueTemplateSelector,
			ValueType
		}

		// Internally stores whether certain properties have been cached (since caching returns null, we can't rely on a null check)
		private System.Collections.BitArray isCached = new System.Collections.BitArray(64);

		// Stores cached values
		private bool cachedCanAddChild;
		private bool cachedCanRemove;
		private string cachedCategory;
		private System.ComponentModel.TypeConverter cachedConverter;
		private string cachedDescription;
		private string cachedDisplayName;
		private bool cachedIsLimitedToStandardValues;
		private bool cachedIsMergable = true;
		private bool cachedIsModified;
		private bool cachedIsReadOnly;
		private DataTemplate cachedNameTemplate;
		private object cachedNameTemplateKey;
		private DataTemplateSelector cachedNameTemplateSelector;
		private PropertyGridSortImportance cachedSortImportance = PropertyGridSortImportance.Properties;
		private IEnumerable cachedStandardValues;
		private IEnumerable<string> cachedStandardValuesAsStrings;
		private object cachedValue;
		private string cachedValueAsString;
		private string cachedValueName;
		private object[] cachedValues;
		private DataTemplate cachedValueTemplate;
		private object cachedValueTemplateKey;
		private DataTemplateSelector cachedValueTemplateSelector;
		private Type cachedValueType;

		/// <summary>
		/// Adds a child property to the instance.
		/// </summary>
		public override void AddChild() {
		}

		/// <summary>
		/// Gets a value indicating whether it is possible to add child properties to the instance.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if child properties can be added to the instance; otherwise, <see langword="false"/>.
		/// </value>
		public override bool CanAddChild {
			get {
				if (!isCached[(int)Flags.CanAddChild]) {
					cachedCanAddChild = this.CanAddChildInternal;
					isCached[(int)Flags.CanAddChild] = true;
				}

				return cachedCanAddChild;
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets a value indicating whether it is possible to add child properties to the instance.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if child properties can be added to the instance; otherwise, <see langword="false"/>.
		/// </value>
		protected virtual bool CanAddChildInternal {
			get {
				return false;	// Indicates we do not support adding child properties
			}
		}

		/// <summary>
		/// Gets a value indicating whether the property represented by the instance can be removed.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if the property represented by the instance can be removed; otherwise, <see langword="false"/>.
		/// </value>
		public override bool CanRemove {
			get {
				if (!isCached[(int)Flags.CanRemove]) {
					cachedCanRemove = this.CanRemoveInternal;
					isCached[(int)Flags.CanRemove] = true;
				}

				return cachedCanRemove;
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets a value indicating whether the property represented by the instance can be removed.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if the property represented by the instance can be removed; otherwise, <see langword="false"/>.
		/// </value>
		protected virtual bool CanRemoveInternal {
			get {
				return false;	// By default, properties are not removable
			}
		}

		/// <summary>
		/// Gets the category into which the instance should be placed.
		/// </summary>
		/// <value>The category into which the instance should be placed.</value>
		public override string Category {
			get {
				if (!isCached[(int)Flags.Category]) {
					cachedCategory = this.CategoryInternal;
					isCached[(int)Flags.Category] = true;
				}

				return cachedCategory;
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets the category into which the instance should be placed.
		/// </summary>
		/// <value>The category into which the instance should be placed.</value>
		protected virtual string CategoryInternal {
			get {
				return null;	// No user-defined category
			}
		}

		/// <summary>
		/// Gets the type converter to use when performing operations on the instance.
		/// </summary>
		/// <value>The type converter used when performing operations on the instance.</value>
		public override System.ComponentModel.TypeConverter Converter {
			get {
				if (!isCached[(int)Flags.Converter]) {
					cachedConverter = this.ConverterInternal;
					isCached[(int)Flags.Converter] = true;
				}

				return cachedConverter;
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets the type converter to use when performing operations on the instance.
		/// </summary>
		/// <value>The type converter used when performing operations on the instance.</value>
		protected virtual System.ComponentModel.TypeConverter ConverterInternal {
			get {

				object value = this.Value;
				if (value != null) {
					// Try to find the type converter
					return System.ComponentModel.TypeDescriptor.GetConverter(value);
				}

				Type valueType = this.ValueType;
				if (valueType != null) {
					return System.ComponentModel.TypeDescriptor.GetConverter(valueType);
				}

				return null;
			}
		}

		/// <summary>
		/// Attempts to convert the given string to the value type.
		/// </summary>
		/// <param name="value">
		/// The value to convert.
		/// </param>
		/// <returns>
		/// The converted value; <c>null</c> if the conversion failed.
		/// </returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "value")]
		[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "converter")]
		protected virtual object ConvertFromString(string value) {

			// Check if we can use a converter
			System.ComponentModel.TypeConverter converter = this.Converter;
			System.ComponentModel.ITypeDescriptorContext context = this as System.ComponentModel.ITypeDescriptorContext;
			if ((converter != null) && (converter.CanConvertFrom(context, typeof(string)))) {
				return converter.ConvertFrom(context, null, value);
			}

			return null;
		}

		/// <summary>
		/// Attempts to convert the given value to a string representation.
		/// </summary>
		/// <param name="value">
		/// The value to convert.
		/// </param>
		/// <returns>
		/// The string representation of <i>value</i>; <c>null</c> if the conversion failed.
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "converter")]
		[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "value")]
		protected virtual string ConvertToString(object value) {

			// Check if we can use a converter
			System.ComponentModel.TypeConverter converter = this.Converter;
			System.ComponentModel.ITypeDescriptorContext context = this as System.ComponentModel.ITypeDescriptorContext;
			if (converter != null) {
				bool canConvert = false;
				bool useValueContext = false;

				// Check if the converter is one that needs the value itself as the context instance
				if ((converter is System.Windows.Input.KeyConverter) || (converter is System.Windows.Input.KeyGestureConverter) || (converter is System.Windows.Input.ModifierKeysConverter) ||
					(converter is System.Windows.Input.MouseActionConverter) || (converter is System.Windows.Input.MouseGestureConverter) ||
					(converter is System.Windows.Input.InputScopeNameConverter) || (converter is System.Windows.Media.BrushConverter) ||
					(converter is System.Windows.Media.FontFamilyConverter) || (converter is System.Windows.Media.GeometryConverter) ||
					(converter is System.Windows.Media.ImageSourceConverter) || (converter is System.Windows.Media.PathFigureCollectionConverter) ||
					(converter is System.Windows.Media.TransformConverter)) {

					useValueContext = true;
				}
				else {
					try {
						canConvert = converter.CanConvertTo(context, typeof(string));
					}
					catch (ArgumentException) {
						// The converter rejected the context, so retry with the value as the context instance
						useValueContext = true;
					}
					catch {
						// Ignore other errors
					}
				}

				if (useValueContext) {
					try {
						// Prepare a context that uses the value as its instance, along with the container and property descriptor of this accessor
						CustomTypeDescriptorContext converterContext = new CustomTypeDescriptorContext();
						converterContext.Container = (context != null) ? context.Container : null;
						converterContext.Instance = value;
						converterContext.PropertyDescriptor = (context != null) ? context.PropertyDescriptor : null;
						canConvert = converter.CanConvertTo(converterContext, typeof(string));
					}
					catch {
						// Ignore errors
					}
				}

				if (canConvert) {
					try {
						return (string)converter.ConvertTo(context, null, value, typeof(string));
					}
					catch {
						// Ignore conversion errors
					}
				}
			}

			// Try to perform a simple ToString on the value
			if (value != null) {
				return value.ToString();
			}

			// We could not convert the value
			return null;
		}

		/// <summary>
		/// Gets the description to display in a <see cref="QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGridControl"/> when the instance is selected.
		/// </summary>
		/// <value>The description to display in a <see cref="QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGridControl"/> when the instance is selected.</value>
		public override string Description {
			get {
				if (!isCached[(int)Flags.Description]) {
					cachedDescription = this.DescriptionInternal;
					isCached[(int)Flags.Description] = true;
				}

				return cachedDescription;
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets the description to display in a <see cref="QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGridControl"/> when the instance is selected.
		/// </summary>
		/// <value>The description to display in a <see cref="QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGridControl"/> when the instance is selected.</value>
		protected virtual string DescriptionInternal {
			get {
				return null;	// No user-defined description
			}
		}

		/// <summary>
		/// Gets the name to display in a <see cref="QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGridControl"/>.
		/// </summary>
		/// <value>The name to display in a <see cref="QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGridControl"/>.</value>
		public override string DisplayName {
			get {
				if (!isCached[(int)Flags.DisplayName]) {
					cachedDisplayName = this.DisplayNameInternal;
					isCached[(int)Flags.DisplayName] = true;
				}

				return cachedDisplayName;
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets the name to display in a <see cref="QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGridControl"/>.
		/// </summary>
		/// <value>The name to display in a <see cref="QuaneniaSoftware.Windows.Controls.PropertyGrid.PropertyGridControl"/>.</value>
		protected virtual string DisplayNameInternal {
			get {
				return this.ValueName;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the instance can only be set to a value from the associated list of standard values.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if value is limited only to standard values; otherwise <see langword="false"/>.
		/// </value>
		public override bool IsLimitedToStandardValues {
			get {
				if (!isCached[(int)Flags.IsLimitedToStandardValues]) {
					cachedIsLimitedToStandardValues = this.IsLimitedToStandardValuesInternal;
					isCached[(int)Flags.IsLimitedToStandardValues] = true;
				}

				return cachedIsLimitedToStandardValues;
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets a value indicating whether the instance can only be set to a value from the associated list of standard values.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if value is limited only to standard values; otherwise <see langword="false"/>.
		/// </value>
		protected abstract bool IsLimitedToStandardValuesInternal {
			get;
		}

		/// <summary>
		/// Gets a value indicating whether the instance can be merged into a <see cref="IMultiplePropertyDataAccessor"/>.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if the instance can be merged into a <see cref="IMultiplePropertyDataAccessor"/>; otherwise <see langword="false"/>.
		/// </value>
		public override bool IsMergable {
			get {
				if (!isCached[(int)Flags.IsMergable]) {
					cachedIsMergable = this.IsMergableInternal;
					isCached[(int)Flags.IsMergable] = true;
				}

				return cachedIsMergable;
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets a value indicating whether the instance can be merged into a <see cref="IMultiplePropertyDataAccessor"/>.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if the instance can be merged into a <see cref="IMultiplePropertyDataAccessor"/>; otherwise <see langword="false"/>.
		/// </value>
		protected abstract bool IsMergableInternal {
			get;
		}

		/// <summary>
		/// Gets a value indicating whether the current value of the instance can be reset to its default value.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if the current value of the instance can be reset to its default value; otherwise <see langword="false"/>.
		/// </value>
		public override bool IsModified {
			get {
				if (!isCached[(int)Flags.IsModified]) {
					cachedIsModified = this.IsModifiedInternal;
					isCached[(int)Flags.IsModified] = true;
				}

				return cachedIsModified;
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets a value indicating whether the current value of the instance can be reset to its default value.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if the current value of the instance can be reset to its default value; otherwise <see langword="false"/>.
		/// </value>
		protected abstract bool IsModifiedInternal {
			get;
		}

		/// <summary>
		/// Gets a value indicating whether the value of the instance can be changed by the user.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if the value of the instance can be changed by the user; otherwise <see langword="false"/>.
		/// </value>
		public override bool IsReadOnly {
			get {
				if (!isCached[(int)Flags.IsReadOnly]) {
					cachedIsReadOnly = this.IsReadOnlyInternal;
					isCached[(int)Flags.IsReadOnly] = true;
				}

				return cachedIsReadOnly;
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets a value indicating whether the value of the instance can be changed by the user.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if the value of the instance can be changed by the user; otherwise <see langword="false"/>.
		/// </value>
		protected abstract bool IsReadOnlyInternal {
			get;
		}

		/// <summary>
		/// Gets the template to use to display the name for the instance.
		/// </summary>
		/// <value>
		/// The template to use to display the name for the instance.
		/// </value>
		public override System.Windows.DataTemplate NameTemplate {
			get {
				if (!isCached[(int)Flags.NameTemplate]) {
					cachedNameTemplate = this.NameTemplateInternal;
					isCached[(int)Flags.NameTemplate] = true;
				}

				return cachedNameTemplate;
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets the template to use to display the name for the instance.
		/// </summary>
		/// <value>
		/// The template to use to display the name for the instance.
		/// </value>
		protected virtual DataTemplate NameTemplateInternal {
			get {
				return null;	// Indicates we are relying on the data template implicitly of the type provided
			}
		}

		/// <summary>
		/// Gets a key object to use to look-up the template to use to display the name for the instance.
		/// </summary>
		/// <value>
		/// The key object to use to look-up the template to use to display the name for the instance.
		/// </value>
		public override object NameTemplateKey {
			get {
				if (!isCached[(int)Flags.NameTemplateKey]) {
					cachedNameTemplateKey = this.NameTemplateKeyInternal;
					isCached[(int)Flags.NameTemplateKey] = true;
				}

				return cachedNameTemplateKey;
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets a key object to use to look-up the template to use to display the name for the instance.
		/// </summary>
		/// <value>
		/// The key object to use to look-up the template to use to display the name for the instance.
		/// </value>
		protected virtual object NameTemplateKeyInternal {
			get {
				return null;	// Indicates we are relying on the data template implicitly of the type provided
			}
		}

		/// <summary>
		/// Gets the template selector to use to select the template to use to display the name for the instance.
		/// </summary>
		/// <value>
		/// The template selector to use to select the template to use to display the name for the instance.
		/// </value>
		public override System.Windows.Controls.DataTemplateSelector NameTemplateSelector {
			get {
				if (!isCached[(int)Flags.NameTemplateSelector]) {
					cachedNameTemplateSelector = this.NameTemplateSelectorInternal;
					isCached[(int)Flags.NameTemplateSelector] = true;
				}

				return cachedNameTemplateSelector;
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets the template selector to use to select the template to use to display the name for the instance.
		/// </summary>
		/// <value>
		/// The template selector to use to select the template to use to display the name for the instance.
		/// </value>
		protected virtual DataTemplateSelector NameTemplateSelectorInternal {
			get {
				return null;	// Indicates we are relying on the data template implicitly of the type provided
			}
		}

		/// <summary>
		/// Indicates that the <see cref="CanRemove"/> property has changed.
		/// </summary>
		protected void OnCanRemoveChanged() {
			this.isCached[(int)Flags.CanRemove] = false;
			this.OnPropertyChanged("CanRemove");
		}

		/// <summary>
		/// Indicates that the reset capability of the instance has changed.
		/// </summary>
		protected void OnCanResetChanged() {
			this.OnPropertyChanged("CanReset");
		}

		/// <summary>
		/// Indicates that the <see cref="IsModified"/> property has changed.
		/// </summary>
		protected void OnIsModifiedChanged() {
			this.isCached[(int)Flags.IsModified] = false;
			this.OnPropertyChanged("IsModified");
		}

		/// <summary>
		/// Raises the <see cref="IPropertyDataAccessor.Removed"/> event.
		/// </summary>
		/// <param name="propertyDataAccessor">The <see cref="IPropertyDataAccessor"/> being removed.</param>
		public override void OnRemoved(IPropertyDataAccessor propertyDataAccessor) {
		}

		/// <summary>
		/// Indicates that the <see cref="Value"/> property has changed.
		/// </summary>
		public virtual void OnValueChanged() {
			this.isCached[(int)Flags.Value] = false;
			this.isCached[(int)Flags.ValueAsString] = false;
			this.OnPropertyChanged("Value");
			this.OnPropertyChanged("ValueAsString");
			this.OnValuesChanged();

			// Force the parent to notify others
			IPropertyDataAccessor parent = this.Parent;
			if (parent != null) {
				if (this.ShouldNotifyParent) {
					parent.Refresh();
				}
			}
		}

		/// <summary>
		/// Indicates that the <see cref="Values"/> property has changed.
		/// </summary>
		protected void OnValuesChanged() {
			this.isCached[(int)Flags.Values] = false;
			this.OnPropertyChanged("Values");
		}

		/// <summary>
		/// Gets the parent accessor for the instance.
		/// </summary>
		/// <value>
		/// The parent accessor for the instance.
		/// </value>
		public override IPropertyDataAccessor Parent {
			get {
				return null;
			}
		}

		/// <summary>
		/// Refreshes any values in the instance that may have changed.
		/// </summary>
		public override void Refresh() {
			this.OnValueChanged();
			this.OnIsModifiedChanged();
		}

		/// <summary>
		/// Removes the instance from its parent (when the property represented by the instance can be removed).
		/// </summary>
		/// <seealso cref="CanRemove"/>
		public override void Remove() {
		}

		/// <summary>
		/// Gets a value indicating whether parent accessors should be notified when the value changes.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if parent accessors should be notified when the value changes; otherwise, <see langword="false"/>.
		/// </value>
		protected virtual bool ShouldNotifyParent {
			get {
				return false;	// By default, parent accessors are not notified
			}
		}

		/// <summary>
		/// Gets a value indicating in what <see cref="PropertyGridSortImportance"/> the instance should be sorted.
		/// </summary>
		/// <value>The value indicating in what <see cref="PropertyGridSortImportance"/> the instance should be sorted.</value>
		public override PropertyGridSortImportance SortImportance {
			get {
				if (!isCached[(int)Flags.SortImportance]) {
					cachedSortImportance = this.SortImportanceInternal;
					isCached[(int)Flags.SortImportance] = true;
				}

				return cachedSortImportance;
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets a value indicating in what <see cref="PropertyGridSortImportance"/> the instance should be sorted.
		/// </summary>
		/// <value>The value indicating in what <see cref="PropertyGridSortImportance"/> the instance should be sorted.</value>
		protected virtual PropertyGridSortImportance SortImportanceInternal {
			get {
				// This setting will have the property set be sorted with properties not part of a category
				return PropertyGridSortImportance.Properties;
			}
		}

		/// <summary>
		/// Gets a set of values the instance can potentially take.
		/// </summary>
		/// <value>
		/// The set of values the instance can potentially take.
		/// </value>
		public override System.Collections.IEnumerable StandardValues {
			get {
				if (!isCached[(int)Flags.StandardValues]) {
					cachedStandardValues = this.StandardValuesInternal;
					isCached[(int)Flags.StandardValues] = true;
				}

				return cachedStandardValues;
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets a set of values the instance can potentially take.
		/// </summary>
		/// <value>
		/// The set of values the instance can potentially take.
		/// </value>
		protected virtual IEnumerable StandardValuesInternal {
			get {
				return null;	// No user-defined standard values
			}
		}

		/// <summary>
		/// Gets a set of values the instance can potentially take represented in string form.
		/// </summary>
		/// <value>
		/// The set of values the instance can potentially take represented in string form.
		/// </value>
		public override IEnumerable<string> StandardValuesAsStrings {
			get {
				if (!isCached[(int)Flags.StandardValuesAsStrings]) {
					cachedStandardValuesAsStrings = this.StandardValuesAsStringsInternal;
					isCached[(int)Flags.StandardValuesAsStrings] = true;
				}

				return cachedStandardValuesAsStrings;
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets a set of values the instance can potentially take represented in string form.
		/// </summary>
		/// <value>
		/// The set of values the instance can potentially take represented in string form.
		/// </value>
		[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "value")]
		[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "standardValues")]
		protected virtual IEnumerable<string> StandardValuesAsStringsInternal {
			get {
				IEnumerable standardValues = this.StandardValuesInternal;
				if (standardValues != null) {
					List<string> returnList = new List<string>();
					foreach (object value in standardValues) {
						string stringValue = this.ConvertToString(value);
						if (stringValue != null) {
							returnList.Add(stringValue);
						}
					}

					if (returnList.Count > 0) {
						return returnList;
					}
				}

				return null;	// No user-defined standard values
			}
		}

		/// <summary>
		/// Gets and sets the value represented by the instance.
		/// </summary>
		/// <value>The value represented by the instance.</value>
		[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "value")]
		public override object Value {
			get {
				if (!isCached[(int)Flags.Value]) {
					cachedValue = this.ValueInternal;
					isCached[(int)Flags.Value] = true;
				}

				return cachedValue;
			}
			set {
				PropertyDataAccessorChangingRoutedEventArgs changingValueArgs = new PropertyDataAccessorChangingRoutedEventArgs(PropertyGrid.PropertyChangingEvent, this, value, false);
				this.OnNotify(changingValueArgs);
				try {
					this.ValueInternal = changingValueArgs.RawValue;
					this.Refresh();
				}
				finally {
					this.OnNotify(new PropertyDataAccessorChangedRoutedEventArgs(PropertyGrid.PropertyChangedEvent, this, changingValueArgs.RawValue, false));
				}
			}
		}

		/// <summary>
		/// Gets and sets the string representation of the value represented by the instance.
		/// </summary>
		/// <value>
		/// The string representation of the value represented by the instance.
		/// </value>
		[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "value")]
		public override string ValueAsString {
			get {
				if (!isCached[(int)Flags.ValueAsString]) {
					cachedValueAsString = this.ValueAsStringInternal;
					isCached[(int)Flags.ValueAsString] = true;
				}

				return cachedValueAsString;
			}
			set {
				PropertyDataAccessorChangingRoutedEventArgs changingValueArgs = new PropertyDataAccessorChangingRoutedEventArgs(PropertyGrid.PropertyChangingEvent, this, value, true);
				this.OnNotify(changingValueArgs);
				try {
					this.ValueAsStringInternal = changingValueArgs.RawValue as string;
					this.Refresh();
				}
				finally {
					this.OnNotify(new PropertyDataAccessorChangedRoutedEventArgs(PropertyGrid.PropertyChangedEvent, this, changingValueArgs.RawValue, false));
				}
			}
		}

		/// <summary>
		/// Gets and sets the string representation of the value represented by the instance.
		/// </summary>
		/// <value>
		/// The string representation of the value represented by the instance.
		/// </value>
		[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "value")]
		protected virtual string ValueAsStringInternal {
			get {
				return this.ConvertToString(this.ValueInternal);
			}
			set {
				this.ValueInternal = this.ConvertFromString(value);
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets and sets the value represented by the instance.
		/// </summary>
		/// <value>The value represented by the instance.</value>
		[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "value")]
		protected abstract object ValueInternal {
			get;
			set;
		}

		/// <summary>
		/// Gets the name of the value represented by the instance.
		/// </summary>
		/// <value>The name of the value represented by the instance.</value>
		public override string ValueName {
			get {
				if (!isCached[(int)Flags.ValueName]) {
					cachedValueName = this.ValueNameInternal;
					isCached[(int)Flags.ValueName] = true;
				}

				return cachedValueName;
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets the name of the value represented by the instance.
		/// </summary>
		/// <value>The name of the value represented by the instance.</value>
		protected abstract string ValueNameInternal {
			get;
		}

		/// <summary>
		/// Gets the collection of values represented by the instance.
		/// </summary>
		/// <value>The collection of values represented by the instance.</value>
		public override object[] Values {
			get {
				if (!isCached[(int)Flags.Values]) {
					cachedValues = this.ValuesInternal;
					isCached[(int)Flags.Values] = true;
				}

				return cachedValues;
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets the collection of values represented by the instance.
		/// </summary>
		/// <value>The collection of values represented by the instance.</value>
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		protected virtual object[] ValuesInternal {
			get {
				return new object[] { this.Value };
			}
		}

		/// <summary>
		/// Gets the template to use to display the value for the instance.
		/// </summary>
		/// <value>
		/// The template to use to display the name for the instance.
		/// </value>
		public override System.Windows.DataTemplate ValueTemplate {
			get {
				if (!isCached[(int)Flags.ValueTemplate]) {
					cachedValueTemplate = this.ValueTemplateInternal;
					isCached[(int)Flags.ValueTemplate] = true;
				}

				return cachedValueTemplate;
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets the template to use to display the value for the instance.
		/// </summary>
		/// <value>
		/// The template to use to display the name for the instance.
		/// </value>
		protected virtual DataTemplate ValueTemplateInternal {
			get {
				return null;	// Indicates we are relying on the data template implicitly of the type provided
			}
		}

		/// <summary>
		/// Gets a key object to use to look-up the template to use to display the value for the instance.
		/// </summary>
		/// <value>
		/// The key to use to look-up the template to use to display the value for the instance.
		/// </value>
		public override object ValueTemplateKey {
			get {
				if (!isCached[(int)Flags.ValueTemplateKey]) {
					cachedValueTemplateKey = this.ValueTemplateKeyInternal;
					isCached[(int)Flags.ValueTemplateKey] = true;
				}

				return cachedValueTemplateKey;
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets a key object to use to look-up the template to use to display the value for the instance.
		/// </summary>
		/// <value>
		/// The key to use to look-up the template to use to display the value for the instance.
		/// </value>
		protected virtual object ValueTemplateKeyInternal {
			get {
				return null;	// Indicates we are relying on the data template implicitly of the type provided
			}
		}

		/// <summary>
		/// Gets the template selector to use to select the template to use to display the value for the instance.
		/// </summary>
		/// <value>
		/// The template selector to use to select the template to use to display the value for the instance.
		/// </value>
		public override System.Windows.Controls.DataTemplateSelector ValueTemplateSelector {
			get {
				if (!isCached[(int)Flags.ValueTemplateSelector]) {
					cachedValueTemplateSelector = this.ValueTemplateSelectorInternal;
					isCached[(int)Flags.ValueTemplateSelector] = true;
				}

				return cachedValueTemplateSelector;
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets the template selector to use to select the template to use to display the value for the instance.
		/// </summary>
		/// <value>
		/// The template selector to use to select the template to use to display the value for the instance.
		/// </value>
		protected virtual DataTemplateSelector ValueTemplateSelectorInternal {
			get {
				return null;	// Indicates we are relying on the data template implicitly of the type provided
			}
		}

		/// <summary>
		/// Gets a <see cref="Type"/> that represents the type of the instance.
		/// </summary>
		/// <value>
		/// The <see cref="Type"/> that represents the type of the instance; or <c>null</c> if <see cref="Value"/> is <c>null</c>.
		/// </value>
		public override Type ValueType {
			get {
				if (!isCached[(int)Flags.ValueType]) {
					cachedValueType = this.ValueTypeInternal;
					isCached[(int)Flags.ValueType] = true;
				}

				return cachedValueType;
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets a <see cref="Type"/> that represents the type of the instance.
		/// </summary>
		/// <value>
		/// The <see cref="Type"/> that represents the type of the instance.
		/// </value>
		protected abstract Type ValueTypeInternal {
			get;
		}

	}
}
