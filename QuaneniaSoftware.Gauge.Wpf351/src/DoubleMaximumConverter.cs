namespace QuaneniaSoftware.Windows.Controls.Gauge {
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;

	///////////////////////////////////////////////////////////////////////////////////////////////
	/// <include file='Gauge.doc.xml' path='//Type[@name="DoubleMaximumConverter"]/*' />
	[ValueConversion(typeof(double), typeof(double))]
	public class DoubleMaximumConverter : DependencyObject, IValueConverter {
		
		public static readonly DependencyProperty ValueCountProperty = DoubleAverageConverter.ValueCountProperty.AddOwner(typeof(DoubleMaximumConverter), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnValueCountPropertyChanged)));
		
		private double maximumValue = double.MinValue;
		private Queue<double> queuedValues;

		///////////////////////////////////////////////////////////////////////////////////////////////
		/// <include file='Gauge.doc.xml' path='//ConstructorSet[@name="QuaneniaSoftware.Windows.Controls.Gauge.DoubleMaximumConverter"]/*' />
		public DoubleMaximumConverter() {
		}
		
		/// <summary>
		/// Occurs when the <see cref="ValueCount"/> property value is changed.
		/// </summary>
		/// <param name="obj">The <see cref="DependencyObject"/> whose property is changed.</param>
		/// <param name="e">A <see cref="DependencyPropertyChangedEventArgs"/> that contains the event data.</param>
		private static void OnValueCountPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e) {
			DoubleMaximumConverter converter = (DoubleMaximumConverter) obj;
			if (converter.ValueCount == -1)
				converter.queuedValues = null;
			else
				converter.maximumValue = double.MinValue;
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
					maximumValue = Math.Max((double) value, maximumValue);
					return maximumValue;
				}
				if (queuedValues == null) queuedValues = new Queue<double>(ValueCount);
				queuedValues.Enqueue((double) value);
				while (queuedValues.Count > ValueCount) queuedValues.Dequeue();
				if (queuedValues.Count == 0) {
					return 0d;
				}
				else {
					double returnValue = double.MinValue;
					foreach (double doubleValue in queuedValues) {
						returnValue = Math.Max(doubleValue, returnValue);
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
