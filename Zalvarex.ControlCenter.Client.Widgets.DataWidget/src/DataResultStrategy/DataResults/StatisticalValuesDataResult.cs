using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Zalvarex.ControlCenter.Client.Components.IF;
using Zalvarex.ControlCenter.Client.Model.StatisticalValueServiceReference;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Constants;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Utilities;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.DataResultStrategy.DataResults
{
	/// <summary>
	/// The statistical values of one counter over the requested time range, plain or grouped by
	/// interval, as they arrive from the service. Error values are counted but neither averaged nor
	/// drawn; the scaled members divide by the unit divisor of the counter type.
	/// </summary>
	public class StatisticalValuesDataResult : IDataResult
	{
		private const int BYTE_STEP = 1024;

		private readonly bool _grouped;
		private readonly bool _fullResult;
		private readonly InteractionMode _interactionMode;
		private readonly TimeZoneInfo _timeZoneInfo;
		private readonly List<StatisticalValue> _values = new List<StatisticalValue>();
		private readonly List<StatisticalValueGrouped> _groupedValues = new List<StatisticalValueGrouped>();

		private string _unitType = string.Empty;
		private int _unitDivisor = 1;
		private string _scaledUnit = string.Empty;
		private IEnumerable _scaledDataCollection;

		public StatisticalValuesDataResult(bool grouped, bool fullResult, InteractionMode interactionMode, TimeZoneInfo timeZoneInfo)
		{
			_grouped = grouped;
			_fullResult = fullResult;
			_interactionMode = interactionMode;
			_timeZoneInfo = timeZoneInfo;
			State = DataResultState.Requested;
			UpdateUnitDependentProperties();
		}

		/// <summary>
		/// Picks the unit for the largest value: counters whose type holds the capacity marker are
		/// bytes and step up by 1024 (B, KB, MB, GB); percent and time counters keep their values
		/// in % and ms; any other type has no unit. The divisor is an int, so bytes stop at GB.
		/// </summary>
		public static int GetUnitDivisor(double value, string counterType, out string scaleUnit)
		{
			counterType = counterType ?? string.Empty;
			if (counterType.Contains(Const.COUNTER_TYPE_CAPACITY))
			{
				string[] units = { Const.COUNTER_UNIT_BYTE, Const.COUNTER_UNIT_KILOBYTE, Const.COUNTER_UNIT_MEGABYTE, Const.COUNTER_UNIT_GIGABYTE };
				int divisor = 1;
				int step = 0;
				while (step < units.Length - 1 && Math.Abs(value) >= (double)divisor * BYTE_STEP)
				{
					divisor *= BYTE_STEP;
					step++;
				}
				scaleUnit = units[step];
				return divisor;
			}

			if (counterType == Const.COUNTER_TYPE_PERCENT)
			{
				scaleUnit = Const.COUNTER_UNIT_PERCENT;
			}
			else if (counterType == Const.COUNTER_TYPE_TIME)
			{
				scaleUnit = Const.COUNTER_UNIT_MS;
			}
			else
			{
				scaleUnit = string.Empty;
			}
			return 1;
		}

		/// <summary>
		/// Adds the values of a plain result; with a time zone, UTC time stamps are moved into it so
		/// that they match the chart's time axis.
		/// </summary>
		public void AddValues(IEnumerable<StatisticalValue> values)
		{
			if (values == null)
				return;
			foreach (StatisticalValue value in values)
			{
				DateTime timeStamp = value.TimeStamp;
				if (_timeZoneInfo != null && timeStamp.Kind == DateTimeKind.Utc)
				{
					timeStamp = TimeZoneInfo.ConvertTimeFromUtc(timeStamp, _timeZoneInfo);
				}
				_values.Add(new StatisticalValue { TimeStamp = timeStamp, Value = value.Value, IsError = value.IsError });
			}
		}

		public void AddValues(IEnumerable<StatisticalValueGrouped> values)
		{
			if (values != null)
				_groupedValues.AddRange(values);
		}

		#region IDataResult Members

		public List<int> ErrorIndices
		{
			get
			{
				List<int> indices = new List<int>();
				for (int i = 0; i < Count; i++)
				{
					if (IsError(i))
						indices.Add(i);
				}
				return indices;
			}
		}

		public bool HasValidData
		{
			get { return CountValid > 0; }
		}

		/// <summary>
		/// True once values have arrived and no problem was reported.
		/// </summary>
		public bool IsValid
		{
			get { return State == DataResultState.Partial || State == DataResultState.Complete; }
		}

		public bool IsFullResult
		{
			get { return _fullResult; }
		}

		public WidgetMessage WidgetMessage { get; set; }

		public InteractionMode InteractionMode
		{
			get { return _interactionMode; }
		}

		public string UnitType
		{
			set { _unitType = value; }
		}

		public int UnitDivisor
		{
			get { return _unitDivisor; }
		}

		public string ScaledUnit
		{
			get { return _scaledUnit; }
		}

		public double MaxValue
		{
			get { return HasValidData ? ValidValues.Max() : 0; }
		}

		public double ScaledMaxValue
		{
			get { return MaxValue / _unitDivisor; }
		}

		public double Average
		{
			get { return HasValidData ? ValidValues.Average() : 0; }
		}

		public double ScaledAverage
		{
			get { return Average / _unitDivisor; }
		}

		public double ScaledSum
		{
			get { return ValidValues.Sum() / _unitDivisor; }
		}

		/// <summary>
		/// The valid values divided by the unit divisor, as new items of the service's types.
		/// </summary>
		public IEnumerable ScaledDataCollection
		{
			get { return _scaledDataCollection; }
		}

		public DataResultState State { get; set; }

		public string BindingPathX
		{
			get { return _grouped ? string.Empty : "TimeStamp"; }
		}

		public string BindingPath
		{
			get { return "Value"; }
		}

		public bool ClearDataResult()
		{
			_values.Clear();
			_groupedValues.Clear();
			State = DataResultState.Requested;
			UpdateUnitDependentProperties();
			return true;
		}

		public int CountValid
		{
			get { return Count - CountError; }
		}

		public int CountError
		{
			get { return _grouped ? _groupedValues.Count(v => v.IsError) : _values.Count(v => v.IsError); }
		}

		public int Count
		{
			get { return _grouped ? _groupedValues.Count : _values.Count; }
		}

		public void UpdateUnitDependentProperties()
		{
			_unitDivisor = GetUnitDivisor(MaxValue, _unitType, out _scaledUnit);
			if (_grouped)
			{
				_scaledDataCollection = _groupedValues.Where(v => !v.IsError)
					.Select(v => new StatisticalValueGrouped { StartInterval = v.StartInterval, EndInterval = v.EndInterval, Value = v.Value / _unitDivisor })
					.ToList();
			}
			else
			{
				_scaledDataCollection = _values.Where(v => !v.IsError)
					.Select(v => new StatisticalValue { TimeStamp = v.TimeStamp, Value = v.Value / _unitDivisor })
					.ToList();
			}
		}

		/// <summary>
		/// The label of the index-th drawn value: the start of its interval, or its time stamp.
		/// </summary>
		public string XLabel(int index)
		{
			if (_grouped)
			{
				List<StatisticalValueGrouped> grouped = (List<StatisticalValueGrouped>)_scaledDataCollection;
				return index >= 0 && index < grouped.Count ? grouped[index].StartInterval.ToString("g", CultureInfo.CurrentCulture) : string.Empty;
			}
			List<StatisticalValue> values = (List<StatisticalValue>)_scaledDataCollection;
			return index >= 0 && index < values.Count ? values[index].TimeStamp.ToString("g", CultureInfo.CurrentCulture) : string.Empty;
		}

		#endregion

		private IEnumerable<double> ValidValues
		{
			get
			{
				return _grouped ? _groupedValues.Where(v => !v.IsError).Select(v => v.Value) : _values.Where(v => !v.IsError).Select(v => v.Value);
			}
		}

		private bool IsError(int index)
		{
			return _grouped ? _groupedValues[index].IsError : _values[index].IsError;
		}
	}
}
