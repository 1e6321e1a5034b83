/*
 * Holds one threshold band: reset and trigger levels, a Start–End range, a severity and a name,
 * all freely settable with no checks between them. The copy constructor takes the numbers and the
 * severity level from another item but leaves Name at its empty default.
 */
using Zalvarex.ControlCenter.Client.Utility;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy.ElementInfo
{
    public class ThresholdSetItem
    {
        /// <summary>
        /// Each item owns its own Severity object, which is why the copy constructor writes
        /// CurrentSeverity into it instead of sharing the other item's instance.
        /// </summary>
        private Severity _itemSeverity = new Severity();

        private double _resetValue;
        private double _triggerValue;

        /// <summary>
        /// PollDefinitionElement matches a value to this item only when Start &lt; value &lt; End,
        /// so both bounds are excluded.
        /// </summary>
        private double _start;
        private double _end;

        private string _name = string.Empty;


        #region Properties

        public double ResetValue
        {
            get
            {
                return _resetValue;
            }
            set
            {
                _resetValue = value;
            }
        }

        public double TriggerValue
        {
            get
            {
                return _triggerValue;
            }
            set
            {
                _triggerValue = value;
            }
        }

        public Severity ItemSeverity
        {
            get
            {
                return _itemSeverity;
            }
            set
            {
                _itemSeverity = value;
            }
        }

        public double Start
        {
            get
            {
                return _start;
            }
            set
            {
                _start = value;
            }
        }

        public double End
        {
            get
            {
                return _end;
            }
            set
            {
                _end = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        #endregion


        #region Constructors and Destructors

        public ThresholdSetItem()
        {
        }

        /// <summary>
        /// A null previousItem throws NullReferenceException on the first field read.
        /// </summary>
        public ThresholdSetItem(ThresholdSetItem previousItem)
        {
            _resetValue = previousItem._resetValue;
            _triggerValue = previousItem._triggerValue;
            _itemSeverity.CurrentSeverity = previousItem.ItemSeverity.CurrentSeverity;
            _start = previousItem._start;
            _end = previousItem._end;
        }

        #endregion
    }
}
