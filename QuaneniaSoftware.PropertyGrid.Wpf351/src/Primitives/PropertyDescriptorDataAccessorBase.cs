using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

#if CODE_ANALYSIS
using System.Diagnostics.CodeAnalysis;
#endif

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
/// <summary>Provides a base class for PropertyDescriptor-based data accessors.</summary>
public abstract class PropertyDescriptorDataAccessorBase : CachedPropertyDataAccessorBase, IDataErrorInfo, ITypeDescriptorContext {

	/// <summary>
	/// Gets the property descriptor used by this data accessor.
	/// </summary>
	public abstract PropertyDescriptor PropertyDescriptor { get; }

	/////////////////////////////////////////////////////////////////////////////////////////
	// IDataErrorInfo Interface
	/////////////////////////////////////////////////////////////////////////////////////////

	#region IDataErrorInfo Interface

	#if CODE_ANALYSIS
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
	#endif
	string IDataErrorInfo.this[string columnName] {
		get {
			if (columnName == ValueName) {
				IDataErrorInfo dataErrorInfo = Target as IDataErrorInfo;
				if (dataErrorInfo != null)
					return dataErrorInfo[ValueName];
			}
			return null;
		}
	}

	#if CODE_ANALYSIS
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
	#endif
	string IDataErrorInfo.Error {
		get {
			IDataErrorInfo dataErrorInfo = Target as IDataErrorInfo;
			if (dataErrorInfo != null)
				return dataErrorInfo.Error;
			else return null;
		}
	}

	#endregion

	/////////////////////////////////////////////////////////////////////////////////////////
	// ITypeDescriptorContext Interface
	/////////////////////////////////////////////////////////////////////////////////////////

	#region ITypeDescriptorContext Interface

	#if CODE_ANALYSIS
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
	#endif
	object IServiceProvider.GetService(Type serviceType) {
		return null;
	}

	#if CODE_ANALYSIS
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
	#endif
	IContainer ITypeDescriptorContext.Container { get { return null; } }

	#if CODE_ANALYSIS
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
	#endif
	object ITypeDescriptorContext.Instance { get { return Target; } }

	#if CODE_ANALYSIS
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
	#endif
	void ITypeDescriptorContext.OnComponentChanged() {
		throw new NotSupportedException();
	}

	#if CODE_ANALYSIS
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
	#endif
	bool ITypeDescriptorContext.OnComponentChanging() {
		throw new NotSupportedException();
	}

	PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor { get { return this.PropertyDescriptor; } }

	#endregion





	/// <summary>
	/// Gets whether the property value for this accessor can be removed.
	/// </summary>
	protected override bool CanRemoveInternal {
		get {
			ICollectionEntryPropertyDescriptor collectionEntryPropertyDescriptor = this.PropertyDescriptor as ICollectionEntryPropertyDescriptor;
			if (collectionEntryPropertyDescriptor != null) return collectionEntryPropertyDescriptor.CanRemove;
			return false;
		}
	}
	
	/// <summary>
	/// Gets whether the property value can reset (restored to its default value).
	/// </summary>
	public override bool CanReset {
		get { return this.PropertyDescriptor.CanResetValue(this.Target); }
	}

	/// <summary>
	/// Gets the category of the property.
	/// </summary>
	protected override string CategoryInternal {
		get { return this.PropertyDescriptor.Category; }
	}

	/// <summary>
	/// Gets the type converter of the property.
	/// </summary>
	protected override TypeConverter ConverterInternal {
		get { return this.PropertyDescriptor.Converter ?? TypeDescriptor.GetConverter(this.ValueType); }
	}

	/// <summary>
	/// Gets the description of the property.
	/// </summary>
	protected override string DescriptionInternal {
		get { return this.PropertyDescriptor.Description; }
	}

	/// <summary>
	/// Gets the display name of the property.
	/// </summary>
	protected override string DisplayNameInternal {
		get {
			// Get the display name
			string displayName = this.PropertyDescriptor.DisplayName;

			// Determine whether to parenthesize
			if (this.PropertyDescriptor.Attributes[typeof(ParenthesizePropertyNameAttribute)] is ParenthesizePropertyNameAttribute ppnAttribute)
				if (ppnAttribute.NeedParenthesis)
					displayName = "(" + displayName + ")";

			// Return the result
			return displayName;
		}
	}

	/// <summary>
	/// Gets whether the property is limited to standard values (i.e. IsEditable == false for editors).
	/// </summary>
	protected override bool IsLimitedToStandardValuesInternal {
		get {
			TypeConverter converter = this.PropertyDescriptor.Converter;
			if (converter == null) return false;
			return converter.GetStandardValuesExclusive(this);
		}
	}

	/// <summary>
	/// Gets whether the property values of multiple objects can be merged.
	/// </summary>
	protected override bool IsMergableInternal {
		get {

			// Get the value of the attribute
			MergablePropertyAttribute mergablePropertyAttribute = this.PropertyDescriptor.Attributes[typeof(MergablePropertyAttribute)] as MergablePropertyAttribute;
			return mergablePropertyAttribute.IsDefaultAttribute();
		}
	}

	/// <summary>
	/// Gets whether the property has been modified from its original value.
	/// </summary>
	protected override bool IsModifiedInternal {
		get { return this.PropertyDescriptor.ShouldSerializeValue(this.Target); }
	}

