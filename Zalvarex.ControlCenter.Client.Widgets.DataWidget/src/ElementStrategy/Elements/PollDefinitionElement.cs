/*
 * Wraps a PollDefinitionElementInfo built from poll definition basics and turns each polled data
 * result into a severity level, widget messages and a unit divisor for the element info. Setting
 * DataResult attaches a warning when the result has no valid data or contains error values. It
 * then picks the severity of the first threshold item whose open Start–End range holds the
 * result's Average. It also scales the element info by the result's divisor, or by one derived
 * from the highest threshold value when there is no valid data. Change, detection-completed and
 * query-problem events from the element info are re-raised with this element as sender, and a
 * change first re-runs the severity check. The element info exists only when the constructor
 * received PollDefinitionElementBasics, and Destroy drops it; setting a non-null DataResult,
 * ElementInfoState, BuildElementKey and StartElementInfoDetection all dereference it.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Threading;

using Zalvarex.ControlCenter.Client.Utility;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.DataResultStrategy.DataResults;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy.ElementInfo;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Utilities;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy.Elements
{
    public class PollDefinitionElement : IElement, INotifyPropertyChanged
    {
        #region Member Declarations

        protected PollDefinitionElementInfo _elementInfo;
        private DataResultStrategy.IDataResult _dataResult;
        private DataResultStrategy.IRequestParams _requestParams;
        private System.Windows.Threading.DispatcherObject _dispatcherObject;

        /// <summary>
        /// Reused buffer that the WidgetMessages getter rebuilds on every read.
        /// </summary>
        private List<WidgetMessage> _widgetMessages = new List<WidgetMessage>();

        /// <summary>
        /// Kept for the element's lifetime and updated through CurrentSeverity rather than
        /// replaced, unless the Severity setter swaps in another instance.
        /// </summary>
        private Zalvarex.ControlCenter.Client.Utility.Severity _severity = new Utility.Severity();

        #endregion


        #region Properties

        public List<Utilities.WidgetMessage> WidgetMessages
        {
            get
            {
                // The same list is cleared and refilled on every read: the data result's message
                // first, then the element info's messages. A list returned earlier therefore
                // changes under its holder on the next read, and a list assigned through the
                // setter is emptied and reused the same way.
                _widgetMessages.Clear();

                if (_dataResult != null && _dataResult.WidgetMessage != null)
                {
                    _widgetMessages.Add(_dataResult.WidgetMessage);
                }

                if (_elementInfo != null && _elementInfo.WidgetMessages != null)
                {
                    _widgetMessages.AddRange(_elementInfo.WidgetMessages);
                }

                return _widgetMessages;
            }
            set { _widgetMessages = value; }
        }

        public IElementInfo ElementInfo
        {
            get
            {
                return _elementInfo;
            }
            set
            {
                // The direct cast throws InvalidCastException for any other IElementInfo type;
                // null passes the cast.
                _elementInfo = (PollDefinitionElementInfo)value;
            }
        }

        public DataResultStrategy.IDataResult DataResult
        {
            get
            {
                return _dataResult;
            }
            set
            {
                // The value is stored before the checks, so assigning null clears the result but
                // leaves severity, units and the element info untouched.
                _dataResult = value;

                if(_dataResult == null)
                {
                    return;
                }

                // Missing valid data takes precedence over the error count. With valid data and
                // CountError 3 the text is "Result contains 3 error values."; with valid data and
                // no errors the message is cleared to null.
                if (_dataResult.HasValidData == false)
                {
                    _dataResult.WidgetMessage = new WidgetMessage(StandardMessageType.Warning,
                                                                  _elementInfo.Basics.BuildElementName(PollDefinitionElementBasics.DefaultElementNamePattern),
                                                                  "Request Data",
                                                                  "Result does not have any value.");
                }
                else if(_dataResult.CountError > 0)
                {
                    _dataResult.WidgetMessage = new WidgetMessage(StandardMessageType.Warning,
                                                                  _elementInfo.Basics.BuildElementName(PollDefinitionElementBasics.DefaultElementNamePattern),
                                                                  "Request Data",
                                                                  "Result contains " + _dataResult.CountError + " error values.");
                }
                else
                {
                    _dataResult.WidgetMessage = null;
                }


                // Without valid data the severity falls back to NONE instead of testing a
                // meaningless Average against the thresholds.
                if (_dataResult.HasValidData == true)
                {
                    _severity.CurrentSeverity = DetectCurrentSeverity(_dataResult.Average);
                }
                else
                {
                    _severity.CurrentSeverity = Severity.NONE;
                }


                // The counter type is written onto the result before UpdateUnitDependentProperties
                // is called, so that recalculation sees the element's unit type.
                string counterType = _elementInfo.Basics.CounterType;

                _dataResult.UnitType = counterType;
                _dataResult.UpdateUnitDependentProperties();

                // With valid data the element info is scaled by the result's own divisor, keeping
                // thresholds and values on the same scale.
                if(_dataResult.HasValidData == true)
                {
                    _elementInfo.UpdateUnitDependentProperties(_dataResult.UnitDivisor);
                }
                else
                {
                    // Without valid data there is no result divisor, so one is derived from the
                    // largest reset or trigger value, giving the element info a divisor sized to
                    // its own thresholds.
                    double highestValueOfAllThresholds = DetectHighestThresholdValue();

                    string scaleUnit = string.Empty;
                    int unitDivisor = 0;

                    // Only the returned divisor is passed on; the scale unit delivered through the
                    // out parameter is not used afterwards.
                    unitDivisor = StatisticalValuesDataResult.GetUnitDivisor(highestValueOfAllThresholds,
                                                                             counterType,
                                                                             out scaleUnit);

                    _elementInfo.UpdateUnitDependentProperties(unitDivisor);
                }
            }
        }

        public DataResultStrategy.IRequestParams RequestParams
        {
            get
            {
                return _requestParams;
            }
            set
            {
                _requestParams = value;
            }
        }

        public Utility.Severity Severity
        {
            get
            {
                return _severity;
            }
            set
            {
                _severity = value;
            }
        }

        public ElementInfoState ElementInfoState
        {
            // Both accessors dereference the element info directly and throw
            // NullReferenceException after Destroy or when the constructor got non-poll basics.
            get { return this._elementInfo.State; }
            set { this._elementInfo.State = value; }
        }

        #endregion
        

        #region Event - and delegate definitions

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<PollDefinitionInfoEventArgs> ElementInfoDetectionCompleted;
        public event EventHandler<PollDefinitionInfoEventArgs> ElementInfoChanged;
        public event EventHandler ElementProblemOccurred;

        #endregion
        

        #region Constructors and Destructors

        public PollDefinitionElement(System.Windows.Threading.DispatcherObject dispatcherObject, IElementBasics elementBasics)
        {
            this._dispatcherObject = dispatcherObject;

            // Any other basics type leaves the element info null and no handlers subscribed.
            PollDefinitionElementBasics pollDefinitionElementBasics = elementBasics as PollDefinitionElementBasics;

            if (pollDefinitionElementBasics == null)
            {
                return;
            }

            this._elementInfo = new PollDefinitionElementInfo(this._dispatcherObject, pollDefinitionElementBasics);
            // These two subscriptions are made once here; the detection-completed handler is only
            // subscribed later by StartElementInfoDetection.
            this._elementInfo.ElementInfoChanged += OnElementInfoChanged;
            this._elementInfo.ElementInfoQueryProblemOccurred += OnElementProblemOccurred;
        }

        private void OnElementInfoChanged(object sender, PollDefinitionInfoEventArgs e)
        {
            // A change in the element info re-evaluates severity, so the level follows the current
            // threshold set against the last result's Average.
            if (this.DataResult != null && DataResult.HasValidData == true)
            {
                _severity.CurrentSeverity = DetectCurrentSeverity(this.DataResult.Average);
            }
            else
            {
                _severity.CurrentSeverity = Severity.NONE;
            }

            if (this.ElementInfoChanged != null)
            {
                // The incoming args are not forwarded; new args carry this element's dispatcher
                // object and element info.
                this.ElementInfoChanged(this, new PollDefinitionInfoEventArgs(this._dispatcherObject){PollDefinitionElementInfo = this._elementInfo});
            }
        }

        private void OnElementInfoDetectionCompleted(object sender, PollDefinitionInfoEventArgs e)
        {
            if (this.ElementInfoDetectionCompleted != null)
            {
                this.ElementInfoDetectionCompleted(this, new PollDefinitionInfoEventArgs(this._dispatcherObject) { PollDefinitionElementInfo = this._elementInfo });
            }
        }

        private void OnElementProblemOccurred(object sender, EventArgs e)
        {
            if (this.ElementProblemOccurred != null)
            {
                // The original event args pass through unchanged; only the sender becomes this
                // element.
                this.ElementProblemOccurred(this, e);
            }
        }

        /// <summary>
        /// Tears down the element info and forgets the data result; afterwards every member that
        /// dereferences the element info throws.
        /// </summary>
        public void Destroy()
        {
            if (this._elementInfo != null)
            {
                this._elementInfo.Destroy();
                this._elementInfo = null;
            }

            if(this._dataResult != null)
            {
                this._dataResult = null;
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion


        /// <summary>
        /// Scans both reset and trigger values of every item and returns the largest. Starting from
        /// 0 means an empty set or all-negative thresholds yield 0. Example: items with (reset 70,
        /// trigger 80) and (reset 85, trigger 95) return 95.
        /// </summary>
        private double DetectHighestThresholdValue()
        {
            PollDefinitionElementInfo elementInfo = this.ElementInfo as PollDefinitionElementInfo;

            if (elementInfo == null)
            {
                return 0;
            }

            double highestValueOfAllThresholds = 0;
            foreach (ThresholdSetItem item in elementInfo.ThresholdSet.Items)
            {
                if (item.ResetValue > highestValueOfAllThresholds)
                {
                    highestValueOfAllThresholds = item.ResetValue;
                }

                if (item.TriggerValue > highestValueOfAllThresholds)
                {
                    highestValueOfAllThresholds = item.TriggerValue;
                }
            }

            return highestValueOfAllThresholds;
        }


        /// <summary>
        /// Returns the severity of the first item whose range strictly contains the value, so list
        /// order decides overlaps and boundary values match nothing. Example: with an item Start 80
        /// End 90, a value of 85 matches, while 80 or 90 falls through to NONE unless a later item
        /// covers it.
        /// </summary>
        private int DetectCurrentSeverity(double value)
        {
            PollDefinitionElementInfo elementInfo = this.ElementInfo as PollDefinitionElementInfo;

            if (elementInfo == null)
            {
                return Severity.NONE;
            }

            foreach (ThresholdSetItem item in elementInfo.ThresholdSet.Items)
            {
                // The non-short-circuit & evaluates both comparisons but gives the same result as
                // &&.
                if (value > item.Start & value < item.End)
                {
                    return item.ItemSeverity.CurrentSeverity;
                }
            }

            return Severity.NONE;
        }


        public string BuildElementKey()
        {
            return _elementInfo.InfoKeyAsString();
        }


        /// <summary>
        /// State is set to Pending and the completion handler subscribed before detection starts,
        /// so a completion raised during the call is still forwarded. Each call adds one more
        /// subscription. With basics of another type the method returns after marking Pending,
        /// without starting detection.
        /// </summary>
        public void StartElementInfoDetection()
        {
            _elementInfo.State = ElementInfoState.Pending;

            _elementInfo.ElementInfoDetectionCompleted += OnElementInfoDetectionCompleted;

            PollDefinitionElementBasics basics = this._elementInfo.Basics as PollDefinitionElementBasics;

            if (basics == null)
            {
                return;
            }

            _elementInfo.StartElementInfoDetection(basics.InitialNodeId);
        }
    }
}
