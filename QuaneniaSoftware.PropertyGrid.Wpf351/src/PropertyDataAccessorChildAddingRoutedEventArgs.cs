namespace QuaneniaSoftware.Windows.Controls.PropertyGrid
{
    using System.Windows;
    using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;

    /// <summary>
    /// Provides data for the <see cref="PropertyGridControl.ChildAdding"/> routed event.
    /// </summary>
    public class PropertyDataAccessorChildAddingRoutedEventArgs : CancelPropertyDataAccessorRoutedEventArgs {

		private object item;

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDataAccessorChildAddingRoutedEventArgs"/> class.
		/// </summary>
		/// <param name="propertyDataAccessor">The property data accessor being added.</param>
		/// <param name="item">The item to add.</param>
		public PropertyDataAccessorChildAddingRoutedEventArgs(IPropertyDataAccessor propertyDataAccessor, object item)
			: this(null, propertyDataAccessor, item) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDataAccessorChildAddingRoutedEventArgs"/> class.
		/// </summary>
		/// <param name="routedEvent">The routed event identifier for this instance of the routed event data.</param>
		/// <param name="propertyDataAccessor">The property data accessor being added.</param>
		/// <param name="item">The item to add.</param>
		public PropertyDataAccessorChildAddingRoutedEventArgs(RoutedEvent routedEvent, IPropertyDataAccessor propertyDataAccessor, object item)
			: this(routedEvent, propertyDataAccessor, item, null) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDataAccessorChildAddingRoutedEventArgs"/> class.
		/// </summary>
		/// <param name="routedEvent">The routed event identifier for this instance of the routed event data.</param>
		/// <param name="propertyDataAccessor">The property data accessor being added.</param>
		/// <param name="item">The item to add.</param>
		/// <param name="source">An alternate source that will be reported when the event is handled.</param>
		public PropertyDataAccessorChildAddingRoutedEventArgs(RoutedEvent routedEvent, IPropertyDataAccessor propertyDataAccessor, object item, object source)
			: base(routedEvent, propertyDataAccessor, source) {
			this.Item = item;
		}

		/// <summary>
		/// Gets or sets the item to add.
		/// </summary>
		/// <value>The item to add.</value>
		public object Item {
			get { return this.item; }
			set { this.item = value; }
		}

	}
}
