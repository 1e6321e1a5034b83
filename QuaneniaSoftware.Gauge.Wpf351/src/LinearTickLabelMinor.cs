/*
 * Supplies the values for a linear scale's minor tick labels from a start value, an end value and
 * a collection of values to skip. The three dependency properties reuse the identifiers of
 * RangeBase and LinearTickMarkMajor through AddOwner, with AffectsRender so that any change
 * redraws the labels. GetValues hands their current values to the inherited
 * CalculateTickLocations.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;
using QuaneniaSoftware.Windows.Controls.Gauge.Primitives;

namespace QuaneniaSoftware.Windows.Controls.Gauge
{
	/// <summary>
	/// Represents the labels of a linear scale at the minor intervals that no major interval covers.
	/// </summary>
	[DesignTimeVisible(false)]
	public class LinearTickLabelMinor : LinearTickLabelBase
	{
		/// <summary>
		/// Start and end default to NaN and SkipValues defaults to null; these defaults reach
		/// CalculateTickLocations unchanged when nothing is set.
		/// </summary>
		public static readonly DependencyProperty EndValueProperty = RangeBase.EndValueProperty.AddOwner(typeof(LinearTickLabelMinor),
			new FrameworkPropertyMetadata(Double.NaN, FrameworkPropertyMetadataOptions.AffectsRender));
		public static readonly DependencyProperty SkipValuesProperty = LinearTickMarkMajor.SkipValuesProperty.AddOwner(typeof(LinearTickLabelMinor),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
		public static readonly DependencyProperty StartValueProperty = RangeBase.StartValueProperty.AddOwner(typeof(LinearTickLabelMinor),
			new FrameworkPropertyMetadata(Double.NaN, FrameworkPropertyMetadataOptions.AffectsRender));

		public double EndValue {
			get { return (double)this.GetValue(EndValueProperty); }
			set { this.SetValue(EndValueProperty, value); }
		}

		/// <summary>
		/// All three properties are read at each call, so the result follows their latest values.
		/// </summary>
		protected override DoubleCollection GetValues() {
			return this.CalculateTickLocations(this.StartValue, this.EndValue, this.SkipValues);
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
