using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.Gauge {
	/// <summary>
	/// Represents a custom label placed at an arbitrary value on a linear gauge scale.
	/// </summary>
	[System.ComponentModel.DesignTimeVisible(false)]
	public class LinearTickLabelCustom : QuaneniaSoftware.Windows.Controls.Gauge.Primitives.LinearTickLabelBase {

		/// <summary>
		/// Identifies the <see cref="Text"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TextProperty = TextBlock.TextProperty.AddOwner(typeof(LinearTickLabelCustom), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
		/// <summary>
		/// Identifies the <see cref="Value"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueProperty = QuaneniaSoftware.Windows.Controls.Gauge.Primitives.PointerBase.ValueProperty.AddOwner(typeof(LinearTickLabelCustom), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>
		/// Gets the values for the tick marks.
		/// </summary>
		/// <returns>The values for the tick marks.</returns>
		protected override System.Windows.Media.DoubleCollection GetValues() {
			DoubleCollection doubleCollection = new DoubleCollection();
			doubleCollection.Add(this.Value);
			return doubleCollection;
		}

		/// <summary>
		/// Gets the label text for the specified value.
		/// </summary>
		/// <param name="value">The value for which to get label text.</param>
		/// <returns>The label text for the <paramref name="value"/>.</returns>
		protected override string GetValueText(double value) {
			string text = this.Text;
			if (text != null)
				if (value == this.Value)
					return text;
			return base.GetValueText(value);
		}

		/// <summary>
		/// Gets or sets the text to display.
		/// </summary>
		/// <value>The text to display.</value>
		[System.Windows.Localizability(System.Windows.LocalizationCategory.Title)]
		public string Text {
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}

		/// <summary>
		/// Gets or sets a value.
		/// </summary>
		/// <value>A value.</value>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
		public double Value {
			get { return (double)GetValue(ValueProperty); }
			set { SetValue(ValueProperty, value); }
		}
	}

}
