/*
 * Supplies the dashboard module's ribbon commands as static properties, and each property returns
 * one RibbonCommand that is built the first time it is read. Every getter checks its own private
 * static field. If the field is null, the getter constructs the command from a name string, the
 * Ribbon type as owner, a localized label, a large and a small image path and a localized tooltip,
 * then stores it. Later reads return that stored instance, so every caller of a property gets the
 * same object. Only the getters' first-read branches write the fields and nothing clears them, so
 * once a command is built it stays for the life of the process.
 */
using System.Windows;
using QuaneniaSoftware.Windows.Controls.Ribbon;
using QuaneniaSoftware.Windows.Controls.Ribbon.Input;
using QuaneniaSoftware.Windows.Controls.Ribbon.Primitives;
using QuaneniaSoftware.Windows;
using QuaneniaSoftware.Windows.Controls.Docking;
using QuaneniaSoftware.Windows.Data;
using Zalvarex.ControlCenter.Client.Modules.Dashboard.Properties;

namespace Zalvarex.ControlCenter.Client.Modules.Dashboard
{
    /// <summary>
    /// Has no instance state, because every member is static, so all code in the process that reads
    /// these properties shares the same commands.
    /// </summary>
    public class DashboardCommands
    {
        /// <summary>
        /// There is one private backing field per command, and each stays null until its property
        /// is first read, then holds the built command from then on.
        /// </summary>
        private static RibbonCommand toggleInteractionMode;
        private static RibbonCommand newDashboard;
        private static RibbonCommand openDashboard;
        private static RibbonCommand closeDashboard;
        private static RibbonCommand saveDashboard;
        private static RibbonCommand copyDashboard;
        private static RibbonCommand renameDashboard;
        private static RibbonCommand deleteDashboard;
        private static RibbonCommand exportDashboard;
        private static RibbonCommand importDashboard;
        private static RibbonCommand deleteGroupPanel;
        private static RibbonCommand renameGroupPanel;
        private static RibbonCommand deleteWidget;
        /// <summary>
        /// Backs the TimeSpanNavigateToday property, although the field name and the command's own
        /// name string both say Current while the public property says Today.
        /// </summary>
        private static RibbonCommand timeSpanNavigateCurrent;
        private static RibbonCommand timerangeRefresh;
        private static RibbonCommand timerangeZoomIn;
        private static RibbonCommand timerangeZoomOut;
        private static RibbonCommand timerangeZoomNone;

        public static void RegisterUIProvidersForNonRibbonCommands()
        {
        }

        #region Commands

        #region View

        /// <summary>
        /// Command to switch to interaction view mode.
        /// </summary>
        public static RibbonCommand ToggleInteractionMode
        {
            // Builds the command on the first read and returns the cached one afterwards, and
            // every other property in this class follows the same steps with its own field, names
            // and images.
            get
            {
                // A non-null field means an earlier read already built the command, so the block
                // is skipped and the same instance comes back.
                if (toggleInteractionMode == null)
                {
                    // The first argument is the command name and typeof(QuaneniaSoftware.Windows.Controls.Ribbon.Ribbon) is the owner type;
                    // the two image paths are pack URIs into this assembly, large image first and
                    // small image second, and a wrong path only shows up when the image is loaded.
                    toggleInteractionMode = new RibbonCommand("ToggleInteractionMode", typeof(QuaneniaSoftware.Windows.Controls.Ribbon.Ribbon), Properties.Resources.CommandLabelInteractionModeView,
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/document_chart_32.png",
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/document_chart_16.png",
                                           Properties.Resources.CommandToolTipInteractionModeView);
                }
                // Returning the field rather than a new object means any two reads of this
                // property give references to one and the same command.
                return toggleInteractionMode;
            }
        }
        #endregion

        #region DashBoard

