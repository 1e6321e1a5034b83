using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.Gauge {
	/// <summary>
	/// Represents labels placed at major tick intervals on a linear gauge scale.
	/// </summary>
	[System.ComponentModel.DesignTimeVisible(false)]
	public class LinearTickLabelMajor : QuaneniaSoftware.Windows.Controls.Gauge.Primitives.LinearTickLabelBase {

		/// <summary>
		/// Identifies the <see cref="EndValue"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty EndValueProperty = QuaneniaSoftware.Windows.Controls.Gauge.Primitives.RangeBase.EndValueProperty.AddOwner(typeof(LinearTickLabelMajor), new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.AffectsRender));
		/// <summary>
		/// Identifies the <see cref="MaximumTickVisibility"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MaximumTickVisibilityProperty = QuaneniaSoftware.Windows.Controls.Gauge.LinearTickMarkMajor.MaximumTickVisibilityProperty.AddOwner(typeof(LinearTickLabelMajor), new FrameworkPropertyMetadata(TickVisibility.Always, FrameworkPropertyMetadataOptions.AffectsRender));
		/// <summary>
		/// Identifies the <see cref="MinimumTickVisibility"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MinimumTickVisibilityProperty = QuaneniaSoftware.Windows.Controls.Gauge.LinearTickMarkMajor.MinimumTickVisibilityProperty.AddOwner(typeof(LinearTickLabelMajor), new FrameworkPropertyMetadata(TickVisibility.Always, FrameworkPropertyMetadataOptions.AffectsRender));
		/// <summary>
		/// Identifies the <see cref="SkipValues"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SkipValuesProperty = QuaneniaSoftware.Windows.Controls.Gauge.LinearTickMarkMajor.SkipValuesProperty.AddOwner(typeof(LinearTickLabelMajor), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
		/// <summary>
		/// Identifies the <see cref="StartValue"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty StartValueProperty = QuaneniaSoftware.Windows.Controls.Gauge.Primitives.RangeBase.StartValueProperty.AddOwner(typeof(LinearTickLabelMajor), new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>
		/// Gets or sets the value at which to end creating tick marks.
		/// </summary>
		/// <value>The value at which to end creating tick marks.</value>
		public double EndValue {
			get { return (double)GetValue(EndValueProperty); }
			set { SetValue(EndValueProperty, value); }
		}

		/// <summary>
		/// Gets the values for the tick marks.
		/// </summary>
		/// <returns>The values for the tick marks.</returns>
		protected override DoubleCollection GetValues() {
			return this.CalculateTickLocations(this.StartValue, this.EndValue, this.SkipValues, this.MaximumTickVisibility, this.MinimumTickVisibility);
		}

		/// <summary>
		/// Gets or sets whether the tick will be visible based on the maximum (EndValue) of the range element or a scale containing the marker.
		/// </summary>
		/// <value>An enumerated value determining when to show the tick, based on the maximum of the range element or scale containing the marker.</value>
		/// <remarks>
		/// This is inherited.
		/// </remarks>
		public TickVisibility MaximumTickVisibility {
			get { return (TickVisibility)GetValue(MaximumTickVisibilityProperty); }
			set { SetValue(MaximumTickVisibilityProperty, value); }
		}

		/// <summary>
		/// Gets or sets whether the tick will be visible based on the minimum (StartValue) of the range element or a scale containing the marker.
		/// </summary>
		/// <value>An enumerated value determining when to show the tick, based on the minimum of the range element or scale containing the marker.</value>
		/// <remarks>
		/// This is inherited.
		/// </remarks>
		public TickVisibility MinimumTickVisibility {
			get { return (TickVisibility)GetValue(MinimumTickVisibilityProperty); }
			set { SetValue(MinimumTickVisibilityProperty, value); }
		}

		/// <summary>
		/// Gets or sets the tick value to skip.
		/// </summary>
		/// <value>The tick value to skip.</value>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		public DoubleCollection SkipValues {
			get { return (DoubleCollection)GetValue(SkipValuesProperty); }
			set { SetValue(SkipValuesProperty, value); }
		}

		/// <summary>
		/// Gets or sets the value at which to start creating tick marks.
		/// </summary>
		/// <value>The value at which to start creating tick marks.</value>
		public double StartValue {
			get { return (double)GetValue(StartValueProperty); }
			set { SetValue(StartValueProperty, value); }
		}
	}

}
