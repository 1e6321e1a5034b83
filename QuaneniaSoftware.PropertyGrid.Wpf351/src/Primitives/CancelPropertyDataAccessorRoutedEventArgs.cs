using System.Windows;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
	/// <summary>
	/// Provides qualified <see cref="RoutedEventArgs"/> that indicate an associated operation should be canceled.
	/// </summary>
	public class CancelPropertyDataAccessorRoutedEventArgs : PropertyDataAccessorRoutedEventArgs {

		private bool cancel;

		/// <summary>
		/// Initializes a new instance of the <see cref="CancelPropertyDataAccessorRoutedEventArgs"/> class.
		/// </summary>
		/// <param name="propertyDataAccessor">The <see cref="IPropertyDataAccessor"/> to which the event applies.</param>
		public CancelPropertyDataAccessorRoutedEventArgs(IPropertyDataAccessor propertyDataAccessor) : base(propertyDataAccessor) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="CancelPropertyDataAccessorRoutedEventArgs"/> class.
		/// </summary>
		/// <param name="routedEvent">The <see cref="RoutedEvent"/> associated with this event instance.</param>
		/// <param name="propertyDataAccessor">The <see cref="IPropertyDataAccessor"/> to which the event applies.</param>
		public CancelPropertyDataAccessorRoutedEventArgs(RoutedEvent routedEvent, IPropertyDataAccessor propertyDataAccessor) : base(routedEvent, propertyDataAccessor) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="CancelPropertyDataAccessorRoutedEventArgs"/> class.
		/// </summary>
		/// <param name="routedEvent">The <see cref="RoutedEvent"/> associated with this event instance.</param>
		/// <param name="propertyDataAccessor">The <see cref="IPropertyDataAccessor"/> to which the event applies.</param>
		/// <param name="source">The object where the event handler is attached.</param>
		public CancelPropertyDataAccessorRoutedEventArgs(RoutedEvent routedEvent, IPropertyDataAccessor propertyDataAccessor, object source) : base(routedEvent, propertyDataAccessor, source) { }

		/// <summary>
		/// Gets or sets whether the associated operation should be canceled.
		/// </summary>
		/// <value>The default value is <c>false</c>.</value>
		public bool Cancel {
			get { return this.cancel; }
			set { this.cancel = value; }
		}
	}
}
