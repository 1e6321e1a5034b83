namespace Zalvarex.ControlCenter.Client.Modules.Dashboard
{
    /// <summary>
    /// Enumerates the commands of the dashboard module.
    /// </summary>
    public enum DashboardCommand
    {
        /// <summary>
        /// Views the dashboard (also meant by OpenDashboard).
        /// </summary>
        ViewDashboard = 1,
        /// <summary>
        /// Sets the time range (also meant by SetTimerange).
        /// </summary>
        Timerange = 2
    }
}
