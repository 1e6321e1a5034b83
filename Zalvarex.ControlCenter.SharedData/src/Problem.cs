namespace Zalvarex.ControlCenter.SharedData
{
    /// <summary>
    /// Class to help convey information about a problem that has occurred in the Proactive Monitor
    /// </summary>
    public class Problem
    {
        /// <summary>
        /// When true the entry is a warning rather than a failure; the class itself never sets it,
        /// so it stays false unless the sender assigns it.
        /// </summary>
        public bool IsWarning { get; set; }
        /// <summary>
        /// Additional information about the problem that occurred (if exception, the message on the exception)
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// If an exception occurred, the string representation of that exception will go here to be sent. (Info overkill with overlap)
        /// </summary>
        public string ExceptionAsString { get; set; }

        /// <summary>
        /// If an exception occurred, type name of that exception will go here to be sent.
        /// </summary>
        public string ExceptionTypeAsString { get; set; }

    }

}
