namespace QuaneniaSoftware.Windows.Controls.PropertyGrid
{
    using System.Windows;
    using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;

    /// <summary>
    /// Provides data for the <see cref="PropertyGridControl.ChildAdded"/> routed event.
    /// </summary>
    public class PropertyDataAccessorChildAddedRoutedEventArgs : PropertyDataAccessorRoutedEventArgs {

		private object item;

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDataAccessorChildAddedRoutedEventArgs"/> class.
		/// </summary>
		/// <param name="propertyDataAccessor">The property data accessor that was added.</param>
		/// <param name="item">The item that was added.</param>
		public PropertyDataAccessorChildAddedRoutedEventArgs(IPropertyDataAccessor propertyDataAccessor, object item)
			: this(null, propertyDataAccessor, item) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDataAccessorChildAddedRoutedEventArgs"/> class.
		/// </summary>
		/// <param name="routedEvent">The routed event identifier for this instance of the routed event data.</param>
		/// <param name="propertyDataAccessor">The property data accessor that was added.</param>
		/// <param name="item">The item that was added.</param>
		public PropertyDataAccessorChildAddedRoutedEventArgs(RoutedEvent routedEvent, IPropertyDataAccessor propertyDataAccessor, object item)
			: this(routedEvent, propertyDataAccessor, item, null) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDataAccessorChildAddedRoutedEventArgs"/> class.
		/// </summary>
		/// <param name="routedEvent">The routed event identifier for this instance of the routed event data.</param>
		/// <param name="propertyDataAccessor">The property data accessor that was added.</param>
		/// <param name="item">The item that was added.</param>
		/// <param name="source">An alternate source that will be reported when the event is handled.</param>
		public PropertyDataAccessorChildAddedRoutedEventArgs(RoutedEvent routedEvent, IPropertyDataAccessor propertyDataAccessor, object item, object source)
			: base(routedEvent, propertyDataAccessor, source) {
			this.Item = item;
		}

		/// <summary>
		/// Gets the item that was added.
		/// </summary>
		/// <value>The item that was added.</value>
		public object Item {
			get { return this.item; }
			private set { this.item = value; }
		}

	}
}
