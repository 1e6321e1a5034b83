namespace Zalvarex.ControlCenter.Client.IF
{
    /// <summary>
    /// Enumerates the modules.
    /// </summary>
    public enum ModuleID
    {
        /// <summary>
        /// The dashboard module (also meant by ControlCenter and SystemDashboard).
        /// </summary>
        Dashboard = 1
    }
}
