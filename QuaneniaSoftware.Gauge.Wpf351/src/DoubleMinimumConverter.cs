namespace QuaneniaSoftware.Windows.Controls.Gauge {
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;

	///////////////////////////////////////////////////////////////////////////////////////////////
	/// <include file='Gauge.doc.xml' path='//Type[@name="DoubleMinimumConverter"]/*' />
	[ValueConversion(typeof(double), typeof(double))]
	public class DoubleMinimumConverter : DependencyObject, IValueConverter {
		
		public static readonly DependencyProperty ValueCountProperty = DoubleAverageConverter.ValueCountProperty.AddOwner(typeof(DoubleMinimumConverter), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnValueCountPropertyChanged)));
		
		private double minimumValue = double.MaxValue;
		private Queue<double> queuedValues;

		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <include file='Gauge.doc.xml' path='//ConstructorSet[@name="QuaneniaSoftware.Windows.Controls.Gauge.DoubleMinimumConverter"]/*' />
		public DoubleMinimumConverter() {
		}
		
		/// <summary>
		/// Occurs when the <see cref="ValueCount"/> property value is changed.
		/// </summary>
		/// <param name="obj">The <see cref="DependencyObject"/> whose property is changed.</param>
		/// <param name="e">A <see cref="DependencyPropertyChangedEventArgs"/> that contains the event data.</param>
		private static void OnValueCountPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e) {
			DoubleMinimumConverter converter = (DoubleMinimumConverter) obj;
			if (converter.ValueCount == -1)
				converter.queuedValues = null;
			else
				converter.minimumValue = double.MaxValue;
		}
		
		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <include file='Gauge.doc.xml' path='//DependencyProperty[@name="ValueCount"]/*' />
		public int ValueCount {
			get { return (int) GetValue(ValueCountProperty); }
			set { SetValue(ValueCountProperty, value); }
		}

		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Converts a value. 
		/// </summary>
		/// <param name="value">The value produced by the binding source.</param>
		/// <param name="targetType">The type of the binding target property.</param>
		/// <param name="parameter">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>
		/// A converted value. If the method returns null, the valid null value is used.
		/// </returns>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			if (value is double) {
				if (ValueCount == -1) {
					minimumValue = Math.Min((double) value, minimumValue);
					return minimumValue;
				}
				if (queuedValues == null) queuedValues = new Queue<double>(ValueCount);
				queuedValues.Enqueue((double) value);
				while (queuedValues.Count > ValueCount) queuedValues.Dequeue();
				if (queuedValues.Count == 0) {
					return 0d;
				}
				else {
					double returnValue = double.MaxValue;
					foreach (double doubleValue in queuedValues) {
						returnValue = Math.Min(doubleValue, returnValue);
					}
					return returnValue;
				}
			}
			throw new ArgumentException("This converter only supports Double value conversion");
		}
		
		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Converts a value. 
		/// </summary>
		/// <param name="value">The value that is produced by the binding target.</param>
		/// <param name="targetType">The type to convert to.</param>
		/// <param name="parameter">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>
		/// A converted value. If the method returns null, the valid null value is used.
		/// </returns>
		/// <remarks>This method is not supported.</remarks>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
