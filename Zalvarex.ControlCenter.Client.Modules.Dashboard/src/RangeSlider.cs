/*
 * A horizontal two-thumb slider drawn on a canvas, made of a grey track, a highlight bar between
 * the thumbs and two thumbs, all placed by UpdatePositions from four long dependency properties.
 * ToPosition and ToValue map values linearly to thumb left edges over the actual width minus one
 * thumb width. Dragging a thumb turns its new left edge back into a value, clamps it so the thumbs
 * stay in range and do not cross, and writes the selected property. That property's callback then
 * lays out the parts and raises the bubbling RangeSelectionChanged event, while range and size
 * changes only lay them out again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Zalvarex.ControlCenter.Client.Modules.Dashboard {
	/// <summary>
	/// A track from RangeStart to RangeStop with two thumbs that select the part from
	/// RangeStartSelected to RangeStopSelected. Every change of the selection, by a thumb or by
	/// code, raises RangeSelectionChanged.
	/// </summary>
	public class RangeSlider : Canvas {

		private const double ThumbWidth = 8;
		private const double SliderHeight = 20;
		private const double DefaultWidth = 350;

		/// <summary>
		/// The defaults give a range of 0 to 1 with all of it selected; the range callbacks only
		/// reposition, while the selection callbacks also raise the event.
		/// </summary>
		public static readonly DependencyProperty RangeStartProperty = DependencyProperty.Register("RangeStart", typeof(long), typeof(RangeSlider), new FrameworkPropertyMetadata(0L, OnRangeChanged));
		public static readonly DependencyProperty RangeStopProperty = DependencyProperty.Register("RangeStop", typeof(long), typeof(RangeSlider), new FrameworkPropertyMetadata(1L, OnRangeChanged));
		public static readonly DependencyProperty RangeStartSelectedProperty = DependencyProperty.Register("RangeStartSelected", typeof(long), typeof(RangeSlider), new FrameworkPropertyMetadata(0L, OnSelectionChanged));
		public static readonly DependencyProperty RangeStopSelectedProperty = DependencyProperty.Register("RangeStopSelected", typeof(long), typeof(RangeSlider), new FrameworkPropertyMetadata(1L, OnSelectionChanged));

		public static readonly RoutedEvent RangeSelectionChangedEvent = EventManager.RegisterRoutedEvent("RangeSelectionChanged", RoutingStrategy.Bubble, typeof(RangeSelectionChangedEventHandler), typeof(RangeSlider));

		private readonly Rectangle _track = new Rectangle { Height = 4, Fill = Brushes.Gray };
		private readonly Rectangle _selection = new Rectangle { Height = 6, Fill = SystemColors.HighlightBrush };
		private readonly Thumb _startThumb = new Thumb { Width = ThumbWidth, Height = SliderHeight };
		private readonly Thumb _stopThumb = new Thumb { Width = ThumbWidth, Height = SliderHeight };

		public RangeSlider() {
			Height = SliderHeight;
			Children.Add(_track);
			Children.Add(_selection);
			Children.Add(_startThumb);
			Children.Add(_stopThumb);
			// Centres the bars in the 20-unit height, e.g. the track at (20 - 4) / 2 = 8; the
			// thumbs keep a canvas top of 0 and fill the height.
			SetTop(_track, (SliderHeight - _track.Height) / 2);
			SetTop(_selection, (SliderHeight - _selection.Height) / 2);
			_startThumb.DragDelta += OnStartThumbDragDelta;
			_stopThumb.DragDelta += OnStopThumbDragDelta;
			// Every position depends on ActualWidth, so each resize lays the parts out again.
			SizeChanged += (sender, e) => UpdatePositions();
		}

		public long RangeStart {
			get { return (long)GetValue(RangeStartProperty); }
			set { SetValue(RangeStartProperty, value); }
		}

		public long RangeStop {
			get { return (long)GetValue(RangeStopProperty); }
			set { SetValue(RangeStopProperty, value); }
		}

		public long RangeStartSelected {
			get { return (long)GetValue(RangeStartSelectedProperty); }
			set { SetValue(RangeStartSelectedProperty, value); }
		}

		public long RangeStopSelected {
			get { return (long)GetValue(RangeStopSelectedProperty); }
			set { SetValue(RangeStopSelectedProperty, value); }
		}

		public event RangeSelectionChangedEventHandler RangeSelectionChanged {
			add { AddHandler(RangeSelectionChangedEvent, value); }
			remove { RemoveHandler(RangeSelectionChangedEvent, value); }
		}

		/// <summary>
		/// A canvas wants no room of its own, so the slider asks for the width it is given, or its
		/// default width where the room is unbounded (MaxWidth still limits it).
		/// </summary>
		protected override Size MeasureOverride(Size constraint) {
			// Lets the canvas measure its children, so the thumbs and bars get their own sizes
			// before arrange.
			base.MeasureOverride(constraint);
			return new Size(double.IsInfinity(constraint.Width) ? DefaultWidth : constraint.Width, SliderHeight);
		}

		private static void OnRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			((RangeSlider)d).UpdatePositions();
		}

		private static void OnSelectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			RangeSlider slider = (RangeSlider)d;
			slider.UpdatePositions();
			// Raised after repositioning, once for each changed selection property, so setting
			// both ends raises it twice.
			slider.RaiseEvent(new RangeSelectionChangedEventArgs(slider) { RoutedEvent = RangeSelectionChangedEvent });
		}

		private double TrackWidth {
			get { return Math.Max(0, ActualWidth - ThumbWidth); }
		}

		/// <summary>The thumb's left edge for a value of the range.</summary>
		private double ToPosition(long value) {
			// A zero or negative range puts every value at the left edge instead of dividing by
			// it.
			long length = RangeStop - RangeStart;
			if (length <= 0)
				return 0;
			// Example: range 0 to 100 and width 208 give a track of 200, so value 25 gives 200 *
			// 25 / 100 = 50; values outside the range are clamped to 0 or 200.
			return Math.Max(0, Math.Min(TrackWidth, TrackWidth * (value - RangeStart) / length));
		}

		/// <summary>The value of the range at a thumb's left edge.</summary>
		private long ToValue(double position) {
			if (TrackWidth <= 0)
				return RangeStart;
			// The inverse of ToPosition, cut toward zero by the cast: with the numbers above, 50
			// gives 25 and 51 gives (long)25.5 = 25.
			return RangeStart + (long)((RangeStop - RangeStart) * (position / TrackWidth));
		}

		private void OnStartThumbDragDelta(object sender, DragDeltaEventArgs e) {
			// The new value is the thumb's current left edge plus the drag's horizontal change;
			// the clamp keeps the start between RangeStart and the stop value.
			long value = ToValue(ToPosition(RangeStartSelected) + e.HorizontalChange);
			RangeStartSelected = Math.Max(RangeStart, Math.Min(RangeStopSelected, value));
		}

		private void OnStopThumbDragDelta(object sender, DragDeltaEventArgs e) {
			long value = ToValue(ToPosition(RangeStopSelected) + e.HorizontalChange);
			// Mirrors the start thumb: the stop value stays between the start value and RangeStop.
			RangeStopSelected = Math.Min(RangeStop, Math.Max(RangeStartSelected, value));
		}

		private void UpdatePositions() {
			double start = ToPosition(RangeStartSelected);
			double stop = ToPosition(RangeStopSelected);
			_track.Width = TrackWidth;
			// The track runs between the centres of the thumbs at either end, and the selection
			// bar between the two thumb centres; e.g. thumbs at 50 and 150 give a bar at 54 that
			// is 100 wide.
			SetLeft(_track, ThumbWidth / 2);
			SetLeft(_startThumb, start);
			SetLeft(_stopThumb, stop);
			SetLeft(_selection, start + ThumbWidth / 2);
			_selection.Width = Math.Max(0, stop - start);
		}
	}
}
