using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using Zalvarex.ControlCenter.Client.Components.IF;
using Zalvarex.ControlCenter.Client.Model;
using Zalvarex.ControlCenter.Client.Model.StatisticalValueServiceReference;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.AnalyseControlStrategy;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Constants;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.DataResultStrategy;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.DataResultStrategy.DataResults;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy.Elements;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Utilities;
using Zalvarex.ControlCenter.Services.Logger;
using Zalvarex.ControlCenter.SharedData;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget
{
	/// <summary>
	/// Holds the elements of one widget and the analyse control that draws them. It asks the
	/// statistical value service for the values of the widget's time range, one request id per
	/// request, and hands each arriving result to its element and then to the control.
	/// </summary>
	public class WidgetManager : IStatisticalValueServiceObserver
	{
		private readonly WidgetConfiguration _widget;
		private readonly Dictionary<string, IElement> _elementDict = new Dictionary<string, IElement>();
		private readonly Dictionary<IElement, StatisticalValuesDataResult> _pendingResults = new Dictionary<IElement, StatisticalValuesDataResult>();
		private IAnalyseControl _currentAnalyseControl;
		private Guid _requestGuid = Guid.Empty;

		public WidgetManager(WidgetConfiguration widget)
		{
			_widget = widget;
		}

		public InteractionMode InteractionMode
		{
			get { return _widget.InteractionMode; }
		}

		public Timerange Timerange
		{
			get { return _widget.Timerange; }
		}

		/// <summary>
		/// The active title pattern, with which the controls name their series.
		/// </summary>
		public string ElementNamePattern
		{
			get { return _widget.ElementNamePattern; }
		}

		/// <summary>
		/// The elements by their basics key.
		/// </summary>
		public Dictionary<string, IElement> ElementDict
		{
			get { return _elementDict; }
		}

		/// <summary>
		/// Setting a control hands it every element; the previous control is emptied and destroyed.
		/// </summary>
		public IAnalyseControl CurrentAnalyseControl
		{
			get { return _currentAnalyseControl; }
			set
			{
				if (_currentAnalyseControl != null)
				{
					_currentAnalyseControl.RemoveAllElements();
					_currentAnalyseControl.Destroy();
				}
				_currentAnalyseControl = value;
				if (_currentAnalyseControl != null)
				{
					foreach (IElement element in _elementDict.Values)
					{
						_currentAnalyseControl.AddElement(element);
					}
				}
			}
		}

		public bool IsRequestPending
		{
			get { return _pendingResults.Values.Any(result => result.State == DataResultState.Requested); }
		}

		public void NotifyZoomChanged(DateTime minUtc, DateTime maxUtc)
		{
			_widget.RaiseZoomChanged(new Zoom(minUtc, maxUtc));
		}

		/// <summary>
		/// Adds an element for the basics, or returns the one already held under their key. A control
		/// that shows one element only gives up its present elements first. The element then looks
		/// itself up in the service tree; its values are asked for once it is found.
		/// </summary>
		public IElement AddElement(IElementBasics basics)
		{
			string key = basics.BuildBasicsKey();
			if (_elementDict.ContainsKey(key))
			{
				return _elementDict[key];
			}

			if (_currentAnalyseControl != null && !_currentAnalyseControl.SupportMultipleElements)
			{
				RemoveAllElements();
			}

			PollDefinitionElement element = new PollDefinitionElement(_widget, basics);
			element.ElementInfoDetectionCompleted += OnElementInfoDetectionCompleted;
			element.ElementInfoChanged += OnElementInfoChanged;
			element.ElementProblemOccurred += OnElementProblemOccurred;
			_elementDict[key] = element;

			if (_currentAnalyseControl != null)
			{
				_currentAnalyseControl.AddElement(element);
			}

			element.StartElementInfoDetection();
			_widget.OnElementsChanged();
			return element;
		}

		public void RemoveElement(IElementBasics basics)
		{
			string key = basics.BuildBasicsKey();
			IElement element;
			if (!_elementDict.TryGetValue(key, out element))
			{
				return;
			}

			if (_currentAnalyseControl != null)
			{
				_currentAnalyseControl.RemoveElement(basics);
			}
			DestroyElement(element);
			_elementDict.Remove(key);
			_widget.OnElementsChanged();
		}

		public void RemoveAllElements()
		{
			if (_currentAnalyseControl != null)
			{
				_currentAnalyseControl.RemoveAllElements();
			}
			foreach (IElement element in _elementDict.Values)
			{
				DestroyElement(element);
			}
			_elementDict.Clear();
			_widget.OnElementsChanged();
		}

		/// <summary>
		/// Asks for the values of all found elements over the widget's time range: grouped values
		/// for a control that shows grouped collections, plain values otherwise. Results of an
		/// earlier request are no longer taken.
		/// </summary>
		public void RequestData()
		{
			if (_currentAnalyseControl == null)
			{
				return;
			}

			List<IElement> elements = _elementDict.Values
				.Where(element => element.ElementInfo != null && element.ElementInfo.State == ElementInfoState.Exist)
				.ToList();
			if (elements.Count == 0)
			{
				return;
			}

			StatisticalValueService service = StatisticalValueService.Instance;
			if (_requestGuid != Guid.Empty)
			{
				service.detach(_requestGuid);
			}
			_requestGuid = Guid.NewGuid();
			_pendingResults.Clear();
			service.attach(_requestGuid, this);

			DataType dataType = Const.GetMatchingDataType(ElementType.PollDefinition, _currentAnalyseControl.AnalyseControlType);
			bool grouped = dataType == DataType.StatisticalValueGroupedCollection;
			bool fullResults = _currentAnalyseControl.NeedFullResult;
			TimeZoneInfo timeZoneInfo = CurrentTimezone.Instance.TimeZoneInfo;
			Timerange timerange = Timerange;

			List<CounterKey> counterKeys = new List<CounterKey>();
			foreach (IElement element in elements)
			{
				CounterKey counterKey = ((PollDefinitionElementInfo)element.ElementInfo).CounterKey;
				_pendingResults[element] = new StatisticalValuesDataResult(grouped, fullResults, InteractionMode, timeZoneInfo);
				counterKeys.Add(counterKey);
			}

			if (grouped)
			{
				service.GetStatisticalValuesGrouped(_requestGuid, timeZoneInfo.Id, timerange.StartTime, timerange.EndTime, counterKeys, fullResults, GetGroupingInterval(timerange));
			}
			else
			{
				service.GetStatisticalValues(_requestGuid, timeZoneInfo.Id, timerange.StartTime, timerange.EndTime, counterKeys, fullResults);
			}
			_widget.OnDataChanged();
		}

		/// <summary>
		/// Hours up to two days, days up to two months, weeks up to a year, months up to three
		/// years, quarters beyond.
		/// </summary>
		internal static GroupingInterval GetGroupingInterval(Timerange timerange)
		{
			TimeSpan span = timerange.EndTime - timerange.StartTime;
			if (span.TotalDays <= 2)
				return GroupingInterval.Hour;
			if (span.TotalDays <= 62)
				return GroupingInterval.Day;
			if (span.TotalDays <= 366)
				return GroupingInterval.Week;
			if (span.TotalDays <= 3 * 366)
				return GroupingInterval.Month;
			return GroupingInterval.Quarter;
		}

		public void Destroy()
		{
			if (_requestGuid != Guid.Empty)
			{
				StatisticalValueService.Instance.detach(_requestGuid);
				_requestGuid = Guid.Empty;
			}
			CurrentAnalyseControl = null;
			foreach (IElement element in _elementDict.Values)
			{
				DestroyElement(element);
			}
			_elementDict.Clear();
			_pendingResults.Clear();
		}

		#region IStatisticalValueServiceObserver Members

		public Dispatcher Dispatcher
		{
			get { return _widget.Dispatcher; }
		}

		public void StatValResultsAdded(int progress, List<StatisticalValueResult> results)
		{
			foreach (StatisticalValueResult result in results ?? new List<StatisticalValueResult>())
			{
				foreach (KeyValuePair<IElement, StatisticalValuesDataResult> pending in PendingFor(result.CounterKey))
				{
					pending.Value.AddValues(result.Values);
				}
			}
			ApplyResults(progress);
		}

		public void StatValGroupedResultsAdded(int progress, List<StatisticalValueGroupedResult> results)
		{
			foreach (StatisticalValueGroupedResult result in results ?? new List<StatisticalValueGroupedResult>())
			{
				foreach (KeyValuePair<IElement, StatisticalValuesDataResult> pending in PendingFor(result.CounterKey))
				{
					pending.Value.AddValues(result.Values);
				}
			}
			ApplyResults(progress);
		}

		/// <summary>
		/// Every element of the request gets a failed result that carries the problem.
		/// </summary>
		public void ProblemOccurred(Problem problem)
		{
			foreach (KeyValuePair<IElement, StatisticalValuesDataResult> pending in _pendingResults.ToList())
			{
				pending.Value.State = DataResultState.Failed;
				pending.Key.DataResult = pending.Value;
				string source = pending.Key.ElementInfo != null
					? pending.Key.ElementInfo.Basics.BuildElementName(PollDefinitionElementBasics.DefaultElementNamePattern)
					: string.Empty;
				pending.Value.WidgetMessage = new WidgetMessage(problem.IsWarning ? StandardMessageType.Warning : StandardMessageType.Error,
					source, Const.ACTION_TEXT_ACCESS_STATVAL_SERVICE, problem.Message);
				UpdateControl(pending.Key);
			}
			_widget.OnDataChanged();
		}

		#endregion

		private IEnumerable<KeyValuePair<IElement, StatisticalValuesDataResult>> PendingFor(CounterKey counterKey)
		{
			if (counterKey == null)
			{
				return Enumerable.Empty<KeyValuePair<IElement, StatisticalValuesDataResult>>();
			}
			string key = Utils.BuildCounterKey(counterKey);
			return _pendingResults.Where(pending => pending.Key.BuildElementKey() == key).ToList();
		}

		/// <summary>
		/// Hands the values received so far to the elements; at 100 percent every result of the
		/// request is complete, also those that got no values.
		/// </summary>
		private void ApplyResults(int progress)
		{
			foreach (KeyValuePair<IElement, StatisticalValuesDataResult> pending in _pendingResults.ToList())
			{
				StatisticalValuesDataResult dataResult = pending.Value;
				if (progress >= 100)
				{
					dataResult.State = DataResultState.Complete;
				}
				else if (dataResult.Count > 0)
				{
					dataResult.State = DataResultState.Partial;
				}
				else
				{
					continue;
				}
				pending.Key.DataResult = dataResult;
				UpdateControl(pending.Key);
			}
			_widget.OnDataChanged();
		}

		private void UpdateControl(IElement element)
		{
			if (_currentAnalyseControl != null && _elementDict.ContainsValue(element))
			{
				_currentAnalyseControl.UpdateData(element);
			}
		}

		private void OnElementInfoDetectionCompleted(object sender, PollDefinitionInfoEventArgs e)
		{
			IElement element = (IElement)sender;
			Logger.Instance.Information(Priority.Low, "Element info detection completed for " + element.BuildElementKey());
			if (_currentAnalyseControl != null)
			{
				_currentAnalyseControl.UpdateElementName(element);
			}
			_widget.OnElementsChanged();
			RequestData();
		}

		private void OnElementInfoChanged(object sender, PollDefinitionInfoEventArgs e)
		{
			IElement element = (IElement)sender;
			if (_currentAnalyseControl != null)
			{
				_currentAnalyseControl.HandleElementInfoChanged(element);
				_currentAnalyseControl.UpdateElementName(element);
			}
			_widget.OnElementsChanged();
		}

		private void OnElementProblemOccurred(object sender, EventArgs e)
		{
			_widget.OnDataChanged();
		}

		private void DestroyElement(IElement element)
		{
			element.ElementInfoDetectionCompleted -= OnElementInfoDetectionCompleted;
			element.ElementInfoChanged -= OnElementInfoChanged;
			element.ElementProblemOccurred -= OnElementProblemOccurred;
			_pendingResults.Remove(element);
			element.Destroy();
		}
	}
}
