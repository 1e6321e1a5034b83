/*
 * Keeps the scale, reading, unit and severity of a gauge that shows one element, and raises
 * PropertyChanged so bound views refresh. Adding an element makes it the current element before
 * its data is loaded. Data-result updates for that element copy the scaled average, unit and
 * severity, then recompute the scale. The DisplayValue and Unit setters check the current element,
 * so a reading from an element without valid data is replaced by an empty value or a placeholder.
 * UpdateTicksetProperties works on the _maximum field and raises the Maximum change only once, at
 * the end.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy.Elements;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types;
using Zalvarex.ControlCenter.Client.Utility;
using Severity = Zalvarex.ControlCenter.Client.Utility.Severity;
using Zalvarex.ControlCenter.Services.Logger;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.AnalyseControlStrategy
{
	public class AnalyseControlGaugeBase : AnalyseControlBase, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		private double _maximum = 100;
		private double _majorInterval = 20;
		private double _minorInterval = 5;
		private double _minimum;
		/// <summary>
		/// Nullable, so a gauge whose element has no valid data can show no value at all rather
		/// than zero.
		/// </summary>
		private double? _displayValue;
		private string _unit;
		private Severity _elementSeverity = new Severity();


		public AnalyseControlGaugeBase()
		{
		}

		public AnalyseControlGaugeBase(AnalyseMode analyseMode, WidgetManager widgetManager,
			AnalyseControlType analyseControlType)
			: base(analyseMode, widgetManager, analyseControlType)
		{
		}

		public double Minimum
		{
			get { return _minimum; }
			set
			{
				_minimum = value;
				OnPropertyChanged("Minimum");
			}
		}

		public double Maximum
		{
			get { return _maximum; }
			set
			{
				_maximum = value;
				OnPropertyChanged("Maximum");
			}
		}

		public double MajorInterval
		{
			get { return _majorInterval; }
			set
			{
				_majorInterval = value;
				OnPropertyChanged("MajorInterval");
			}
		}

		public double MinorInterval
		{
			get { return _minorInterval; }
			set
			{
				_minorInterval = value;
				OnPropertyChanged("MinorInterval");
			}
		}

		public double? DisplayValue
		{
			get { return _displayValue; }
			set
			{
				// With no current element any value is stored as given. With a current element
				// lacking valid data the incoming value is dropped and null is stored.
				if (_currentElement == null)
				{
					_displayValue = value;
				}
				else if (_currentElement.DataResult.HasValidData)
				{
					_displayValue = value;
				}
				else
				{
					_displayValue = default(double?);
				}
				OnPropertyChanged("DisplayValue");
			}
		}

		public string Unit
		{
			get { return _unit; }
			set
			{
				if (_currentElement == null)
				{
					_unit = value;
				}
				else if (_currentElement.DataResult.HasValidData)
				{
					_unit = value;
				}
				else
				{
					// Placeholder text shown instead of a unit while the current element has no
					// valid data.
					_unit = "- - - ";
				}
				OnPropertyChanged("Unit");
			}
		}

		public Severity ElementSeverity
		{
			get { return _elementSeverity; }
			set
			{
				_elementSeverity = value;
				OnPropertyChanged("ElementSeverity");
			}
		}

		#region AnalyseControlBase Members

		/// <summary>
		/// Returns false without touching the gauge when the base rejects the change; otherwise the
		/// scale and severity are refreshed from the element.
		/// </summary>
		public override bool HandleElementInfoChanged(IElement element)
		{
			if (!base.HandleElementInfoChanged(element))
				return false;
			UpdateTicksetProperties(element);
			ElementSeverity = element.Severity;
			return true;
		}

		public override bool AddElement(IElement element)
		{
			if (!base.AddElement(element)) return false;
			// Set before UpdateData so that the DisplayValue and Unit setters judge validity
			// against this element.
			_currentElement = element;
   
			if (element != null)
			{
				UpdateData(element);
			}
			return true;
		}

		public override bool RemoveElement(IElementBasics elementBasics)
		{
			if (!base.RemoveElement(elementBasics))
				return false;
			// Cleared first so the Unit setter below takes its null-element branch and stores an
			// empty string rather than the placeholder.
			_currentElement = null;
			Unit = string.Empty; //Clear unit as well
			return true;
		}

		protected override bool UpdateDataResultRelatedProperties(IElement element)
		{
			if (!base.UpdateDataResultRelatedProperties(element))
				return false;

			// Only the current element may drive the gauge; updates for any other element are
			// logged and rejected.
			if (element != _currentElement)
			{
				Logger.Instance.Warning(Priority.Medium, "Element data updated, but element is not the current element");
				return false;
			}
			// Without a data result the previous value and unit stay on the gauge; severity and
			// scale are still refreshed.
			if (element.DataResult != null)
			{
				DisplayValue = element.DataResult.ScaledAverage;
				Unit = element.DataResult.ScaledUnit;
			}
			ElementSeverity = element.Severity;
			UpdateTicksetProperties(element);
			return true;
		}

		internal void OnPropertyChanged(string propertyName)
		{
         if(PropertyChanged != null)
			   PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Updates the properties in order to correctly format the gauge's ticksets
		/// </summary>
		/// <param name="element"></param>
		protected void UpdateTicksetProperties(IElement element)
		{
			if (element == null || element.DataResult == null)
				return;
			// Example: ScaledMaxValue 237 gives Ceiling(2.37) * 100 = 300, so MajorInterval is 60
			// and MinorInterval 15. Zero or negative maxima fall back to 100.
			_maximum = element.DataResult.ScaledMaxValue;
			if (_maximum > 0)
			{
				//Always round values up
				_maximum = System.Math.Ceiling(element.DataResult.ScaledMaxValue / 100) * 100;
			}
			else
			{  
				_maximum = 100;				
			}

			// Open-ended ranges adjust the scale: a range starting at double.MinValue pins Minimum
			// to 0, and one ending at double.MaxValue replaces the rounded maximum. If several
			// ranges match, the last one wins.
			foreach (ElementStrategy.Elements.Range range in element.ElementInfo.ScaledRanges)
			{
				if (range.Start == double.MinValue)
				{
					Minimum = 0;
				}
				else if (range.End == double.MaxValue)
				{
					if (element.ElementInfo.Basics.CounterType == "%")
					{
						_maximum = 100;
					}
					else
					{
						//Scale by 10%
						_maximum = element.DataResult.ScaledMaxValue*1.1;
					}
				}
			}
			MajorInterval = RoundInterval(_maximum/5);
			MinorInterval = RoundInterval(MajorInterval/4);
			Maximum = _maximum;
		}

		/// <summary>
		/// Rounds to a whole number unless that would give 0; for example 0.3 rounds to 0, so 0.3
		/// is kept and tick spacing does not collapse to zero.
		/// </summary>
		private static double RoundInterval(double interval)
		{
			double rounded = System.Math.Round(interval);
			return rounded > 0 ? rounded : interval;
		}

		/// <summary>
		/// Restores the default scale of 0 to 100 with major ticks every 20 and minor ticks every
		/// 5, and an empty reading.
		/// </summary>
		protected void ResetGaugeProperties()
		{
			Minimum = 0;
			Maximum = 100;
			MajorInterval = System.Math.Round(Maximum/5);
			MinorInterval = System.Math.Round(MajorInterval/4);
			DisplayValue = 0;
		    Unit = string.Empty;
			ElementSeverity = new Severity();
		}

		public override void ApplyPreviewData()
		{
			base.ApplyPreviewData();
		}

		public override SolidColorBrush GetElementColor(string elementBasicsKey)
		{
         // While an element is shown, its severity background is returned whatever key is passed.
         if (_currentElement != null)
         {
            return _currentElement.Severity.Background;
         }
         return base.GetElementColor(elementBasicsKey);
		}
		#endregion
	}
}
