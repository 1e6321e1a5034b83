/*
 * Gives the whole program one shared NodeTreeFilterEvents object through a static property. Filter
 * code publishes through it, and views such as the show button subscribe to it. Publishers call
 * the send methods. Each one wraps its arguments in an event-args object and raises one of four
 * events: a chosen group and severity filter, a severity change, filter on and filter off.
 * Publishers and subscribers meet only through this shared object, so neither needs a reference to
 * the other.
 */
using System;
using System.Collections;

namespace Zalvarex.ControlCenter.Client.NodeTree
{
    public class NodeTreeFilterEventController
    {
        private static NodeTreeFilterEvents _nodeTreeFilterEvents;

        //##################################################################################
        public NodeTreeFilterEventController()
        {            
        }

        /// <summary>
        /// Creates the instance on first access and returns the same one afterward. Every caller
        /// therefore attaches to and raises the same events.
        /// </summary>
        public static NodeTreeFilterEvents FilterEvents
        {
            get
            {
                if (_nodeTreeFilterEvents == null)
                {
                    _nodeTreeFilterEvents = new NodeTreeFilterEvents();
                }

                return _nodeTreeFilterEvents;
            }
        }
    }

    public class NodeTreeFilterEvents
    {
        //##################################################################################
        public NodeTreeFilterEvents()
        {
        }

        public event ChooseFilterEventHandler Chosen;
        protected virtual void OnChoose(ChooseFilterEventArgs e)
        {
            // Raising with no subscriber does nothing, since the event is checked for null first;
            // the same holds for the other three raisers.
            ChooseFilterEventHandler handler = this.Chosen;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event ChangeSeverityEventHandler Changing;
        protected virtual void OnChanging(SeverityFilterChangeEventArgs e)
        {
            ChangeSeverityEventHandler handler = this.Changing;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event FilterOnEventHandler FilterOn;
        protected virtual void OnFilterOn(EventArgs e)
        {
            FilterOnEventHandler handler = this.FilterOn;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event FilterOffEventHandler FilterOff;
        protected virtual void OnFilterOff(EventArgs e)
        {
            FilterOffEventHandler handler = this.FilterOff;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public void sendChosenEvent(ArrayList chosenGroupItems, ArrayList chosenSeverityItems)
        {
            // The ArrayList references are stored as they are, not copied. Subscribers see the
            // same list objects the caller holds, including any later changes.
            OnChoose(new ChooseFilterEventArgs(chosenGroupItems, chosenSeverityItems));
        }

        public void sendChangeSeverityEvent(ArrayList severityList)
        {
            OnChanging(new SeverityFilterChangeEventArgs(severityList));
        }

        public void sendFilterOnEvent()
        {
            // A new EventArgs is created for each raise; it carries no data.
            OnFilterOn(new EventArgs());
        }

        public void sendFilterOffEvent()
        {
            OnFilterOff(new EventArgs());
        }

    }

    /// <summary>
    /// Carries the chosen group filter list and severity filter list for the Chosen event. It is
    /// read-only after construction, though the lists themselves can still change.
    /// </summary>
    public class ChooseFilterEventArgs : EventArgs
    {
        private ArrayList _chosenGroupFilter;
        private ArrayList _chosenSeverityFilter;

        //##################################################################################
        public ChooseFilterEventArgs(ArrayList chosenGroupFilter, ArrayList chosenSeverityFilter)
        {
            _chosenGroupFilter = chosenGroupFilter;
            _chosenSeverityFilter = chosenSeverityFilter;
        }

        public ArrayList ChosenGroupFilter
        {
            get { return _chosenGroupFilter; }
        }

        public ArrayList ChosenSeverityFilter
        {
            get { return _chosenSeverityFilter; }
        }
    }

    /// <summary>
    /// Carries the new severity list for the Changing event.
    /// </summary>
    public class SeverityFilterChangeEventArgs : EventArgs
    {
        private ArrayList _Severities;

        //##################################################################################
        public SeverityFilterChangeEventArgs(ArrayList sev)
        {
            _Severities = sev;
        }

        public ArrayList Severities
        {
            get { return _Severities; }
        }
    }
}
