using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;
using QuaneniaSoftware.Windows.Controls.Gauge.Primitives;
using QuaneniaSoftware.Windows;

namespace QuaneniaSoftware.Windows.Controls.Gauge
{

	/// <summary>
	/// An editor component that displays a circular major tick set.
	/// </summary>
	[DesignTimeVisible(false)]
	public class CircularTickMarkMajor : CircularTickMarkBase
	{

		/// <summary>Identifies the <see cref="EndValue"/> dependency property.</summary>
		public static readonly DependencyProperty EndValueProperty = RangeBase.EndValueProperty.AddOwner(
			typeof(CircularTickMarkMajor),
			new FrameworkPropertyMetadata(
				Double.NaN,
				FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>Identifies the <see cref="MaximumTickVisibility"/> dependency property.</summary>
		public static readonly DependencyProperty MaximumTickVisibilityProperty = DependencyProperty.Register("MaximumTickVisibility",
			typeof(TickVisibility), typeof(CircularTickMarkMajor), 
			new FrameworkPropertyMetadata(
				TickVisibility.Always, 
				FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>Identifies the <see cref="MinimumTickVisibility"/> dependency property.</summary>
		public static readonly DependencyProperty MinimumTickVisibilityProperty = DependencyProperty.Register("MinimumTickVisibility",
			typeof(TickVisibility), typeof(CircularTickMarkMajor), 
			new FrameworkPropertyMetadata(
				TickVisibility.Always, 
				FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>Identifies the <see cref="SkipValues"/> dependency property.</summary>
		public static readonly DependencyProperty SkipValuesProperty = DependencyProperty.Register("SkipValues",
			typeof(DoubleCollection), typeof(CircularTickMarkMajor),
			new FrameworkPropertyMetadata(
				null,
				FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>Identifies the <see cref="StartValue"/> dependency property.</summary>
		public static readonly DependencyProperty StartValueProperty = RangeBase.StartValueProperty.AddOwner(
			typeof(CircularTickMarkMajor),
			new FrameworkPropertyMetadata(
				Double.NaN,
				FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>
		/// Initializes the <see cref="CircularTickMarkMajor"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
		static CircularTickMarkMajor() {
			// Modify dependency property metadata
			TickMarkAscentProperty.OverrideMetadata(typeof(CircularTickMarkMajor),
				new FrameworkPropertyMetadata(
					Unit.Pixel(3),
					FrameworkPropertyMetadataOptions.AffectsRender));

			// Modify dependency property metadata
			TickMarkExtentProperty.OverrideMetadata(typeof(CircularTickMarkMajor),
				new FrameworkPropertyMetadata(
					Unit.Pixel(8),
					FrameworkPropertyMetadataOptions.AffectsRender));
		}
		
		/// <summary>
		/// Gets or sets the end value of the ticks' span.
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
			// Return the collection of values
			return CalculateTicks(this.StartValue, this.EndValue, this.SkipValues, this.MaximumTickVisibility, this.MinimumTickVisibility);
		}

		/// <summary>
		/// Gets or sets the visibility of the maximum tick.
		/// </summary>
		public TickVisibility MaximumTickVisibility {
			get { return (TickVisibility)this.GetValue(MaximumTickVisibilityProperty); }
			set { this.SetValue(MaximumTickVisibilityProperty, value); }
		}

		/// <summary>
		/// Gets or sets the visibility of the minimum tick.
		/// </summary>
		public TickVisibility MinimumTickVisibility {
			get { return (TickVisibility)this.GetValue(MinimumTickVisibilityProperty); }
			set { this.SetValue(MinimumTickVisibilityProperty, value); }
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
		/// Gets or sets the start value of the ticks' span.
		/// </summary>
		public double StartValue {
			get { return (double)this.GetValue(StartValueProperty); }
			set { this.SetValue(StartValueProperty, value); }
		}
	}
}
