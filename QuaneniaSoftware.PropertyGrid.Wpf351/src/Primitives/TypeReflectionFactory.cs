using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Windows;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>
	/// Extracts property data from an object using reflection.
	/// </summary>
	public class TypeReflectionFactory : DataFactory
	{
		private static PropertyDescriptor CreateReflectionPropertyDescriptor(Type objectType, PropertyInfo propertyInfo, bool isDependencyObject) {
			if (isDependencyObject) {
				DependencyPropertyDescriptor dependencyDescriptor = DependencyPropertyDescriptor.FromName(propertyInfo.Name, objectType, objectType);
				if (dependencyDescriptor != null)
					return dependencyDescriptor;
			}
			return new ReflectionPropertyDescriptor(objectType, propertyInfo, null);
		}
		
		/// <summary>
		/// Gets the binding flags to use when retrieving reflection-based properties.
		/// </summary>
		/// <value>
		/// A <see cref="BindingFlags" /> value indicating the binding flags to use when retrieving reflection-based properties.
		/// </value>
		[SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
		protected virtual BindingFlags BindingFlags {
			get { return (BindingFlags.Public | BindingFlags.Instance); }
		}
		
		/// <summary>
		/// Determines whether the specified property is browsable.
		/// </summary>
		/// <param name="prop">The <see cref="MemberInfo" /> instance to inspect.</param>
		/// <param name="attributes">An array of <see cref="Attribute" /> instances.</param>
		/// <returns>
		/// <c>true</c> if the specified property is browsable; otherwise, <c>false</c>.
		/// </returns>
		protected static bool IsBrowsable(MemberInfo prop, Attribute[] attributes) {
			if (prop == null) return false;
			if (attributes != null)	{
				for (int i = 0; i < attributes.Length; i++)	{
					Attribute attr = attributes[i];
					if (attr == null) continue;
					object[] objAttrs = prop.GetCustomAttributes(attr.GetType(), true);
					bool found = false;

					if ((objAttrs == null) || (objAttrs.Length == 0)) {
						if (attr.IsDefaultAttribute()) found = true;
					} else {
						if (attr.Equals(objAttrs[0])) found = true;
					}
                    if (!found) return false;
                }
			}
			return true;
		}
		
		/// <summary>
		/// Gets a list of all property data accessors for an object.
		/// </summary>
		/// <param name="value">The value from which the properties will be retrieved.</param>
		/// <param name="options">A <see cref="DataFactoryOptions" /> value that specifies the options for extracting data.</param>
		/// <returns>
		/// A list of <see cref="IPropertyDataAccessor" /> instances.
		/// </returns>
		protected override IList<IPropertyDataAccessor> GetProperties(object value, DataFactoryOptions options) {
			if (value == null) return null;

			// Get property details
			IPropertyDataAccessor parentAccessor = options.ParentAccessor as IPropertyDataAccessor;
			Type objectType = value.GetType();
			bool parentIsImmutable = false;
			BindingFlags bindingFlags = this.BindingFlags;
			bool? areInheritedPropertiesBrowsable = options.AreInheritedPropertiesBrowsable;
			if (areInheritedPropertiesBrowsable == false)
				bindingFlags |= BindingFlags.DeclaredOnly;
			PropertyInfo[] properties = null;

			if (parentAccessor != null) {
				parentIsImmutable = TypeDescriptor.GetAttributes(value)[typeof(ImmutableObjectAttribute)].Equals(ImmutableObjectAttribute.Yes);

				// Get type converters
				TypeConverter converter = parentAccessor.Converter;
				bool converterSupportsGetProperties = false;
				if (converter != null) {
					ITypeDescriptorContext context = parentAccessor as ITypeDescriptorContext;
					if (converter.GetCreateInstanceSupported(context))
						parentIsImmutable = true;
					converterSupportsGetProperties = converter.GetPropertiesSupported(context);
				}

				if (!objectType.IsPrimitive) {
					switch (options.PropertyExpandability) {
						case PropertyGridPropertyExpandability.None:
							converterSupportsGetProperties = false;
							break;
						case PropertyGridPropertyExpandability.ForceSimple:
							if ((converter == null) || (converter.GetType() == typeof(TypeConverter)))
								converterSupportsGetProperties = true;
							break;
						case PropertyGridPropertyExpandability.ForceAlways:
							converterSupportsGetProperties = true;
							break;
					}
				}

				if (converterSupportsGetProperties)
					properties = objectType.GetProperties(bindingFlags);
			}
			else {
				properties = objectType.GetProperties(bindingFlags);
			}

			if ((properties == null) || (properties.Length == 0)) return null;

			List<IPropertyDataAccessor> propertyAccessors = new List<IPropertyDataAccessor>(properties.Length);
			
			// Retrieve dependency information
			bool isDependencyObject = typeof(DependencyObject).IsAssignableFrom(objectType);
			
			// Create accessors
			foreach (PropertyInfo prop in properties) {
				// Exclude if not browsable
				if (!IsBrowsable(prop, options.BrowsableAttributes)) continue;
				
				// Retrieve attributes
				Attribute[] attributes = null;
				object[] attrs = prop.GetCustomAttributes(true);
				if ((attrs != null) && (attrs.Length > 0)) {
					attributes = new Attribute[attrs.Length];
					Array.Copy(attrs, attributes, attrs.Length);
				} else attributes = new Attribute[0];
				
				// Create the property descriptor
				PropertyDescriptor descriptor = CreateReflectionPropertyDescriptor(objectType, prop, isDependencyObject);
				if (descriptor == null) continue;

				// Create the accessor
				PropertyDataAccessorBase dataAccessor;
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
