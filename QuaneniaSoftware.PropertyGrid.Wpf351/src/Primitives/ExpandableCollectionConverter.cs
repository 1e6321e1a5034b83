// Own type of the property grid: the converter that shows a collection property as its count and its items as children.
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using QuaneniaSoftware.Products.PropertyGrid;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
	/// <summary>
	/// Converts a collection to a text that gives its number of items, and exposes its items (list entries by index,
	/// dictionary entries by key) as properties so that a collection property can be expanded.
	/// </summary>
	public class ExpandableCollectionConverter : TypeConverter {

		/// <summary>Returns whether the converter can convert to <paramref name="destinationType"/>.</summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			return (destinationType == typeof(string)) || base.CanConvertTo(context, destinationType);
		}

		/// <summary>Converts a collection to a text that gives its number of items.</summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			if (destinationType != typeof(string)) return base.ConvertTo(context, culture, value, destinationType);
			if (value == null) return SR.GetString(SRName.UIExpandableCollectionConverterNullText);
			int count = CollectionHelper.GetCollectionCount(value);
			if (count == 0) return SR.GetString(SRName.UIExpandableCollectionConverterNoItemsText);
			if (count == 1) return SR.GetString(SRName.UIExpandableCollectionConverterOneItemText);
			return SR.GetString(SRName.UIExpandableCollectionConverterMultipleItemsFormat, count);
		}

		/// <summary>Returns <see langword="true"/>: the items are exposed as properties.</summary>
		public override bool GetPropertiesSupported(ITypeDescriptorContext context) {
			return true;
		}

		/// <summary>Returns one property for each item of the collection.</summary>
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
			PropertyDescriptorCollection properties = new PropertyDescriptorCollection(null);
			IDictionary dictionary = value as IDictionary;
			if (dictionary != null) {
				foreach (DictionaryEntry entry in dictionary)
					properties.Add(new CollectionEntryPropertyDescriptor(value, Convert.ToString(entry.Key, CultureInfo.CurrentCulture), entry.Key, -1, entry.Value));
				return properties;
			}
			IEnumerable enumerable = value as IEnumerable;
			if (enumerable != null) {
				int index = 0;
				foreach (object item in enumerable) {
					properties.Add(new CollectionEntryPropertyDescriptor(value, SR.GetString(SRName.UIExpandableCollectionConverterIndexFormat, index), null, index, item));
					index++;
				}
			}
			return properties;
		}

		private class CollectionEntryPropertyDescriptor : PropertyDescriptor, ICollectionEntryPropertyDescriptor {

			private readonly object collection;
			private readonly object key;
			private readonly int index;
			private readonly Type propertyType;

			public CollectionEntryPropertyDescriptor(object collection, string name, object key, int index, object item) : base(name, null) {
				this.collection = collection;
				this.key = key;
				this.index = index;
				this.propertyType = (item != null) ? item.GetType() : typeof(object);
			}

			public override Type ComponentType { get { return this.collection.GetType(); } }

			public override bool IsReadOnly {
				get {
					IList list = this.collection as IList;
					if (list != null) return list.IsReadOnly;
					IDictionary dictionary = this.collection as IDictionary;
					return (dictionary == null) || dictionary.IsReadOnly;
				}
			}

			public override Type PropertyType { get { return this.propertyType; } }

			public bool CanRemove {
				get {
					IList list = this.collection as IList;
					if (list != null) return !list.IsReadOnly && !list.IsFixedSize;
					IDictionary dictionary = this.collection as IDictionary;
					return (dictionary != null) && !dictionary.IsReadOnly && !dictionary.IsFixedSize;
				}
			}

			public override bool CanResetValue(object component) { return false; }

			public override object GetValue(object component) {
				IList list = this.collection as IList;
				if (list != null) return list[this.index];
				IDictionary dictionary = this.collection as IDictionary;
				if (dictionary != null) return dictionary[this.key];
				int position = 0;
				foreach (object item in (IEnumerable)this.collection) {
					if (position++ == this.index) return item;
				}
				return null;
			}

			public void Remove() {
				IList list = this.collection as IList;
				if (list != null) list.RemoveAt(this.index);
				else ((IDictionary)this.collection).Remove(this.key);
			}

			public override void ResetValue(object component) { }

			public override void SetValue(object component, object value) {
				IList list = this.collection as IList;
				if (list != null) list[this.index] = value;
				else ((IDictionary)this.collection)[this.key] = value;
				this.OnValueChanged(component, EventArgs.Empty);
			}

			public override bool ShouldSerializeValue(object component) { return false; }
		}
	}
}
