using System;
using System.Collections;
using System.ComponentModel;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
	/// <summary>
	/// Represents a custom type descriptor context that is given to a control.
	/// </summary>
	internal sealed class CustomTypeDescriptorContext : ITypeDescriptorContext {
		private IContainer container;
		private object instance;
		private PropertyDescriptor propertyDescriptor;

		/// <summary>
		/// Gets the <see cref="IContainer"/> that represents the container for the <see cref="Instance"/>.
		/// </summary>
		/// <returns>The <see cref="IContainer"/> that represents the container for the <see cref="Instance"/>.</returns>
		public IContainer Container {
			get { return container; }
			set { container = value; }
		}

		/// <summary>
		/// Gets an object representing the current service provider.
		/// </summary>
		/// <param name="serviceType">The object type to retrieve.</param>
		/// <returns>An object representing the current service provider.</returns>
		object IServiceProvider.GetService(Type serviceType) {
			return null;
		}

		/// <summary>
		/// Gets the object instance for the <see cref="PropertyDescriptor"/> the <see cref="TypeConverter"/> is invoked for.
		/// </summary>
		/// <returns>The object instance for the <see cref="PropertyDescriptor"/> the <see cref="TypeConverter"/> is used for.</returns>
		public object Instance {
			get { return instance; }
			set { instance = value; }
		}

		/// <summary>
		/// Raises the ITypeDescriptorContext.ComponentChanged event.
		/// </summary>
		/// <exception cref="NotSupportedException">This method cannot be called.</exception>
		void ITypeDescriptorContext.OnComponentChanged() {
			throw new NotSupportedException();
		}

		/// <summary>
		/// Called when a change is about to be made to a <see cref="PropertyDescriptor"/> value.
		/// </summary>
		/// <exception cref="NotSupportedException">This method cannot be called.</exception>
		bool ITypeDescriptorContext.OnComponentChanging() {
			throw new NotSupportedException();
		}

		/// <summary>
		/// Gets the <see cref="PropertyDescriptor"/> for the instance of the object the <see cref="TypeConverter"/> is invoked on.
		/// </summary>
		/// <returns>The <see cref="PropertyDescriptor"/> for the instance of the object the <see cref="TypeConverter"/> is invoked on.</returns>
		public PropertyDescriptor PropertyDescriptor {
			get { return propertyDescriptor; }
			set { propertyDescriptor = value; }
		}
		
	}

	/// <summary>
	/// Represents a <see cref="PropertyGrid"/> data accessor that is used to represent an immutable property descriptor.
	/// </summary>
	public class ImmutablePropertyDescriptorDataAccessor : PropertyDescriptorDataAccessorBase {

		private IPropertyDataAccessor parent;
		private PropertyDescriptor propertyDescriptor;

		/// <summary>
		/// Initializes a new instance of the <see cref="ImmutablePropertyDescriptorDataAccessor"/> class.
		/// </summary>
		/// <param name="parent">The parent <see cref="IPropertyDataAccessor"/> for which this <see cref="ImmutablePropertyDescriptorDataAccessor"/> belongs.</param>
		/// <param name="propertyDescriptor">A <see cref="PropertyDescriptor"/> for the subproperty.</param>
		public ImmutablePropertyDescriptorDataAccessor(IPropertyDataAccessor parent, PropertyDescriptor propertyDescriptor) {
			// Validate
			if (parent == null) throw new ArgumentNullException("parent");
			if (propertyDescriptor == null) throw new ArgumentNullException("propertyDescriptor");

			this.parent = parent;
			this.propertyDescriptor = propertyDescriptor;
			
			// Hook events
			INotifyPropertyChanged notifyPropertyChanged = parent as INotifyPropertyChanged;
			if (notifyPropertyChanged != null)
				notifyPropertyChanged.PropertyChanged += new PropertyChangedEventHandler(parent_PropertyChanged);
		}

		private void parent_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			if ("Value" == e.PropertyName) {
				this.OnIsModifiedChanged();
				this.OnValueChanged();
			}
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="DataAccessorBase"/> and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing) {
			if (!IsDisposed) {
				if (parent is INotifyPropertyChanged)
					((INotifyPropertyChanged)parent).PropertyChanged -= new PropertyChangedEventHandler(parent_PropertyChanged);
			}

			base.Dispose(disposing);
		}

		#region Data Model Properties
			
		/// <summary>
		/// Gets the <see cref="PropertyDescriptor"/> the data accessor is accessing.
		/// </summary>
		/// <value>The <see cref="PropertyDescriptor"/> the data accessor is accessing.</value>
		public override PropertyDescriptor PropertyDescriptor {
			get { return this.propertyDescriptor; }
		}

		/// <summary>
		/// Gets the parent <see cref="IPropertyDataAccessor"/> for this <see cref="IPropertyDataAccessor"/>.
		/// </summary>
		/// <value>The parent <see cref="IPropertyDataAccessor"/> for this <see cref="IPropertyDataAccessor"/>.</value>
		public override IPropertyDataAccessor Parent {
			get { return parent; }
		}

		/// <summary>
		/// Gets the target object represented by this <see cref="IPropertyDataAccessor"/>.
		/// </summary>
		/// <value>The target object represented by this <see cref="IPropertyDataAccessor"/>.</value>
		/// <remarks>For example, if the parent is a category, this is the category itself.  If the parent is a property, this it that property's return value.</remarks>
		public override Object Target {
			get { return this.Parent.Value; }
		}

		/// <summary>
		/// Gets or sets the value associated with the data model.
		/// </summary>
		/// <value>The value associated with the data model.</value>
		protected override Object ValueInternal {
			get { return this.PropertyDescriptor.GetValue(this.Target); }
			set {
				object newValue = value;
				
				if (newValue != null) {
					// Grab the type converter
					TypeConverter converter = this.Converter;

					// Convert from string, if necessary
					if ((converter != null) && (converter.CanConvertFrom(this, newValue.GetType())))
						newValue = converter.ConvertFrom(this, null, newValue);
				}

				// Generate composite value
				TypeConverter parentConverter = this.Parent.Converter;
				if (parentConverter == null)
					return;

				PropertyDescriptorCollection properties = parentConverter.GetProperties(this.Parent as ITypeDescriptorContext, this.Target);
				
				Hashtable hashValues = new Hashtable(properties.Count);
				for (int i = 0; i < properties.Count; i++) {
					if ((this.ValueName != null) && (this.ValueName.Equals(properties[i].Name)))
						hashValues[properties[i].Name] = newValue;
					else
						hashValues[properties[i].Name] = properties[i].GetValue(this.Target);
				}

				// Set new target with the new composite value
				this.Parent.Value = parentConverter.CreateInstance(this.Parent as ITypeDescriptorContext, hashValues);
			}
		}

		#endregion

	}
}
