using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>
	/// Extracts property data from an object using the <see cref="TypeDescriptor" />.
	/// </summary>
	public class TypeDescriptorFactory : DataFactory
	{
		private static ExpandableObjectConverter expandableObjectConverter = new ExpandableObjectConverter();
		
		/// <summary>
		/// Gets a list of all property data accessors for an object.
		/// </summary>
		/// <param name="value">The value from which the properties will be retrieved.</param>
		/// <param name="options">A <see cref="DataFactoryOptions" /> value that specifies the options for extracting data.</param>
		/// <returns>
		/// A list of <see cref="IPropertyDataAccessor" /> instances.
		/// </returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		protected override IList<IPropertyDataAccessor> GetProperties(object value, DataFactoryOptions options) {
			if (value == null) return null;

			// Get property details
			Type objectType = value.GetType();
			IPropertyDataAccessor parentAccessor = options.ParentAccessor as IPropertyDataAccessor;
			bool parentIsImmutable = false;
			PropertyDescriptorCollection properties = null;

			if (parentAccessor != null) {
				parentIsImmutable = TypeDescriptor.GetAttributes(value)[typeof(ImmutableObjectAttribute)].Equals(ImmutableObjectAttribute.Yes);

				// Get type converters
				TypeConverter converter = parentAccessor.Converter;
				ITypeDescriptorContext context = null;
				if (converter != null) {
					context = parentAccessor as ITypeDescriptorContext;
					if (converter.GetCreateInstanceSupported(context))
						parentIsImmutable = true;
				}

				if (!objectType.IsPrimitive) {
					switch (options.PropertyExpandability) {
						case PropertyGridPropertyExpandability.None:
							// No properties are retrieved when the parent property cannot be expanded
							converter = null;
							break;
						case PropertyGridPropertyExpandability.ForceSimple:
							if ((converter == null) || (converter.GetType() == typeof(TypeConverter)))
								converter = expandableObjectConverter;
							break;
						case PropertyGridPropertyExpandability.ForceAlways:
							if ((converter == null) || (!converter.GetPropertiesSupported(context)))
								converter = expandableObjectConverter;
							break;
					}
				}

				if ((converter != null) && (converter.GetPropertiesSupported(context)))
					properties = converter.GetProperties(context, value, options.BrowsableAttributes);
			}
			else {
				properties = TypeDescriptor.GetProperties(value, options.BrowsableAttributes);
			}

			if ((properties == null) || (properties.Count == 0))
				return null;

			List<IPropertyDataAccessor> propertyAccessors = new List<IPropertyDataAccessor>(properties.Count);
			
			// Create accessors
			PropertyDataAccessorBase dataAccessor;
			foreach (PropertyDescriptor descriptor in properties) {
				if (descriptor == null) continue;

				// Exclude attached properties if they are not browsable
				if (!options.AreAttachedPropertiesBrowsable) {
					DependencyPropertyDescriptor dependencyDescriptor = DependencyPropertyDescriptor.FromProperty(descriptor);
					if ((dependencyDescriptor != null) && (dependencyDescriptor.IsAttached))
						continue;
				}

				// Exclude inherited properties if they are not browsable
				bool? areInheritedPropertiesBrowsable = options.AreInheritedPropertiesBrowsable;
				if ((areInheritedPropertiesBrowsable == false) && (descriptor.ComponentType != null) && (descriptor.ComponentType != objectType))
					continue;

				// Create the accessor
				if (parentIsImmutable)
					dataAccessor = new ImmutablePropertyDescriptorDataAccessor(parentAccessor, descriptor);
				else if ((options.CollectionDisplayMode != PropertyGridCollectionDisplayMode.Default) && (CollectionHelper.IsCollectionType(descriptor.PropertyType)))
					dataAccessor = new CollectionPropertyDescriptorDataAccessor(parentAccessor, value, descriptor);
				else
					dataAccessor = new PropertyDescriptorDataAccessor(parentAccessor, value, descriptor);
				
				// Add the property accessor
				propertyAccessors.Add(dataAccessor);
			}

			return propertyAccessors;
		}
	}
}
