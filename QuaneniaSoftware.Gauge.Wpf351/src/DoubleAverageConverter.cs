using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using QuaneniaSoftware.Windows.Data;

namespace QuaneniaSoftware.Windows.Controls.Gauge
{

	/// <summary>
	/// Converts incoming double values into the average of the values received.
	/// </summary>
	[ValueConversion(typeof(double), typeof(double))]
	public class DoubleAverageConverter : DependencyObject, IValueConverter
	{

		private double average = 0;
		private int count = 0;
		private Queue<double> items;
		
		/// <summary>Identifies the <see cref="ValueCount"/> dependency property.</summary>
		public static readonly DependencyProperty ValueCountProperty = DependencyProperty.Register("ValueCount", typeof(int), typeof(DoubleAverageConverter),
			new FrameworkPropertyMetadata(-1, new PropertyChangedCallback(ValueCount_Changed)), new ValidateValueCallback(ValueCount_Validate));
		
		private static void ValueCount_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			DoubleAverageConverter converter = (DoubleAverageConverter)d;
			if (converter.ValueCount == -1) {
				converter.items = null;
			} else {
				converter.average = 0;
				converter.count = 0;
			}
		}
		
		private static bool ValueCount_Validate(object value) {
			return ValidationHelper.ValidateInt32IsBetweenInclusive(value, -1, Int32.MaxValue);
		}
		
		/// <summary>
		/// Gets or sets the number of most recent values to average, or -1 to average all values received.
		/// </summary>
		public int ValueCount {
			get { return (int)GetValue(ValueCountProperty); }
			set { SetValue(ValueCountProperty, value); }
		}
		
		/// <summary>
		/// Adds a value and returns the current average.
		/// </summary>
		/// <param name="value">The value produced by the binding source.</param>
		/// <param name="targetType">The type of the binding target property.</param>
		/// <param name="parameter">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			if (!(value is double))
				throw new ArgumentException("Cannot receive values of this type.");
			
			if (this.ValueCount == -1) {
				if (this.count++ == 0)
					this.average = (double)value;
				else
					this.average += (((double)value - this.average) / (double)this.count);
				return this.average;
			}
			
			if (this.items == null)
				this.items = new Queue<double>(this.ValueCount);

			this.items.Enqueue((double)value);

			while (this.items.Count > this.ValueCount)
				this.items.Dequeue(); 
			
			if (this.items.Count == 0)
				return 0.0;
			
			double result = 0;
			foreach (double item in this.items)
				result += item;
			
			return result / this.items.Count;
		}
		
		/// <summary>
		/// Converting back is not supported.
		/// </summary>
		/// <param name="value">The value that is produced by the binding target.</param>
		/// <param name="targetType">The type to convert to.</param>
		/// <param name="parameter">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
