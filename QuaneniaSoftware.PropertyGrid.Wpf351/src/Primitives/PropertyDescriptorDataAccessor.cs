using System;
using System.ComponentModel;

#if CODE_ANALYSIS
using System.Diagnostics.CodeAnalysis;
#endif

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
/// <summary>Provides a data accessor based on a specific <see cref="System.ComponentModel.PropertyDescriptor"/>.</summary>
public class PropertyDescriptorDataAccessor : PropertyDescriptorDataAccessorBase {

	private PropertyDescriptorChangeNotifier changeNotifier;
	private IPropertyDataAccessor parent;
	private PropertyDescriptor propertyDescriptor;
	private object target;

	/// <summary>
	/// Initializes a new instance of the <see cref="PropertyDescriptorDataAccessor"/> class.
	/// </summary>
	/// <param name="target">The target object.</param>
	/// <param name="propertyName">The name of the property.</param>
	public PropertyDescriptorDataAccessor(object target, string propertyName) : this(target, propertyName, null) {
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="PropertyDescriptorDataAccessor"/> class.
	/// </summary>
	/// <param name="target">The target object.</param>
	/// <param name="propertyName">The name of the property.</param>
	/// <param name="attributes">The attributes used to filter the property.</param>
	public PropertyDescriptorDataAccessor(object target, string propertyName, Attribute[] attributes) {
		if (target == null)
			throw new ArgumentNullException("target");
		if (propertyName == null)
			throw new ArgumentNullException("propertyName");

		ReflectionPropertyDescriptor reflectionPropertyDescriptor = new ReflectionPropertyDescriptor(target.GetType(), propertyName, attributes);
		this.Initialize(null, target, reflectionPropertyDescriptor);
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="PropertyDescriptorDataAccessor"/> class.
	/// </summary>
	/// <param name="target">The target object.</param>
	/// <param name="propertyDescriptor">A <see cref="PropertyDescriptor"/>.</param>
	public PropertyDescriptorDataAccessor(object target, PropertyDescriptor propertyDescriptor) {
		this.Initialize(null, target, propertyDescriptor);
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="PropertyDescriptorDataAccessor"/> class.
	/// </summary>
	/// <param name="parent">The parent data accessor.</param>
	/// <param name="target">The target object.</param>
	/// <param name="propertyDescriptor">A <see cref="PropertyDescriptor"/>.</param>
	public PropertyDescriptorDataAccessor(IPropertyDataAccessor parent, object target, PropertyDescriptor propertyDescriptor) {
		this.Initialize(parent, target, propertyDescriptor);
	}

	/// <summary>
	/// Initializes this instance.
	/// </summary>
	/// <param name="parent">The parent data accessor.</param>
	/// <param name="target">The target object.</param>
	/// <param name="propertyDescriptor">A <see cref="PropertyDescriptor"/>.</param>
	#if CODE_ANALYSIS
	[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "propertyDescriptor")]
	[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "target")]
	[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "parent")]
	#endif
	private void Initialize(IPropertyDataAccessor parent, object target, PropertyDescriptor propertyDescriptor) {
		if (target == null)
			throw new ArgumentNullException("target");
		if (propertyDescriptor == null)
			throw new ArgumentNullException("propertyDescriptor");

		this.parent = parent;
		this.target = target;
		this.propertyDescriptor = propertyDescriptor;
		this.changeNotifier = PropertyDescriptorChangeNotifier.Create(this, target, propertyDescriptor);
	}

	/// <summary>
	/// Called when the value of the property has changed.
	/// </summary>
	/// <param name="sender">The sender.</param>
	/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
	private void OnPropertyDescriptorValueChanged(object sender, EventArgs e) {
		this.OnIsModifiedChanged();
		this.OnValueChanged();
	}

