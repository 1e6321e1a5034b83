namespace QuaneniaSoftware.Windows.Controls.PropertyGrid
{
    using System.Windows;
    using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;

    /// <summary>
    /// Provides data for the <see cref="PropertyGridControl.ChildRemoving"/> routed event.
    /// </summary>
    public class PropertyDataAccessorChildRemovingRoutedEventArgs : CancelPropertyDataAccessorRoutedEventArgs {

		private IPropertyDataAccessor childPropertyDataAccessor;

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDataAccessorChildRemovingRoutedEventArgs"/> class.
		/// </summary>
		/// <param name="propertyDataAccessor">The property data accessor being removed.</param>
		/// <param name="childPropertyDataAccessor">The child property data accessor being removed.</param>
		public PropertyDataAccessorChildRemovingRoutedEventArgs(IPropertyDataAccessor propertyDataAccessor, IPropertyDataAccessor childPropertyDataAccessor)
			: this(null, propertyDataAccessor, childPropertyDataAccessor) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDataAccessorChildRemovingRoutedEventArgs"/> class.
		/// </summary>
		/// <param name="routedEvent">The routed event identifier for this instance of the routed event data.</param>
		/// <param name="propertyDataAccessor">The property data accessor being removed.</param>
		/// <param name="childPropertyDataAccessor">The child property data accessor being removed.</param>
		public PropertyDataAccessorChildRemovingRoutedEventArgs(RoutedEvent routedEvent, IPropertyDataAccessor propertyDataAccessor, IPropertyDataAccessor childPropertyDataAccessor)
			: this(routedEvent, propertyDataAccessor, childPropertyDataAccessor, null) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDataAccessorChildRemovingRoutedEventArgs"/> class.
		/// </summary>
		/// <param name="routedEvent">The routed event identifier for this instance of the routed event data.</param>
		/// <param name="propertyDataAccessor">The property data accessor being removed.</param>
		/// <param name="childPropertyDataAccessor">The child property data accessor being removed.</param>
		/// <param name="source">An alternate source that will be reported when the event is handled.</param>
		public PropertyDataAccessorChildRemovingRoutedEventArgs(RoutedEvent routedEvent, IPropertyDataAccessor propertyDataAccessor, IPropertyDataAccessor childPropertyDataAccessor, object source)
			: base(routedEvent, propertyDataAccessor, source) {
			this.ChildPropertyDataAccessor = childPropertyDataAccessor;
		}

		/// <summary>
		/// Gets the child property data accessor being removed.
		/// </summary>
		/// <value>The child property data accessor being removed.</value>
		public IPropertyDataAccessor ChildPropertyDataAccessor {
			get { return this.childPropertyDataAccessor; }
			private set { this.childPropertyDataAccessor = value; }
		}

	}
}
