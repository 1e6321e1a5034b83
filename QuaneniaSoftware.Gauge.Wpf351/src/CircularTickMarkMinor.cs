using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;
using QuaneniaSoftware.Windows;
using QuaneniaSoftware.Windows.Controls.Gauge.Primitives;

namespace QuaneniaSoftware.Windows.Controls.Gauge
{

	/// <summary>
	/// An editor component that displays a circular minor tick set.
	/// </summary>
	[DesignTimeVisible(false)]
	public class CircularTickMarkMinor : CircularTickMarkBase
	{

		/// <summary>Identifies the <see cref="EndValue"/> dependency property.</summary>
		public static readonly DependencyProperty EndValueProperty = RangeBase.EndValueProperty.AddOwner(
			typeof(CircularTickMarkMinor),
			new FrameworkPropertyMetadata(
				Double.NaN,
				FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>Identifies the <see cref="SkipValues"/> dependency property.</summary>
		public static readonly DependencyProperty SkipValuesProperty = CircularTickMarkMajor.SkipValuesProperty.AddOwner(
			typeof(CircularTickMarkMinor), 
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>Identifies the <see cref="StartValue"/> dependency property.</summary>
		public static readonly DependencyProperty StartValueProperty = RangeBase.StartValueProperty.AddOwner(
			typeof(CircularTickMarkMinor),
			new FrameworkPropertyMetadata(
				Double.NaN,
				FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>
		/// Initializes the <see cref="CircularTickMarkMinor"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
		static CircularTickMarkMinor() {
			// Modify dependency property metadata
			TickMarkAscentProperty.OverrideMetadata(typeof(CircularTickMarkMinor),
				new FrameworkPropertyMetadata(
					Unit.Pixel(2),
					FrameworkPropertyMetadataOptions.AffectsRender));

			// Modify dependency property metadata
			TickMarkExtentProperty.OverrideMetadata(typeof(CircularTickMarkMinor),
				new FrameworkPropertyMetadata(
					Unit.Pixel(4),
					FrameworkPropertyMetadataOptions.AffectsRender));
		}
		
		/// <summary>
		/// Gets or sets the end value of the Ticks range's span.
		/// </summary>
		public double EndValue {
			get { return (double)this.GetValue(EndValueProperty); }
			set { this.SetValue(EndValueProperty, value); }
		}

		/// <summary>
		/// Returns an set of values that represent content provided by the component.
		/// </summary>
		/// <returns>A set of values.</returns>
		protected override DoubleCollection GetValues() {
			return CalculateTicks(StartValue, EndValue, SkipValues);
		}

		/// <summary>
		/// Gets or sets the collection of values to skip.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		public DoubleCollection SkipValues {
			get { return (DoubleCollection)this.GetValue(SkipValuesProperty); }
			set { this.SetValue(SkipValuesProperty, value); }
		}
		
		/// <summary>
		/// Gets or sets the start value of the Ticks range's span.
		/// </summary>
		public double StartValue {
			get { return (double)this.GetValue(StartValueProperty); }
			set { this.SetValue(StartValueProperty, value); }
		}
	}
}