        /// <summary>
        /// Command to create a new dashboard
        /// </summary>
        public static RibbonCommand NewDashboard
        {
            get
            {
                // Each property stands alone, so the first read of NewDashboard builds only this
                // command, whatever other properties were read before it.
                if (newDashboard == null)
                {
                    // The label and tooltip are read from the module's resources when the command
                    // is constructed, so they reflect the UI culture that was current on the first
                    // read of this property.
                    newDashboard = new RibbonCommand("NewDashboard", typeof(QuaneniaSoftware.Windows.Controls.Ribbon.Ribbon), Properties.Resources.CommandLabelNewDashboard,
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/document_new_32.png",
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/document_new_16.png",
                                           Properties.Resources.CommandToolTipNewDashboard);
                }
                return newDashboard;
            }
        }
        /// <summary>
        /// Command to open an existing dashboard
        /// </summary>
        public static RibbonCommand OpenDashboard
        {
            get
            {
                if (openDashboard == null)
                {
                    // Uses the document_up image pair, 32 and 16 pixels by their file names, for
                    // the large and small slots.
                    openDashboard = new RibbonCommand("OpenDashboard", typeof(QuaneniaSoftware.Windows.Controls.Ribbon.Ribbon), Properties.Resources.CommandLabelOpenDashboard,
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/document_up_32.png",
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/document_up_16.png",
                                           Properties.Resources.CommandToolTipOpenDashboard);
                }
                return openDashboard;
            }
        }

        /// <summary>
        /// Command to close an existing dashboard
        /// </summary>
        public static RibbonCommand CloseDashboard
        {
            get
            {
                if (closeDashboard == null)
                {
                    // The command name string matches the property name here, as it does for every
                    // command in this class except the one behind TimeSpanNavigateToday.
                    closeDashboard = new RibbonCommand("CloseDashboard", typeof(QuaneniaSoftware.Windows.Controls.Ribbon.Ribbon), Properties.Resources.CommandLabelCloseDashboard,
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/document_down_32.png",
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/document_down_16.png",
                                           Properties.Resources.CommandToolTipCloseDashboard);
                }
                return closeDashboard;
            }
        }

        /// <summary>
        /// Command to save an existing dashboard
        /// </summary>
        public static RibbonCommand SaveDashboard
        {
            // Save takes the disk_blue images rather than one of the document_ pairs used by most
            // of the dashboard commands.
            get
            {
                if (saveDashboard == null)
                {
                    // The name string is a plain literal, so a typo in it still compiles, whereas
                    // the label and tooltip go through typed Properties.Resources members and fail
                    // to compile if their keys are removed.
                    saveDashboard = new RibbonCommand("SaveDashboard", typeof(QuaneniaSoftware.Windows.Controls.Ribbon.Ribbon), Properties.Resources.CommandLabelSaveDashboard,
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/disk_blue_32.png",
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/disk_blue_16.png",
                                           Properties.Resources.CommandToolTipSaveDashboard);
                }
                return saveDashboard;
            }
        }

        /// <summary>
        /// Command to rename an existing dashboard
        /// </summary>
        public static RibbonCommand RenameDashboard
        {
            get
            {
                if (renameDashboard == null)
                {
                    // The document_gear images fill the large and small slots for the dashboard
                    // rename command.
                    renameDashboard = new RibbonCommand("RenameDashboard", typeof(QuaneniaSoftware.Windows.Controls.Ribbon.Ribbon), Properties.Resources.CommandLabelRenameDashboard,
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/document_gear_32.png",
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/document_gear_16.png",
                                           Properties.Resources.CommandToolTipRenameDashboard);
                }
                return renameDashboard;
            }
        }

        /// <summary>
        /// Command to copy an existing dashboard
        /// </summary>
        public static RibbonCommand CopyDashboard
        {
            get
            {
                if (copyDashboard == null)
                {
                    // The documents_32 and documents_16 images fill the two slots here. The
                    // copyDashboard field is declared before renameDashboard while the properties
                    // come in the opposite order, which has no effect because each getter touches
                    // only its own field.
                    copyDashboard = new RibbonCommand("CopyDashboard", typeof(QuaneniaSoftware.Windows.Controls.Ribbon.Ribbon), Properties.Resources.CommandLabelCopyDashboard,
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/documents_32.png",
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/documents_16.png",
                                           Properties.Resources.CommandToolTipCopyDashboard);
                }
                return copyDashboard;
            }
        }

