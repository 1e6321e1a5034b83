namespace QuaneniaSoftware.Windows.Controls.PropertyGrid {
    /// <summary>
    /// Provides information about a <see cref="Primitives.PropertyDataAccessor.ChildRemoved"/> routed event.
    /// </summary>
    public class PropertyDataAccessorChildRemovedRoutedEventArgs : QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.PropertyDataAccessorRoutedEventArgs {
        private QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IPropertyDataAccessor childPropertyDataAccessor;

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyDataAccessorChildRemovedRoutedEventArgs"/> class.
        /// </summary>
        /// <param name="propertyDataAccessor">An <see cref="Primitives.IPropertyDataAccessor"/> implemenation.</param>
        /// <param name="childPropertyDataAccessor">An <see cref="Primitives.IPropertyDataAccessor"/> implemenation.</param>
        public PropertyDataAccessorChildRemovedRoutedEventArgs(QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IPropertyDataAccessor propertyDataAccessor, QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IPropertyDataAccessor childPropertyDataAccessor)
            : this(null, propertyDataAccessor, childPropertyDataAccessor) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyDataAccessorChildRemovedRoutedEventArgs"/> class.
        /// </summary>
        /// <param name="routedEvent">The <see cref="System.Windows.RoutedEvent">RoutedEvent</see> to be raised.</param>
        /// <param name="propertyDataAccessor">An <see cref="Primitives.IPropertyDataAccessor"/> implemenation.</param>
        /// <param name="childPropertyDataAccessor">An <see cref="Primitives.IPropertyDataAccessor"/> implemenation.</param>
        public PropertyDataAccessorChildRemovedRoutedEventArgs(System.Windows.RoutedEvent routedEvent, QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IPropertyDataAccessor propertyDataAccessor, QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IPropertyDataAccessor childPropertyDataAccessor)
            : this(routedEvent, propertyDataAccessor, childPropertyDataAccessor, null) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyDataAccessorChildRemovedRoutedEventArgs"/> class.
        /// </summary>
        /// <param name="routedEvent">The <see cref="System.Windows.RoutedEvent">RoutedEvent</see> to be raised.</param>
        /// <param name="propertyDataAccessor">An <see cref="Primitives.IPropertyDataAccessor"/> implemenation.</param>
        /// <param name="childPropertyDataAccessor">An <see cref="Primitives.IPropertyDataAccessor"/> implemenation.</param>
        /// <param name="source">The logical parent of the <see cref="PropertyDataAccessorChildRemovedRoutedEventArgs"/> object.</param>
        public PropertyDataAccessorChildRemovedRoutedEventArgs(System.Windows.RoutedEvent routedEvent, QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IPropertyDataAccessor propertyDataAccessor, QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IPropertyDataAccessor childPropertyDataAccessor, object source)
            : base(routedEvent, propertyDataAccessor, source) {
            this.ChildPropertyDataAccessor = childPropertyDataAccessor;
        }

        /// <summary>
        /// Gets the <see cref="Primitives.IPropertyDataAccessor"/> implemenation whose child is to be removed.
        /// </summary>
        /// <value>An <see cref="Primitives.IPropertyDataAccessor"/> implemenation.</value>
        public QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives.IPropertyDataAccessor ChildPropertyDataAccessor {
            get { return this.childPropertyDataAccessor; }
            private set { this.childPropertyDataAccessor = value; }
        }

    }
}
