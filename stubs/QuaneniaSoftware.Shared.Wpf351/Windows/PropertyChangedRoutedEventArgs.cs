// Stand-in for the control suite's shared base: routed event data carrying a property's old and new value.
using System.Collections;
using System.Windows;

namespace QuaneniaSoftware.Windows {
	/// <summary>Routed event data for a changed property value.</summary>
	public class PropertyChangedRoutedEventArgs<T> : RoutedEventArgs {
		private readonly T oldValue;
		private readonly T newValue;

		public PropertyChangedRoutedEventArgs(T oldValue, T newValue) {
			this.oldValue = oldValue;
			this.newValue = newValue;
		}

		public PropertyChangedRoutedEventArgs(RoutedEvent routedEvent, T oldValue, T newValue) : base(routedEvent) {
			this.oldValue = oldValue;
			this.newValue = newValue;
		}

		public T OldValue { get { return this.oldValue; } }

		public T NewValue { get { return this.newValue; } }
	}

	/// <summary>Routed event data for a changed <see cref="bool"/> property.</summary>
	public class BooleanPropertyChangedRoutedEventArgs : PropertyChangedRoutedEventArgs<bool> {
		public BooleanPropertyChangedRoutedEventArgs(RoutedEvent routedEvent, bool oldValue, bool newValue) : base(routedEvent, oldValue, newValue) {}
	}

	/// <summary>Routed event data for a changed <see cref="IEnumerable"/> property.</summary>
	public class IEnumerablePropertyChangedRoutedEventArgs : PropertyChangedRoutedEventArgs<IEnumerable> {
		public IEnumerablePropertyChangedRoutedEventArgs(RoutedEvent routedEvent, IEnumerable oldValue, IEnumerable newValue) : base(routedEvent, oldValue, newValue) {}
	}
}
