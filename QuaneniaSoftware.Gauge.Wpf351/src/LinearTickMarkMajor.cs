using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;
using QuaneniaSoftware.Windows.Controls.Gauge.Primitives;

namespace QuaneniaSoftware.Windows.Controls.Gauge
{
	/// <summary>
	/// Represents the major tick marks of a linear scale, one at each major interval.
	/// </summary>
	[DesignTimeVisible(false)]
	public class LinearTickMarkMajor : LinearTickMarkBase
	{
		/// <summary>
		/// The NaN default applies to this class only, and a change redraws the marks.
		/// </summary>
		public static readonly DependencyProperty EndValueProperty = RangeBase.EndValueProperty.AddOwner(typeof(LinearTickMarkMajor),
			new FrameworkPropertyMetadata(Double.NaN, FrameworkPropertyMetadataOptions.AffectsRender));
		/// <summary>
		/// This shares CircularTickMarkMajor's identifier, but the default of Always set here
		/// applies only to this class.
		/// </summary>
		public static readonly DependencyProperty MaximumTickVisibilityProperty = CircularTickMarkMajor.MaximumTickVisibilityProperty.AddOwner(typeof(LinearTickMarkMajor),
			new FrameworkPropertyMetadata(TickVisibility.Always, FrameworkPropertyMetadataOptions.AffectsRender));
		public static readonly DependencyProperty MinimumTickVisibilityProperty = CircularTickMarkMajor.MinimumTickVisibilityProperty.AddOwner(typeof(LinearTickMarkMajor),
			new FrameworkPropertyMetadata(TickVisibility.Always, FrameworkPropertyMetadataOptions.AffectsRender));
		/// <summary>
		/// Defaults to null for this class. LinearTickLabelMinor adds itself as owner of this same
		/// property.
		/// </summary>
		public static readonly DependencyProperty SkipValuesProperty = CircularTickMarkMajor.SkipValuesProperty.AddOwner(typeof(LinearTickMarkMajor),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
		public static readonly DependencyProperty StartValueProperty = RangeBase.StartValueProperty.AddOwner(typeof(LinearTickMarkMajor),
			new FrameworkPropertyMetadata(Double.NaN, FrameworkPropertyMetadataOptions.AffectsRender));

		public double EndValue {
			get { return (double)this.GetValue(EndValueProperty); }
			set { this.SetValue(EndValueProperty, value); }
		}

		protected override DoubleCollection GetValues() {
			// Passes the range, the skip list and both end visibilities. Any new input to the tick
			// positions has to be added here as well.
			return this.CalculateTickLocations(this.StartValue, this.EndValue, this.SkipValues, this.MaximumTickVisibility, this.MinimumTickVisibility);
		}

		public TickVisibility MaximumTickVisibility {
			get { return (TickVisibility)this.GetValue(MaximumTickVisibilityProperty); }
			set { this.SetValue(MaximumTickVisibilityProperty, value); }
		}

		public TickVisibility MinimumTickVisibility {
			get { return (TickVisibility)this.GetValue(MinimumTickVisibilityProperty); }
			set { this.SetValue(MinimumTickVisibilityProperty, value); }
		}

		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		public DoubleCollection SkipValues {
			get { return (DoubleCollection)this.GetValue(SkipValuesProperty); }
			set { this.SetValue(SkipValuesProperty, value); }
		}

		public double StartValue {
			get { return (double)this.GetValue(StartValueProperty); }
			set { this.SetValue(StartValueProperty, value); }
		}
	}
}