	/// <summary>
	/// Releases resources used by this instance.
	/// </summary>
	/// <param name="disposing">Whether managed resources should be released.</param>
	protected override void Dispose(bool disposing) {
		if (changeNotifier != null) {
			changeNotifier.Detach();
			changeNotifier = null;
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Gets the parent data accessor.
	/// </summary>
	public override IPropertyDataAccessor Parent {
		get { return parent; }
	}

	/// <summary>
	/// Gets the property descriptor used by this data accessor.
	/// </summary>
	public override PropertyDescriptor PropertyDescriptor {
		get { return propertyDescriptor; }
	}

	/// <summary>
	/// Gets the target object.
	/// </summary>
	public override object Target {
		get { return target; }
	}

	/// <summary>
	/// Gets or sets the value of the property, converting a new value with the property's type converter when possible.
	/// </summary>
	protected override object ValueInternal {
		get { return this.PropertyDescriptor.GetValue(this.Target); }
		set {
			object newValue = value;
			if (newValue != null) {
				TypeConverter converter = this.PropertyDescriptor.Converter;
				Type valueType = newValue.GetType();
				if ((converter != null) && (converter.CanConvertFrom(this, valueType)))
					newValue = converter.ConvertFrom(this, null, newValue);
			}
			this.PropertyDescriptor.SetValue(this.Target, newValue);
		}
	}

	/// <summary>
	/// A private helper class used to maintain a weak event path between the
	/// property descriptor's value changed event and the data accessor, so that
	/// the data accessor is not kept alive by the event subscription.
	/// </summary>
	private class PropertyDescriptorChangeNotifier {
		private WeakReference _targetReference;
		private PropertyDescriptor _propertyDescriptor;
		private object _target;
		private EventHandler _eventHandler;
		private static object _synchLock = new object();
		
		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDescriptorChangeNotifier"/> class.
		/// </summary>
		/// <param name="target">A <see cref="PropertyDescriptorDataAccessor"/>.</param>
		/// <param name="parent">The object whose property value changes are observed.</param>
		/// <param name="propertyDescriptor">A <see cref="PropertyDescriptor"/>.</param>
		private PropertyDescriptorChangeNotifier(PropertyDescriptorDataAccessor target, object parent, PropertyDescriptor propertyDescriptor) {
			_targetReference = new WeakReference(target);
			_target = parent;
			_propertyDescriptor = propertyDescriptor;
			_eventHandler = new EventHandler(this.OnValueChanged);
			propertyDescriptor.AddValueChanged(parent, _eventHandler);
		}

		/// <summary>
		/// Detaches the value changed notifier.
		/// </summary>
		public void Detach() {
			if (_eventHandler != null) {
				// Remove
				lock (_synchLock) {
					_propertyDescriptor.RemoveValueChanged(_target, _eventHandler);
				}
				_eventHandler = null;
			}

			_propertyDescriptor = null;
			_target = null;
		}
		
		/// <summary>
		/// Creates a new <see cref="PropertyDescriptorChangeNotifier"/> instance.
		/// </summary>
		/// <param name="target">A <see cref="PropertyDescriptorDataAccessor"/>.</param>
		/// <param name="source">The object whose property value changes are observed.</param>
		/// <param name="propertyDescriptor">A <see cref="PropertyDescriptor"/>.</param>
		/// <returns>A <see cref="PropertyDescriptorChangeNotifier"/> instance.</returns>
		public static PropertyDescriptorChangeNotifier Create(PropertyDescriptorDataAccessor target, object source, PropertyDescriptor propertyDescriptor) {
			lock (_synchLock) {
				if ((target == null) || (source == null) || (propertyDescriptor == null)) return null;
				if (!propertyDescriptor.SupportsChangeEvents) return null;
				return new PropertyDescriptorChangeNotifier(target, source, propertyDescriptor);
			}
		}
		
		/// <summary>
		/// Called when the value of the property has changed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		#if CODE_ANALYSIS
		[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "target")]
		#endif
		private void OnValueChanged(object sender, EventArgs e) {
			// Get the data accessor instance and invoke its callback
			PropertyDescriptorDataAccessor target = _targetReference.Target as PropertyDescriptorDataAccessor;
			if (target == null) this.Detach();
			else target.OnPropertyDescriptorValueChanged(sender, e);
		}

	}
}
}