	/// <summary>
	/// Gets whether the property is read-only.
	/// </summary>
	protected override bool IsReadOnlyInternal {
		get { return this.PropertyDescriptor.IsReadOnly; }
	}

	/// <inheritdoc />
	protected override DataTemplate NameTemplateInternal {
		get {
			var editorDescriptor = this.PropertyDescriptor.GetEditor(typeof(Editors.PropertyEditor)) as Editors.PropertyEditor;
			if (editorDescriptor == null) return null;
			return editorDescriptor.NameTemplate;
		}
	}

	/// <inheritdoc />
	protected override object NameTemplateKeyInternal {
		get {
			var editorDescriptor = this.PropertyDescriptor.GetEditor(typeof(Editors.PropertyEditor)) as Editors.PropertyEditor;
			if (editorDescriptor == null) return null;
			return editorDescriptor.NameTemplateKey;
		}
	}

	/// <inheritdoc />
	protected override DataTemplateSelector NameTemplateSelectorInternal {
		get {
			var editorDescriptor = this.PropertyDescriptor.GetEditor(typeof(Editors.PropertyEditor)) as Editors.PropertyEditor;
			if (editorDescriptor == null) return null;
			return editorDescriptor.NameTemplateSelector;
		}
	}

	/// <summary>
	/// Called when a child property data accessor has been removed, and refreshes this accessor.
	/// </summary>
	public override void OnRemoved(IPropertyDataAccessor propertyDataAccessor) {
		this.Refresh();
	}

	/// <summary>
	/// Removes this property value if it's part of a containing collection.
	/// </summary>
	public override void Remove() {
		ICollectionEntryPropertyDescriptor collectionEntryPropertyDescriptor = this.PropertyDescriptor as ICollectionEntryPropertyDescriptor;
		if (collectionEntryPropertyDescriptor != null) {
			IPropertyDataAccessor parent = this.Parent;
			PropertyDataAccessorChildRemovingRoutedEventArgs childRemovingRoutedEvent = new PropertyDataAccessorChildRemovingRoutedEventArgs(PropertyGrid.PropertyChildRemovingEvent, parent, this);
			this.OnNotify(childRemovingRoutedEvent);
			if (!childRemovingRoutedEvent.Cancel) {
				collectionEntryPropertyDescriptor.Remove();
				if (parent != null)
					parent.OnRemoved(this);
				this.OnNotify(new PropertyDataAccessorChildRemovedRoutedEventArgs(PropertyGrid.PropertyChildRemovedEvent, parent, this));
			}
		}
	}

	/// <summary>
	/// Resets the property and resets its modified state.
	/// </summary>
	public override void Reset() {
		// Reset the property
		this.PropertyDescriptor.ResetValue(this.Target);

		// Notify that it is not modified and may have changed value
		this.OnCanResetChanged();
		this.OnIsModifiedChanged();
		this.OnValueChanged();
	}

	/// <summary>
	/// Gets whether private cached values should notify their parent.
	/// </summary>
	protected override bool ShouldNotifyParent {
		get {
			NotifyParentPropertyAttribute notifyParentPropertyAttribute = this.PropertyDescriptor.Attributes[typeof(NotifyParentPropertyAttribute)] as NotifyParentPropertyAttribute;
			return !notifyParentPropertyAttribute.IsDefaultAttribute();
		}
	}

	/// <summary>
	/// Gets a collection of values that define the allowed values of the property.
	/// </summary>
	protected override IEnumerable StandardValuesInternal {
		get {

			// Get the standard values from the type converter
			TypeConverter converter = this.Converter;
			if (converter != null) {
				if (converter.GetStandardValuesSupported(this)) {
					ICollection standardValues = (converter != null) ? converter.GetStandardValues(this) : null;
					if ((standardValues != null) && (standardValues.Count > 0)) {
						object[] result = new object[standardValues.Count];
						standardValues.CopyTo(result, 0);
						return result;
					}
				}
			}

			return null;
		}
	}

	/// <summary>
	/// Gets the name of the property data accessor's value.
	/// </summary>
	protected override string ValueNameInternal {
		get { return this.PropertyDescriptor.Name ?? String.Empty; }
	}

	/// <inheritdoc />
	protected override DataTemplate ValueTemplateInternal {
		get {
			var editorDescriptor = this.PropertyDescriptor.GetEditor(typeof(Editors.PropertyEditor)) as Editors.PropertyEditor;
			if (editorDescriptor == null) return null;
			return editorDescriptor.ValueTemplate;
		}
	}

	/// <inheritdoc />
	protected override object ValueTemplateKeyInternal {
		get {
			var editorDescriptor = this.PropertyDescriptor.GetEditor(typeof(Editors.PropertyEditor)) as Editors.PropertyEditor;
			if (editorDescriptor == null) return null;
			return editorDescriptor.ValueTemplateKey;
		}
	}

	/// <inheritdoc />
	protected override DataTemplateSelector ValueTemplateSelectorInternal {
		get {
			var editorDescriptor = this.PropertyDescriptor.GetEditor(typeof(Editors.PropertyEditor)) as Editors.PropertyEditor;
			if (editorDescriptor == null) return null;
			return editorDescriptor.ValueTemplateSelector;
		}
	}

	/// <summary>
	/// Gets the type of the data accessor's value in the data model.
	/// </summary>
	protected override Type ValueTypeInternal {
		get { return this.PropertyDescriptor.PropertyType; }
	}
}
}
