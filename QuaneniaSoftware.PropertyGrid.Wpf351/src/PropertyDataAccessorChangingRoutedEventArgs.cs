namespace QuaneniaSoftware.Windows.Controls.PropertyGrid {
	using System.Windows;
	using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;

	/// <summary>
	/// Provides data for the <see cref="PropertyGridControl.PropertyDataAccessorChanging"/> routed event.
	/// </summary>
	public class PropertyDataAccessorChangingRoutedEventArgs : PropertyDataAccessorRoutedEventArgs {

		private bool isRawValueString;
		private object rawValue;

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDataAccessorChangingRoutedEventArgs"/> class.
		/// </summary>
		/// <param name="propertyDataAccessor">
		/// The property data accessor that changed.
		/// </param>
		/// <param name="rawValue">
		/// The raw value involved with the change.
		/// </param>
		/// <param name="isRawValueString">
		/// <c>true</c> if the value is a string that has not yet been parsed; otherwise <c>false</c>.
		/// </param>
		public PropertyDataAccessorChangingRoutedEventArgs(IPropertyDataAccessor propertyDataAccessor, object rawValue, bool isRawValueString)
			: this(null, propertyDataAccessor, rawValue, isRawValueString) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDataAccessorChangingRoutedEventArgs"/> class.
		/// </summary>
		/// <param name="routedEvent">
		/// The routed event identifier for this instance of the routed event data.
		/// </param>
		/// <param name="propertyDataAccessor">
		/// The property data accessor that changed.
		/// </param>
		/// <param name="rawValue">
		/// The raw value involved with the change.
		/// </param>
		/// <param name="isRawValueString">
		/// <c>true</c> if the value is a string that has not yet been parsed; otherwise <c>false</c>.
		/// </param>
		public PropertyDataAccessorChangingRoutedEventArgs(RoutedEvent routedEvent, IPropertyDataAccessor propertyDataAccessor, object rawValue, bool isRawValueString)
			: this(routedEvent, propertyDataAccessor, rawValue, isRawValueString, null) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDataAccessorChangingRoutedEventArgs"/> class.
		/// </summary>
		/// <param name="routedEvent">
		/// The routed event identifier for this instance of the routed event data.
		/// </param>
		/// <param name="propertyDataAccessor">
		/// The property data accessor that changed.
		/// </param>
		/// <param name="rawValue">
		/// The raw value involved with the change.
		/// </param>
		/// <param name="isRawValueString">
		/// <c>true</c> if the value is a string that has not yet been parsed; otherwise <c>false</c>.
		/// </param>
		/// <param name="source">
		/// An alternate source that will be reported when the event is handled.
		/// </param>
		public PropertyDataAccessorChangingRoutedEventArgs(RoutedEvent routedEvent, IPropertyDataAccessor propertyDataAccessor, object rawValue, bool isRawValueString, object source)
			: base(routedEvent, propertyDataAccessor, source) {
			this.RawValue = rawValue;
			this.IsRawValueString = isRawValueString;
		}

		/// <summary>
		/// Gets a value indicating whether the raw value is a string that has not yet been parsed. 
		/// </summary>
		/// <value><c>true</c> if the raw value is a string that has not yet been parsed; otherwise, <c>false</c>.</value>
		public bool IsRawValueString {
			get { return this.isRawValueString; }
			private set { this.isRawValueString = value; }
		}

		/// <summary>
		/// Gets the raw value involved with the change.
		/// </summary>
		/// <value>The raw value involved with the change.</value>
		public object RawValue {
			get { return this.rawValue; }
			private set { this.rawValue = value; }
		}

	}
}