        /// <summary>
        /// Command to delete an existing dashboard
        /// </summary>
        public static RibbonCommand DeleteDashboard
        {
            get
            {
                if (deleteDashboard == null)
                {
                    // DeleteDashboard keeps its own document_delete images, separate from the
                    // delete2 pair that the group panel and widget delete commands share.
                    deleteDashboard = new RibbonCommand("DeleteDashboard", typeof(QuaneniaSoftware.Windows.Controls.Ribbon.Ribbon), Properties.Resources.CommandLabelDeleteDashboard,
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/document_delete_32.png",
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/document_delete_16.png",
                                           Properties.Resources.CommandToolTipDeleteDashboard);
                }
                return deleteDashboard;
            }
        }

        /// <summary>
        /// COmmand to export an existing dashboard
        /// </summary>
        public static RibbonCommand ExportDashboard
        {
            get
            {
                if (exportDashboard == null)
                {
                    // Export and Import use the document_out and document_into image pairs, each
                    // read from its own field.
                    exportDashboard = new RibbonCommand("ExportDashboard", typeof(QuaneniaSoftware.Windows.Controls.Ribbon.Ribbon), Properties.Resources.CommandLabelExportDashboard,
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/document_out_32.png",
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/document_out_16.png",
                                           Properties.Resources.CommandToolTipExportDashboard);
                }
                return exportDashboard;
            }
        }

        /// <summary>
        /// COmmand to import an existing dashboard
        /// </summary>
        public static RibbonCommand ImportDashboard
        {
            get
            {
                if (importDashboard == null)
                {
                    importDashboard = new RibbonCommand("ImportDashboard", typeof(QuaneniaSoftware.Windows.Controls.Ribbon.Ribbon), Properties.Resources.CommandLabelImportDashboard,
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/document_into_32.png",
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/document_into_16.png",
                                           Properties.Resources.CommandToolTipImportDashboard);
                }
                return importDashboard;
            }
        }

        #endregion
        #region Group Panel
        /// <summary>
        /// Command to delete an existing group panel
        /// </summary>
        public static RibbonCommand DeleteGroupPanel
        {
            get
            {
                if (deleteGroupPanel == null)
                {
                    // Points at the same delete2 images as DeleteWidget, but the two are distinct
                    // objects with different name strings, each cached in its own field.
                    deleteGroupPanel = new RibbonCommand("DeleteGroupPanel", typeof(QuaneniaSoftware.Windows.Controls.Ribbon.Ribbon), Properties.Resources.CommandLabelDeleteGroupPanel,
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/delete2_32.png",
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/delete2_16.png",
                                           Properties.Resources.CommandToolTipDeleteGroupPanel);
                }
                return deleteGroupPanel;
            }
        }

        /// <summary>
        /// Command to rename an existing group panel
        /// </summary>
        public static RibbonCommand RenameGroupPanel
        {
            get
            {
                if (renameGroupPanel == null)
                {
                    // Uses the pencil2 images rather than the document_gear pair of
                    // RenameDashboard, so the two rename commands carry different icons.
                    renameGroupPanel = new RibbonCommand("RenameGroupPanel", typeof(QuaneniaSoftware.Windows.Controls.Ribbon.Ribbon), Properties.Resources.CommandLabelRenameGroupPanel,
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/pencil2_32.png",
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/pencil2_16.png",
                                           Properties.Resources.CommandToolTipRenameGroupPanel);
                }
                return renameGroupPanel;
            }
        }

        #endregion

        #region Widgets

        /// <summary>
        /// Command to delete an existing widget.
        /// </summary>
        public static RibbonCommand DeleteWidget
        {
            get
            {
                if (deleteWidget == null)
                {
                    // Reads CommandLabelDeleteWidget and CommandToolTipDeleteWidget, so its label
                    // and tooltip can differ from DeleteGroupPanel even though the icon paths are
                    // the same.
                    deleteWidget = new RibbonCommand("DeleteWidget", typeof(QuaneniaSoftware.Windows.Controls.Ribbon.Ribbon), Properties.Resources.CommandLabelDeleteWidget,
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/delete2_32.png",
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/delete2_16.png",
                                           Properties.Resources.CommandToolTipDeleteWidget);
                }
                return deleteWidget;
            }
        }
        #endregion

