// Own type of the property grid: the property data accessor that PropertyDataAccessorBase and PropertyGridPropertyItem use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
	/// <summary>
	/// Provides access to a property shown in a <see cref="PropertyGrid"/>.
	/// </summary>
	public interface IPropertyDataAccessor : IDataAccessor {
		void AddChild();
		bool CanAddChild { get; }
		bool CanRemove { get; }
		bool CanReset { get; }
		string Category { get; }
		TypeConverter Converter { get; }
		bool IsLimitedToStandardValues { get; }
		bool IsMergable { get; }
		bool IsModified { get; }
		bool IsReadOnly { get; }
		DataTemplate NameTemplate { get; }
		object NameTemplateKey { get; }
		DataTemplateSelector NameTemplateSelector { get; }
		void OnRemoved(IPropertyDataAccessor propertyDataAccessor);
		IPropertyDataAccessor Parent { get; }
		void Refresh();
		void Remove();
		void Reset();
		IEnumerable StandardValues { get; }
		IEnumerable<string> StandardValuesAsStrings { get; }
		object Target { get; }
		object Value { get; set; }
		string ValueAsString { get; set; }
		string ValueName { get; }
		object[] Values { get; }
		DataTemplate ValueTemplate { get; }
		object ValueTemplateKey { get; }
		DataTemplateSelector ValueTemplateSelector { get; }
		Type ValueType { get; }
	}
}
