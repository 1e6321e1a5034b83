using System.Windows;

namespace Zalvarex.ControlCenter.Client.Modules.Dashboard {
	/// <summary>
	/// The event args for a range selection change.
	/// </summary>
	public class RangeSelectionChangedEventArgs : RoutedEventArgs {

		private long newRangeStart;

		/// <summary>
		/// The new selected range start.
		/// </summary>
		public long NewRangeStart {
			get { return newRangeStart; }
			set { newRangeStart = value; }
		}

		private long newRangeStop;
		/// <summary>
		/// The new selected range stop.
		/// </summary>
		/// <value>The new range stop.</value>
		public long NewRangeStop {
			get { return newRangeStop; }
			set { newRangeStop = value; }
		}

		/// <summary>
		/// Internal, so only this assembly creates these args. RoutedEvent must be set on them
		/// before they are raised.
		/// </summary>
		internal RangeSelectionChangedEventArgs(long newRangeStart, long newRangeStop) {
			this.newRangeStart = newRangeStart;
			this.newRangeStop = newRangeStop;
		}

		/// <summary>
		/// Copies the slider's selected start and stop at construction, so later slider changes do
		/// not alter these args.
		/// </summary>
		internal RangeSelectionChangedEventArgs(RangeSlider slider)
			: this(slider.RangeStartSelected, slider.RangeStopSelected) {

		}
	}
}
