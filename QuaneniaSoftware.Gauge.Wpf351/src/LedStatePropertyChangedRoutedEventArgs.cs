using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace QuaneniaSoftware.Windows.Controls.Gauge {
	/// <summary>Provides data for a state property change routed event.</summary>
	/// <threadsafety static="true" instance="true" />
	public class LedStatePropertyChangedRoutedEventArgs : PropertyChangedRoutedEventArgs<LedState> {

		/// <summary>Initializes a new instance of the LedStatePropertyChangedRoutedEventArgs class.</summary>
		/// <param name="oldValue">Specifies the old <see cref="LedState"/>.</param>
		/// <param name="newValue">Specifies the new <see cref="LedState"/>.</param>
		public LedStatePropertyChangedRoutedEventArgs(LedState oldValue, LedState newValue) : base(oldValue, newValue) {}
		
		/// <summary>Initializes a new instance of the LedStatePropertyChangedRoutedEventArgs class.</summary>
		/// <param name="routedEvent">Specifies the routed event.</param>
		/// <param name="oldValue">Specifies the old <see cref="LedState"/>.</param>
		/// <param name="newValue">Specifies the new <see cref="LedState"/>.</param>
		public LedStatePropertyChangedRoutedEventArgs(RoutedEvent routedEvent, LedState oldValue, LedState newValue) : base(routedEvent, oldValue, newValue) {}

	}
}
