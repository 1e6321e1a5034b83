using System;

namespace Zalvarex.ControlCenter.Client.Model
{
    /// <summary>
    /// Represents a poll definition.
    /// </summary>
    public class PollDefinition
    {
        /// <summary>
        /// Gets or sets poll definition Id.
        /// </summary>
        public int Id
        {
            // Plain data holder with no validation or change notification. Numeric ids start at -1
            // and strings at String.Empty, so an unset instance reads as -1 or empty. The setters
            // still accept any value, including null.
            get { return _id; }
            set { _id = value; }
        }

        private int _id = -1;

        /// <summary>
        /// Gets or sets poll definition name.
        /// </summary>
        public String Name
        {
            // Name is stored in _title, so both refer to the same value.
            get { return _title; }
            set { _title = value; }
        }

        private string _title = String.Empty;

        /// <summary>
        /// Gets or sets poll defintion counter id.
        /// </summary>
        public int CounterId
        {
            get { return _counterId; }
            set { _counterId = value; }
        }

        private int _counterId = -1;

        /// <summary>
        /// Gets or sets poll defintion counter name.
        /// </summary>
        public String CounterName
        {
            get { return _counterName; }
            set { _counterName = value; }
        }

        private string _counterName = String.Empty;

        /// <summary>
        /// Gets or sets poll definition node id.
        /// </summary>
        public int NodeId
        {
            get { return _nodeId; }
            set { _nodeId = value; }
        }

        private int _nodeId = -1;

        /// <summary>
        /// Gets or sets poll defintion node name.
        /// </summary>
        public String NodeName
        {
            get { return _nodeName; }
            set { _nodeName = value; }
        }

        private string _nodeName = String.Empty;

        /// <summary>
        /// Gets or sets poll definition node title.
        /// </summary>
        public String NodeTitle
        {
            get { return _nodeTitle; }
            set { _nodeTitle = value; }
        }

        private string _nodeTitle = String.Empty;


        /// <summary>
        /// Gets or sets poll definition counter type.
        /// </summary>
        public String CounterType
        {
            get { return _counterType; }
            set { _counterType = value; }
        }

        private string _counterType = String.Empty;

        /// <summary>
        /// Gets or sets poll defnition node sub type name.
        /// </summary>
        public String SubTypeName
        {
            get { return _subTypeName; }
            set { _subTypeName = value; }
        }

        private string _subTypeName = String.Empty;
    }
}
