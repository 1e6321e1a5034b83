/*
 * Provides four ribbon commands that locate a node in the node manager, the current log, the
 * history log or a map. Each command is held in a static field and created on the first read of
 * its property; every later read returns that same instance. Labels and tooltips come from
 * resource strings, and each command passes the same icon path for both of its image arguments.
 */
using QuaneniaSoftware.Windows.Controls.Ribbon;
using QuaneniaSoftware.Windows.Controls.Ribbon.Input;

using Zalvarex.ControlCenter.Client.Properties;

namespace Zalvarex.ControlCenter.Client.NodeTree
{
    /// <summary>
    /// Central class for all node tree commands
    /// </summary>
    public class NodeTreeCommands
    {
        /// <summary>
        /// These backing fields stay null until the matching property is first read.
        /// </summary>
        private static RibbonCommand locateNodeInNodeManager;
        private static RibbonCommand locateNodeInCurrentLog;
        private static RibbonCommand locateNodeInHistoryLog;
        private static RibbonCommand locateNodeInMap;

        public static RibbonCommand LocateNodeInNodeManager

        {
            get
            {
                if (locateNodeInNodeManager == null)
                {
                    // typeof(Ribbon) is passed as the owner type for all four commands, and each
                    // command name string matches its property name.
                    locateNodeInNodeManager = new RibbonCommand("LocateNodeInNodeManager", typeof(Ribbon), Properties.Resources.CommandLabelLocateInNodeManager,

                        "/Images/NodeManager16.ico", "/Images/NodeManager16.ico", Properties.Resources.CommandToolTipLocateInNodeManager);
                }

                return locateNodeInNodeManager;
            }
        }

        public static RibbonCommand LocateNodeInCurrentLog

        {
            get
            {
                if (locateNodeInCurrentLog == null)
                {
                    locateNodeInCurrentLog = new RibbonCommand("LocateNodeInCurrentLog", typeof(Ribbon), Properties.Resources.CommandLabelLocateInCurrentLog,

                        "/Images/CurrentLog.ico", "/Images/CurrentLog.ico", Properties.Resources.CommandToolTipLocateInCurrentLog);
                }

                return locateNodeInCurrentLog;
            }
        }

        public static RibbonCommand LocateNodeInHistoryLog

        {
            get
            {
                if (locateNodeInHistoryLog == null)
                {
                    locateNodeInHistoryLog = new RibbonCommand("LocateNodeInHistoryLog", typeof(Ribbon), Properties.Resources.CommandLabelLocateInHistoryLog,

                        "/Images/HistoryLog.ico", "/Images/HistoryLog.ico", Properties.Resources.CommandToolTipLocateInHistoryLog);
                }

                return locateNodeInHistoryLog;
            }
        }

        public static RibbonCommand LocateNodeInMap

        {
            get
            {
                if (locateNodeInMap == null)
                {
                    locateNodeInMap = new RibbonCommand("LocateNodeInMap", typeof(Ribbon), Properties.Resources.CommandLabelLocateInMap,

                        "/Images/Map16.ico", "/Images/Map16.ico", Properties.Resources.CommandToolTipLocateInMap);
                }

                return locateNodeInMap;
            }
        }
    }
}
