namespace Zalvarex.ControlCenter.Client.Modules.Dashboard
{
    /// <summary>
    /// Enumerates the commands of the dashboard module.
    /// </summary>
    public enum DashboardCommand
    {
        /// <summary>
        /// Views the dashboard.
        /// </summary>
        ViewDashboard = 1,
        /// <summary>
        /// Sets the time range.
        /// </summary>
        Timerange = 2
    }
}