        #region Time Chooser

        /// <summary>
        /// Command to navigate to today in the timespan.
        /// </summary>
        public static RibbonCommand TimeSpanNavigateToday
        {
            get
            {
                // Tests timeSpanNavigateCurrent, the field named after the command string rather
                // than after the property.
                if (timeSpanNavigateCurrent == null)
                {
                    // The resource keys also use the Current wording, and the same
                    // TimeStopRight_48 path is passed for both the large and the small slot.
                    timeSpanNavigateCurrent = new RibbonCommand("TimeSpanNavigateCurrent", typeof(QuaneniaSoftware.Windows.Controls.Ribbon.Ribbon), Properties.Resources.CommandLabelTimeSpanNavigateCurrent,
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/TimeStopRight_48.png",
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/TimeStopRight_48.png",
                                           Properties.Resources.CommandToolTipTimeSpanNavigateCurrent);
                }
                return timeSpanNavigateCurrent;
            }
        }
        /// <summary>
        /// Command to refresh the timespan.
        /// </summary>
        public static RibbonCommand TimeRangeRefresh
        {
            get
            {
                if (timerangeRefresh == null)
                {
                    // Like every Time Chooser command, this passes one image path twice, so
                    // refresh_48 serves both the large and the small slot.
                    timerangeRefresh = new RibbonCommand("TimeRangeRefresh", typeof(QuaneniaSoftware.Windows.Controls.Ribbon.Ribbon), Properties.Resources.CommandLabelTimeRangeRefresh,
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/refresh_48.png",
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/refresh_48.png",
                                           Properties.Resources.CommandToolTipTimeRangeRefresh);
                }
                return timerangeRefresh;
            }
        }

        /// <summary>
        /// Command to zoom time range in.
        /// </summary>
        public static RibbonCommand TimeRangeZoomIn
        {
            get
            {
                if (timerangeZoomIn == null)
                {
                    // The zoom images carry no size in their file names, and zoom_in.png fills
                    // both slots, as zoom_out.png does for TimeRangeZoomOut.
                    timerangeZoomIn = new RibbonCommand("TimeRangeZoomIn", typeof(QuaneniaSoftware.Windows.Controls.Ribbon.Ribbon), Properties.Resources.CommandLabelTimeRangeZoomIn,
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/zoom_in.png",
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/zoom_in.png",
                                           Properties.Resources.CommandToolTipTimeRangeZoomIn);
                }
                return timerangeZoomIn;
            }
        }
        /// <summary>
        /// Command to zoom time range out.
        /// </summary>
        public static RibbonCommand TimeRangeZoomOut
        {
            get
            {
                if (timerangeZoomOut == null)
                {
                    // The label and tooltip come from the TimeRangeZoomOut resource entries, while
                    // the name string stays fixed whatever culture those resources are read in.
                    timerangeZoomOut = new RibbonCommand("TimeRangeZoomOut", typeof(QuaneniaSoftware.Windows.Controls.Ribbon.Ribbon), Properties.Resources.CommandLabelTimeRangeZoomOut,
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/zoom_out.png",
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/zoom_out.png",
                                           Properties.Resources.CommandToolTipTimeRangeZoomOut);
                }
                return timerangeZoomOut;
            }
        }

        /// <summary>
        /// Command to zoom time range to the non-zoom level.
        /// </summary>
        public static RibbonCommand TimeRangeZoomNone
        {
            get
            {
                if (timerangeZoomNone == null)
                {
                    // Uses view_1_1.png for both sizes, in the same way the other zoom commands
                    // reuse their own image.
                    timerangeZoomNone = new RibbonCommand("TimeRangeZoomNone", typeof(QuaneniaSoftware.Windows.Controls.Ribbon.Ribbon), Properties.Resources.CommandLabelTimeRangeZoomNone,
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/view_1_1.png",
                                           "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/view_1_1.png",
                                           Properties.Resources.CommandToolTipTimeRangeZoomNone);
                }
                // Like the others, this command is never replaced after its first build, because
                // no code in the class assigns the field outside this branch.
                return timerangeZoomNone;
            }
        }

        #endregion
        #endregion  //Commands
    }
}
