using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {

	/// <summary>
	/// Provides access to an object through a <see cref="PropertyDescriptor"/> with collection behavior.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
	public class CollectionPropertyDescriptorDataAccessor : PropertyDescriptorDataAccessor {

		#region CollectionChangeNotifier Class

		private class CollectionChangeNotifier {

			#region Fields

			private WeakReference weakDataAccessor;

			private INotifyCollectionChanged notifyCollectionChanged;
			private INotifyPropertyChanged notifyPropertyChanged;

			#endregion

			#region Constructor

			private CollectionChangeNotifier(CollectionPropertyDescriptorDataAccessor dataAccessor, INotifyPropertyChanged notifyPropertyChanged, INotifyCollectionChanged notifyCollectionChanged) {
				this.weakDataAccessor = new WeakReference(dataAccessor);
				this.notifyPropertyChanged = notifyPropertyChanged;
				if (this.notifyPropertyChanged != null) this.notifyPropertyChanged.PropertyChanged += DataAccessor_PropertyChanged;
				else {
					this.notifyCollectionChanged = notifyCollectionChanged;
					if (this.notifyCollectionChanged != null) this.notifyCollectionChanged.CollectionChanged += DataAccessor_CollectionChanged;
				}
			}

			#endregion
			#region Methods

			public void Dispose() {
				if (this.notifyCollectionChanged != null) {
					this.notifyCollectionChanged.CollectionChanged -= DataAccessor_CollectionChanged;
					this.notifyCollectionChanged = null;
				}
				if (this.notifyPropertyChanged != null) {
					this.notifyPropertyChanged.PropertyChanged -= DataAccessor_PropertyChanged;
					this.notifyPropertyChanged = null;
				}
			}

			public static CollectionChangeNotifier Find(CollectionPropertyDescriptorDataAccessor dataAccessor, object target) {
				if ((dataAccessor != null) && (target != null)) {
					INotifyPropertyChanged notifyPropertyChanged = (target as INotifyPropertyChanged);
					if ((notifyPropertyChanged != null) || ((target as INotifyCollectionChanged) != null))
						return new CollectionChangeNotifier(dataAccessor, notifyPropertyChanged, (target as INotifyCollectionChanged));
				}
				return null;
			}

			#endregion
			#region Event Handlers

			private void DataAccessor_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
				CollectionPropertyDescriptorDataAccessor dataAccessor = (weakDataAccessor.Target as CollectionPropertyDescriptorDataAccessor);
				if (dataAccessor == null) this.Dispose();
				else dataAccessor.Refresh();
			}

			private void DataAccessor_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
				if (!string.Equals(e.PropertyName, "", StringComparison.OrdinalIgnoreCase)) return;
				CollectionPropertyDescriptorDataAccessor dataAccessor = (weakDataAccessor.Target as CollectionPropertyDescriptorDataAccessor);
				if (dataAccessor == null) this.Dispose();
				else dataAccessor.Refresh();
			}

			#endregion

		}

		#endregion

		#region CollectionHelperProxy Class

		private class CollectionHelperProxy : ICollectionTypeConverter {
			#region Static Fields

			private static CollectionHelperProxy instance;
			
			#endregion
			#region Static Properties

			public static CollectionHelperProxy Instance {
				get {
					if (instance == null) instance = new CollectionHelperProxy();
					return instance;
				}
			}

			#endregion

			#region ICollectionTypeConverter Members

			public bool AddItem(IPropertyDataAccessor propertyDataAccessor, object item) {
				if (propertyDataAccessor == null) throw new ArgumentNullException("");
				return CollectionHelper.AddItem(propertyDataAccessor.Value, item);
			}

			public bool CanAddItem(IPropertyDataAccessor propertyDataAccessor) {
				if (propertyDataAccessor == null) throw new ArgumentNullException("");
				return CollectionHelper.CanAddItem(propertyDataAccessor.Value);
			}

			public object CreateItem(IPropertyDataAccessor propertyDataAccessor) {
				if (propertyDataAccessor == null) throw new ArgumentNullException("");
				return CollectionHelper.CreateItem(propertyDataAccessor.Value);
			}

			#endregion
		}

		#endregion

		#region Fields

		private CollectionChangeNotifier collectionChangeNotifier;
		
		#endregion
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="CollectionPropertyDescriptorDataAccessor"/> class.
		/// </summary>
		/// <param name="target">An object that serves as the parent of this data accessor.</param>
		/// <param name="propertyDescriptor">The property descriptor.</param>
		/// <exception cref="ArgumentNullException"><paramref name="propertyDescriptor"/> is <see langword="null"/>.</exception>
		public CollectionPropertyDescriptorDataAccessor(object target, PropertyDescriptor propertyDescriptor)
			: this(null, target, propertyDescriptor) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="CollectionPropertyDescriptorDataAccessor"/> class.
		/// </summary>
		/// <param name="parent">The parent data accessor.</param>
		/// <param name="target">An object that serves as the parent of this data accessor.</param>
		/// <param name="propertyDescriptor">The property descriptor.</param>
		/// <exception cref="ArgumentNullException"><paramref name="propertyDescriptor"/> is <see langword="null"/>.</exception>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public CollectionPropertyDescriptorDataAccessor(IPropertyDataAccessor parent, object target, PropertyDescriptor propertyDescriptor)
			: base(parent, target, propertyDescriptor) {

			this.collectionChangeNotifier = CollectionChangeNotifier.Find(this, this.Value);
		}

		#endregion

		#region Base Overrides
		#region AddChild

		/// <summary>
		/// Adds a new child to the collection.
		/// </summary>
		public override void AddChild() {
			ICollectionTypeConverter collectionTypeConverter = (this.Converter as ICollectionTypeConverter);
			if (collectionTypeConverter == null) collectionTypeConverter = CollectionHelperProxy.Instance;
			if (collectionTypeConverter != null) {
				PropertyDataAccessorChildAddingRoutedEventArgs childAddingEventArgs = new PropertyDataAccessorChildAddingRoutedEventArgs(PropertyGrid.PropertyChildAddingEvent, this, collectionTypeConverter.CreateItem(this));
				this.OnNotify(childAddingEventArgs);
				if (!childAddingEventArgs.Cancel) {
					collectionTypeConverter.AddItem(this, childAddingEventArgs.Item);

					// If collection wasn't notifyable, refresh child accessors explicitly
					if (this.collectionChangeNotifier == null) Refresh();
					OnNotify(new PropertyDataAccessorChildAddedRoutedEventArgs(PropertyGrid.PropertyChildAddedEvent, this, childAddingEventArgs.Item));
				}
			}
		}
		#endregion
		#region CanAddChild

		/// <summary>
		/// Gets a value indicating whether a child can be added to the collection.
		/// </summary>
		/// <value><c>true</c> if a child can be added to the collection; otherwise, <c>false</c>.</value>
		public override bool CanAddChild {
			get {
				ICollectionTypeConverter collectionTypeConverter = (this.Converter as ICollectionTypeConverter);
				if (collectionTypeConverter == null) collectionTypeConverter = CollectionHelperProxy.Instance;
				if (collectionTypeConverter == null) return false;
				return collectionTypeConverter.CanAddItem(this);
			}
		}

		#endregion
		#region ConverterInternal

		/// <summary>
		/// Gets the internal TypeConverter used for type conversions.
		/// </summary>
		/// <value>A <see cref="TypeConverter"/>.</value>
		protected override TypeConverter ConverterInternal {
			get {
				// Override TypeConverter only if descriptor-specified TypeConverter doesn't seem to support collection editing
				TypeConverter typeConverter = base.ConverterInternal;
				if (
					(typeConverter == null) ||
					(typeConverter.GetType() == typeof(ReferenceConverter)) ||
					(typeConverter.GetType() == typeof(CollectionConverter)) ||
					(typeConverter.GetType() == typeof(TypeConverter)) ||
					(typeConverter.GetType() == typeof(ArrayConverter)))
					typeConverter = PropertyGrid.CollectionConverter;
				return typeConverter;
			}
		}

		#endregion
		#region Dispose

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		/// <param name="disposing"><c>true</c> to dispose of both managed and unmanaged resources; <c>false</c> to dispose of only unmanaged resources.</param>
		protected override void Dispose(bool disposing) {
			if (this.collectionChangeNotifier != null) {
				this.collectionChangeNotifier.Dispose();
				this.collectionChangeNotifier = null;
			}
			base.Dispose(disposing);
		}

		#endregion
		#region OnValueChanged

		/// <summary>
		/// Called when the Value property changes.
		/// </summary>
		public override void OnValueChanged() {
			if (this.collectionChangeNotifier != null) this.collectionChangeNotifier.Dispose();
			this.collectionChangeNotifier = CollectionChangeNotifier.Find(this, this.Value);
			base.OnValueChanged();
		}

		#endregion
		#region OnRemoved

		/// <summary>
		/// Called when the parent data accessor removes this data accessor.
		/// </summary>
		/// <param name="propertyDataAccessor">The <see cref="IPropertyDataAccessor"/> that owns the <see cref="IPropertyDataAccessor.Provider"/> that removed this <see cref="IPropertyDataAccessor"/>.</param>
		public override void OnRemoved(IPropertyDataAccessor propertyDataAccessor) {
			if (this.collectionChangeNotifier == null) Refresh();
		}

		#endregion
		#endregion

	}

}
