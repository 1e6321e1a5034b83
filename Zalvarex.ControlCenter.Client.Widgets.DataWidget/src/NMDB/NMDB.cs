// The object database's query vocabulary as the server's poll-definition queries use it: sort order, threshold operators and property ids.
namespace NMDB
{
    /// <summary>
    /// Sort order of an ORDER_BY get filter; it is sent as its int value.
    /// </summary>
    public enum SORT
    {
        ASC,
        DESC
    }

    /// <summary>
    /// Comparison of a threshold set: greater than, greater or equal, less than, less or equal.
    /// </summary>
    public enum OPERATOR
    {
        GT,
        GE,
        LT,
        LE
    }

    /// <summary>
    /// Property ids fetched for a poll definition's counters and threshold sets. The first four are
    /// the ids QueryHelper fetches under its own names (Name, CounterId, NodeName, NodeTitle).
    /// </summary>
    public static class GetElementsParameters
    {
        public const int TITLE = 1330;
        public const int COUNTER_ID = 261;
        public const int DEFINED_NODE_NAME = 36968;
        public const int DEFINED_NODE_TITLE = 37120;

        public const int THRESHOLDSET_LIST = 12337;
        public const int THRESHOLDSET_NAME = 12339;
        public const int THRESHOLDSET_OPERATOR = 12340;
        public const int THRESHOLD_LIST = 12341;
        public const int WARNING_SEVERITY = 12342;
        public const int THRESHOLD_RESETVALUE = 12344;
        public const int THRESHOLD_TRIGGERVALUE = 12345;
    }
}
