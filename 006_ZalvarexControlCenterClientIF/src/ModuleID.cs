namespace Zalvarex.ControlCenter.Client.IF
{
    /// <summary>
    /// Enumerates the modules.
    /// </summary>
    public enum ModuleID
    {
        /// <summary>
        /// The dashboard module.
        /// </summary>
        Dashboard = 1
    }
}
