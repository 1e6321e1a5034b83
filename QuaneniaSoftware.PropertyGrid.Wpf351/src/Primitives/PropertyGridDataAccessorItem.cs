// Own type of the property grid: the row container of an IDataAccessor in a PropertyGrid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
	/// <summary>
	/// Represents the row of an <see cref="IDataAccessor"/> in a <see cref="PropertyGrid"/>. It stands for the property
	/// accessor it shows (so the template selectors find it above a cell), lists the accessor's children, and passes
	/// the accessor's notifications on to the grid as routed events.
	/// </summary>
	public class PropertyGridDataAccessorItem : TreeListViewItem, IPropertyDataAccessor, IWeakEventListener {

		/// <summary>
		/// The key is private, so only this class can set the kind, which it does in
		/// OnHeaderChanged; others can read DataAccessorTypeProperty but not write it, and the
		/// default is None.
		/// </summary>
		private static readonly DependencyPropertyKey DataAccessorTypePropertyKey = DependencyProperty.RegisterReadOnly("DataAccessorType", typeof(DataAccessorType), typeof(PropertyGridDataAccessorItem), new FrameworkPropertyMetadata(DataAccessorType.None));

		/// <summary>Identifies the <c>DataAccessorType</c> dependency property.</summary>
		public static readonly DependencyProperty DataAccessorTypeProperty = DataAccessorTypePropertyKey.DependencyProperty;

		/// <summary>
		/// Points the default style key at this type, so the theme's style for these rows applies
		/// instead of the one inherited from TreeListViewItem.
		/// </summary>
		static PropertyGridDataAccessorItem() {
			DefaultStyleKeyProperty.OverrideMetadata(typeof(PropertyGridDataAccessorItem), new FrameworkPropertyMetadata(typeof(PropertyGridDataAccessorItem)));
		}

		/// <summary>Gets the kind of accessor the row shows.</summary>
		public DataAccessorType DataAccessorType {
			get { return (DataAccessorType)GetValue(DataAccessorTypeProperty); }
		}

		/// <summary>Gets the accessor the row shows.</summary>
		public IDataAccessor DataAccessor {
			// The header is the accessor itself; this is null whenever the header is something
			// else.
			get { return this.Header as IDataAccessor; }
		}

		/// <summary>
		/// The same header seen as a property accessor; it is null for category and category-editor
		/// rows, which makes the explicit IPropertyDataAccessor members below fall back to their
		/// defaults.
		/// </summary>
		private IPropertyDataAccessor Property {
			get { return this.Header as IPropertyDataAccessor; }
		}

		/// <summary>Creates the element that is used to display a child accessor.</summary>
		protected override DependencyObject GetContainerForItemOverride() {
			// Child rows are of this same type, so nested rows also follow their accessor, list
			// their own children and forward notifications.
			return new PropertyGridDataAccessorItem();
		}

		/// <summary>Returns whether the item is its own container.</summary>
		protected override bool IsItemItsOwnContainerOverride(object item) {
			// An item that already is a row is used as its own container instead of being wrapped
			// in another one.
			return (item is PropertyGridDataAccessorItem);
		}

		/// <summary>Follows the accessor shown in the row.</summary>
		protected override void OnHeaderChanged(object oldHeader, object newHeader) {
			base.OnHeaderChanged(oldHeader, newHeader);
			// The old header is unsubscribed before the new one is subscribed, so a row reused for
			// another accessor stops reacting to the previous one; the weak event managers keep a
			// subscription from holding the row alive.
			IDataAccessorNotifier notifier = oldHeader as IDataAccessorNotifier;
			if (notifier != null) DataAccessorNotifierEventManager.RemoveListener(notifier, this);
			INotifyPropertyChanged notifyPropertyChanged = oldHeader as INotifyPropertyChanged;
			// Only changes of "Value" are followed; ReceiveWeakEvent answers them by rebuilding
			// the children.
			if (notifyPropertyChanged != null) PropertyChangedEventManager.RemoveListener(notifyPropertyChanged, this, "Value");
			notifier = newHeader as IDataAccessorNotifier;
			if (notifier != null) DataAccessorNotifierEventManager.AddListener(notifier, this);
			notifyPropertyChanged = newHeader as INotifyPropertyChanged;
			if (notifyPropertyChanged != null) PropertyChangedEventManager.AddListener(notifyPropertyChanged, this, "Value");

			// The kind is tested in order: category, then category editor, then property. A header
			// that matches more than one gets the first match, and any other header leaves None.
			DataAccessorType type = DataAccessorType.None;
			if (newHeader is ICategoryDataAccessor) type = DataAccessorType.Category;
			else if (newHeader is ICategoryEditorDataAccessor) type = DataAccessorType.CategoryEditor;
			else if (newHeader is IPropertyDataAccessor) type = DataAccessorType.Property;
			// Set through the private key because the property is read-only.
			this.SetValue(DataAccessorTypePropertyKey, type);
			// A declared item shows or hides its row.
			if (newHeader is PropertyGridItem) this.SetBinding(VisibilityProperty, new Binding("Visibility") { Source = newHeader });
			else BindingOperations.ClearBinding(this, VisibilityProperty);
			// The children are rebuilt last, once the kind and the subscriptions match the new
			// header.
			this.UpdateChildren();
		}

		/// <summary>Lets the grid raise its <c>ItemContextMenuOpening</c> event for the row whose context menu opens.</summary>
		protected override void OnContextMenuOpening(ContextMenuEventArgs e) {
			base.OnContextMenuOpening(e);
			// FindItem returns the nearest row above the element the menu opened on; a nested
			// row's event also passes its parent rows, and this check lets only that innermost row
			// report it, so the grid is told once per opening.
			if ((e == null) || e.Handled || (FindItem(e.OriginalSource as DependencyObject) != this)) return;
			PropertyGrid propertyGrid = this.FindPropertyGrid();
			if (propertyGrid != null) propertyGrid.OnItemContextMenuOpening(this, e);
		}

		/// <summary>
		/// Notifier events arrive as RoutedEventArgs and are raised again on this row, so they
		/// travel up to the grid; arguments without a routed event are dropped but still reported
		/// as received. Other managers get false.
		/// </summary>
		bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e) {
			if (managerType == typeof(DataAccessorNotifierEventManager)) {
				RoutedEventArgs routedEventArgs = e as RoutedEventArgs;
				if ((routedEventArgs != null) && (routedEventArgs.RoutedEvent != null)) this.RaiseEvent(routedEventArgs);
				return true;
			}
			if (managerType == typeof(PropertyChangedEventManager)) {
				this.UpdateChildren();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Climbs from the element to the nearest row, taking the visual parent when the element is
		/// a Visual and the logical parent otherwise or when there is no visual parent, so content
		/// elements inside a cell are covered; it returns null when no row lies above.
		/// </summary>
		private static PropertyGridDataAccessorItem FindItem(DependencyObject element) {
			while ((element != null) && !(element is PropertyGridDataAccessorItem))
				element = ((element is Visual) ? VisualTreeHelper.GetParent(element) : null) ?? LogicalTreeHelper.GetParent(element);
			return element as PropertyGridDataAccessorItem;
		}

		private PropertyGrid FindPropertyGrid() {
			// Climbs from container to owning ItemsControl (row, parent row and so on) until it
			// reaches a PropertyGrid; it returns null when the row is not inside a grid.
			ItemsControl itemsControl = ItemsControl.ItemsControlFromItemContainer(this);
			while ((itemsControl != null) && !(itemsControl is PropertyGrid))
				itemsControl = ItemsControl.ItemsControlFromItemContainer(itemsControl);
			return itemsControl as PropertyGrid;
		}

		private void UpdateChildren() {
			// A category row lists the category's accessors and is expanded when auto-expansion is
			// on; the setting only ever expands, it never collapses the row.
			ICategoryDataAccessor category = this.Header as ICategoryDataAccessor;
			if (category != null) {
				this.ItemsSource = category.Accessors;
				if (PropertyGrid.GetAreCategoriesAutoExpanded(this)) this.IsExpanded = true;
				return;
			}
			// Stays null unless there is a property with a non-null value and a data factory, so
			// assigning null to the value clears the child rows.
			IEnumerable children = null;
			IPropertyDataAccessor property = this.Property;
			// The factory and all options are read from this row through the PropertyGrid
			// attached-property getters.
			IDataFactory dataFactory = PropertyGrid.GetDataFactory(this);
			if ((property != null) && (dataFactory != null) && (property.Value != null)) {
				DataFactoryOptions options = new DataFactoryOptions();
				options.AreAttachedPropertiesBrowsable = PropertyGrid.GetAreAttachedPropertiesBrowsable(this);
				options.AreInheritedPropertiesBrowsable = PropertyGrid.GetAreInheritedPropertiesBrowsable(this);
				options.BrowsableAttributes = PropertyGrid.ToArray<Attribute>(PropertyGrid.GetBrowsableAttributes(this));
				options.CollectionDisplayMode = PropertyGrid.GetCollectionDisplayMode(this);
				// Children are listed flat under their parent, not grouped into categories, and
				// ParentAccessor ties each child accessor back to this property.
				options.IsCategorized = false;
				options.ParentAccessor = property;
				options.PropertyExpandability = PropertyGrid.GetPropertyExpandability(this);
				// Values, all the values of the property, is passed rather than the single Value.
				children = dataFactory.GetDataAccessors(property.Values, options);
			}
			this.ItemsSource = children;
		}

		#region IPropertyDataAccessor

		/// <summary>
		/// Every IPropertyDataAccessor member forwards to Property; when the header is not a
		/// property accessor, methods do nothing and reads give null or false.
		/// </summary>
		void IPropertyDataAccessor.AddChild() { if (this.Property != null) this.Property.AddChild(); }
		bool IPropertyDataAccessor.CanAddChild { get { return (this.Property != null) && this.Property.CanAddChild; } }
		bool IPropertyDataAccessor.CanRemove { get { return (this.Property != null) && this.Property.CanRemove; } }
		bool IPropertyDataAccessor.CanReset { get { return (this.Property != null) && this.Property.CanReset; } }
		string IPropertyDataAccessor.Category { get { return (this.Property != null) ? this.Property.Category : null; } }
		TypeConverter IPropertyDataAccessor.Converter { get { return (this.Property != null) ? this.Property.Converter : null; } }
		bool IPropertyDataAccessor.IsLimitedToStandardValues { get { return (this.Property != null) && this.Property.IsLimitedToStandardValues; } }
		bool IPropertyDataAccessor.IsMergable { get { return (this.Property != null) && this.Property.IsMergable; } }
		bool IPropertyDataAccessor.IsModified { get { return (this.Property != null) && this.Property.IsModified; } }
		/// <summary>
		/// Unlike the other flags this one gives true without a property, so a row with no property
		/// is treated as read-only.
		/// </summary>
		bool IPropertyDataAccessor.IsReadOnly { get { return (this.Property == null) || this.Property.IsReadOnly; } }
		DataTemplate IPropertyDataAccessor.NameTemplate { get { return (this.Property != null) ? this.Property.NameTemplate : null; } }
		object IPropertyDataAccessor.NameTemplateKey { get { return (this.Property != null) ? this.Property.NameTemplateKey : null; } }
		DataTemplateSelector IPropertyDataAccessor.NameTemplateSelector { get { return (this.Property != null) ? this.Property.NameTemplateSelector : null; } }
		void IPropertyDataAccessor.OnRemoved(IPropertyDataAccessor propertyDataAccessor) { if (this.Property != null) this.Property.OnRemoved(propertyDataAccessor); }
		IPropertyDataAccessor IPropertyDataAccessor.Parent { get { return (this.Property != null) ? this.Property.Parent : null; } }
		void IPropertyDataAccessor.Refresh() { if (this.Property != null) this.Property.Refresh(); }
		void IPropertyDataAccessor.Remove() { if (this.Property != null) this.Property.Remove(); }
		void IPropertyDataAccessor.Reset() { if (this.Property != null) this.Property.Reset(); }
		IEnumerable IPropertyDataAccessor.StandardValues { get { return (this.Property != null) ? this.Property.StandardValues : null; } }
		IEnumerable<string> IPropertyDataAccessor.StandardValuesAsStrings { get { return (this.Property != null) ? this.Property.StandardValuesAsStrings : null; } }
		object IPropertyDataAccessor.Target { get { return (this.Property != null) ? this.Property.Target : null; } }
		object IPropertyDataAccessor.Value {
			get { return (this.Property != null) ? this.Property.Value : null; }
			set { if (this.Property != null) this.Property.Value = value; }
		}
		string IPropertyDataAccessor.ValueAsString {
			get { return (this.Property != null) ? this.Property.ValueAsString : null; }
			set { if (this.Property != null) this.Property.ValueAsString = value; }
		}
		string IPropertyDataAccessor.ValueName { get { return (this.Property != null) ? this.Property.ValueName : null; } }
		object[] IPropertyDataAccessor.Values { get { return (this.Property != null) ? this.Property.Values : null; } }
		DataTemplate IPropertyDataAccessor.ValueTemplate { get { return (this.Property != null) ? this.Property.ValueTemplate : null; } }
		object IPropertyDataAccessor.ValueTemplateKey { get { return (this.Property != null) ? this.Property.ValueTemplateKey : null; } }
		DataTemplateSelector IPropertyDataAccessor.ValueTemplateSelector { get { return (this.Property != null) ? this.Property.ValueTemplateSelector : null; } }
		Type IPropertyDataAccessor.ValueType { get { return (this.Property != null) ? this.Property.ValueType : null; } }
		/// <summary>
		/// These IDataAccessor members forward to DataAccessor instead of Property, so category
		/// rows also supply their description and display name.
		/// </summary>
		string IDataAccessor.Description { get { return (this.DataAccessor != null) ? this.DataAccessor.Description : null; } }
		string IDataAccessor.DisplayName { get { return (this.DataAccessor != null) ? this.DataAccessor.DisplayName : null; } }
		/// <summary>
		/// Without an accessor the importance is Properties, the same as the default of
		/// PropertyGridItem.SortImportance.
		/// </summary>
		PropertyGridSortImportance IDataAccessor.SortImportance { get { return (this.DataAccessor != null) ? this.DataAccessor.SortImportance : PropertyGridSortImportance.Properties; } }

		#endregion
	}
}
