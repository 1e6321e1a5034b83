using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;
using QuaneniaSoftware.Windows.Controls.Gauge.Primitives;

namespace QuaneniaSoftware.Windows.Controls.Gauge
{
	/// <summary>
	/// An editor component that displays a single circular custom tick mark.
	/// </summary>
	[DesignTimeVisible(false)]
	public class CircularTickMarkCustom : CircularTickMarkBase
	{

		/// <summary>Identifies the <see cref="Value"/> dependency property.</summary>
		public static readonly DependencyProperty ValueProperty = PointerBase.ValueProperty.AddOwner(typeof(CircularTickMarkCustom),
			new FrameworkPropertyMetadata(
				0.0,
				FrameworkPropertyMetadataOptions.AffectsRender));
		
		/// <summary>
		/// Returns an set of values that represent content provided by the component.
		/// </summary>
		/// <returns>A set of values.</returns>
		protected override DoubleCollection GetValues() {
			// Create the collection
			DoubleCollection values = new DoubleCollection();
			values.Add(this.Value);

			// Return the collection of values
			return values;
		}

		/// <summary>
		/// Gets or sets the value at which the tick mark is displayed.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
		public double Value {
			get { return (double)this.GetValue(ValueProperty); }
			set { this.SetValue(ValueProperty, value); }
		}
	}
}
