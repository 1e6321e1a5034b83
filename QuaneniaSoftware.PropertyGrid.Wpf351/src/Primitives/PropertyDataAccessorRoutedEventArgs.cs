using System.Windows;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
	/// <summary>
	/// Provides qualified <see cref="RoutedEventArgs"/>.
	/// </summary>
	public class PropertyDataAccessorRoutedEventArgs : RoutedEventArgs {

		private IPropertyDataAccessor dataAccessor;

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDataAccessorRoutedEventArgs"/> class.
		/// </summary>
		/// <param name="propertyDataAccessor">The <see cref="IPropertyDataAccessor"/> to which the event applies.</param>
		public PropertyDataAccessorRoutedEventArgs(IPropertyDataAccessor propertyDataAccessor) : this(null, propertyDataAccessor) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDataAccessorRoutedEventArgs"/> class.
		/// </summary>
		/// <param name="routedEvent">A <see cref="RoutedEvent"/>.</param>
		/// <param name="propertyDataAccessor">The <see cref="IPropertyDataAccessor"/> to which the event applies.</param>
		public PropertyDataAccessorRoutedEventArgs(RoutedEvent routedEvent, IPropertyDataAccessor propertyDataAccessor) : this(routedEvent, propertyDataAccessor, null) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDataAccessorRoutedEventArgs"/> class.
		/// </summary>
		/// <param name="routedEvent">A <see cref="RoutedEvent"/>.</param>
		/// <param name="propertyDataAccessor">The <see cref="IPropertyDataAccessor"/> to which the event applies.</param>
		/// <param name="source">The event source.</param>
		public PropertyDataAccessorRoutedEventArgs(RoutedEvent routedEvent, IPropertyDataAccessor propertyDataAccessor, object source) : base(routedEvent, source) {
			this.PropertyDataAccessor = propertyDataAccessor;
		}

		/// <summary>
		/// Gets the <see cref="IPropertyDataAccessor"/> to which the event applies.
		/// </summary>
		public IPropertyDataAccessor PropertyDataAccessor {
			get { return this.dataAccessor; }
			private set { this.dataAccessor = value; }
		}
	}
}
