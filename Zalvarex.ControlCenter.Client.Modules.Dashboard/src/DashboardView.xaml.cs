using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using QuaneniaSoftware.Windows.Controls.Docking;
using Zalvarex.ControlCenter.Client.Components;
using Zalvarex.ControlCenter.Client.Components.IF;
using Zalvarex.ControlCenter.Client.IF;
using Zalvarex.ControlCenter.Client.Model;
using Zalvarex.ControlCenter.Client.Model.ObjectQueryServiceReference;
using Zalvarex.ControlCenter.Services.Logger;
using Zalvarex.ControlCenter.SharedData.Main;

namespace Zalvarex.ControlCenter.Client.Modules.Dashboard
{
    /// <summary>
    /// The workspace of the dashboard module. It holds the open dashboards as documents of its
    /// dock site, puts the widget toolbar into the navigation bar while the module is active, shows
    /// the property view of the active widget and hands the time range down to the dashboards.
    /// </summary>
    public partial class DashboardView : UserControl
    {
        [Import("NavigationBar", typeof(INavigationBar))]
        private Lazy<INavigationBar> _navigationBar;

        [Import("PropertyViewManager", typeof(IPropertyViewManager))]
        private Lazy<IPropertyViewManager> _propertyViewManager;

        private readonly List<Dashboard> _dashboards = new List<Dashboard>();
        private Toolbar.Toolbar _toolbar;
        private UserControl _propertyView;
        private Timerange _timerange;
        private Timeslider _timeslider = new Timeslider();

        /// <summary>
        /// Raised when a dashboard, group panel or widget of any open dashboard becomes active. The
        /// dock sites of the dashboards and panels lie inside this view's dock site, so their
        /// events bubble up to it.
        /// </summary>
        public event EventHandler<DockingWindowEventArgs> WindowActivated;

        public event EventHandler<DockingWindowEventArgs> WindowDeactivated;

        /// <summary>
        /// Raised when a widget of an open dashboard is zoomed.
        /// </summary>
        public event EventHandler<Zoom> ZoomChanged;

        public DashboardView()
        {
            InitializeComponent();
            ComponentManager.Instance.ComposePart(this);

            _dockSite.WindowActivated += OnWindowActivated;
            _dockSite.WindowDeactivated += OnWindowDeactivated;
        }

        public Timerange Timerange
        {
            get { return _timerange; }
            set
            {
                _timerange = value;
                foreach (Dashboard dashboard in OpenDashboards)
                {
                    dashboard.Timerange = value;
                }
            }
        }

        public Timeslider Timeslider
        {
            get { return _timeslider; }
            set
            {
                _timeslider = value;
                foreach (Dashboard dashboard in OpenDashboards)
                {
                    dashboard.Timeslider = value;
                }
            }
        }

        /// <summary>
        /// The dashboards not yet destroyed; one that the server deleted destroys itself.
        /// </summary>
        private List<Dashboard> OpenDashboards
        {
            get
            {
                _dashboards.RemoveAll(d => d.DockSite == null);
                return _dashboards.ToList();
            }
        }

        public void Activate()
        {
            if (_toolbar == null)
            {
                _toolbar = new Toolbar.Toolbar();
            }
            _navigationBar.Value.AddExpander(Properties.Resources.TilteWidgetsToolbar, null, null, _toolbar);

            foreach (Dashboard dashboard in OpenDashboards)
            {
                dashboard.Enable();
            }
        }

        public void Dectivate()
        {
            HidePropertyView();
            foreach (Dashboard dashboard in OpenDashboards)
            {
                dashboard.Disable();
            }
            if (_toolbar != null)
            {
                _navigationBar.Value.RemoveExpander(_toolbar);
            }
        }

        public bool IsDashboardOpen(int dashboardId)
        {
            return OpenDashboards.Any(d => d.DashboardId == dashboardId && d.IsOpen);
        }

        /// <summary>
        /// Creates an empty, unnamed dashboard in the given group; the first Save asks for its name.
        /// </summary>
        public void NewDashboard(DTObject group)
        {
            Dashboard dashboard = CreateDashboard();
            dashboard.GroupId = group.Id;
            dashboard.DashboardName = Properties.Resources.TextUntiltledDashboardName;
            dashboard.Activate();
        }

        public void OpenDashboard(DTObject node, DTObject group)
        {
            OpenDashboard(node.Id, group != null ? group.Id : 0);
        }

        /// <summary>
        /// Loads the dashboard from the server and shows it. A group id below 1 (a start by id
        /// alone) leaves the parent group as the server has it.
        /// </summary>
        public void OpenDashboard(int dashboardId, int groupId)
        {
            Dashboard open = OpenDashboards.FirstOrDefault(d => d.DashboardId == dashboardId && d.IsOpen);
            if (open != null)
            {
                MessageBox.Show(String.Format(Properties.Resources.MsgDashboardAlreadyOpen, open.DashboardName), Properties.Resources.TitleOpenDashboard, MessageBoxButton.OK, MessageBoxImage.Information);
                open.Activate();
                return;
            }

            Dashboard dashboard = CreateDashboard();
            if (groupId > 0)
            {
                dashboard.GroupId = groupId;
            }
            if (!dashboard.Load(dashboardId))
            {
                Logger.Instance.Warning(Priority.Medium, String.Format("Dashboard {0} could not be loaded.", dashboardId));
                DestroyDashboard(dashboard);
                return;
            }
            dashboard.Activate();
        }

        /// <summary>
        /// Opens an unnamed copy of the dashboard in the same group; it is stored when it is saved.
        /// </summary>
        public void CopyDashboard(Dashboard source)
        {
            Dashboard copy = CreateDashboard();
            try
            {
                copy.LoadFromXml(source.GetXmlData().OuterXml);
            }
            catch (Exception ex)
            {
                Logger.Instance.Exception(ex);
                DestroyDashboard(copy);
                MessageBox.Show(ex.Message, Properties.Resources.TitleCopyDashboard, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            copy.GroupId = source.GroupId;
            copy.DashboardName = String.Format(Properties.Resources.TextCopyOfDashboard, source.DashboardName);
            copy.Activate();
        }

        /// <summary>
        /// After a confirmation, deletes a stored dashboard on the server and closes it.
        /// </summary>
        public void DeleteDashboard(Dashboard dashboard)
        {
            if (MessageBox.Show(String.Format(Properties.Resources.QuestionDeleteDashboard, dashboard.DashboardName), Properties.Resources.TitleDeleteDashboard, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) != MessageBoxResult.Yes)
            {
                return;
            }

            if (dashboard.DashboardId >= 0)
            {
                try
                {
                    MainService.Instance.DeleteObject(PersistObjectType.DASHBOARD, dashboard.DashboardId);
                }
                catch (Exception ex)
                {
                    Logger.Instance.Exception(ex);
                    MessageBox.Show(ex.Message, Properties.Resources.TitleDeleteDashboard, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
            DestroyDashboard(dashboard);
        }

        private Dashboard CreateDashboard()
        {
            Dashboard dashboard = new Dashboard(this, _dockSite);
            dashboard.Timeslider = Timeslider;
            dashboard.ZoomChanged += OnZoomChanged;
            _dashboards.Add(dashboard);
            return dashboard;
        }

        private void DestroyDashboard(Dashboard dashboard)
        {
            dashboard.ZoomChanged -= OnZoomChanged;
            _dashboards.Remove(dashboard);
            dashboard.Destroy();
        }

        /// <summary>
        /// A dashboard closed from the ribbon asks to be saved when it has changes; Cancel, or a
        /// save that fails, opens it again. Otherwise it is destroyed.
        /// </summary>
        private void OnDashboardClosed(Dashboard dashboard)
        {
            if (dashboard.IsOpen || dashboard.DockSite == null)
            {
                return;
            }

            if (dashboard.IsModified)
            {
                MessageBoxResult result = MessageBox.Show(String.Format(Properties.Resources.QuestionSaveDashboardBeforeClose, dashboard.DashboardName), Properties.Resources.TitleCloseDashboard, MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Cancel);
                if (result == MessageBoxResult.Cancel || (result == MessageBoxResult.Yes && !dashboard.Save()))
                {
                    dashboard.Activate();
                    return;
                }
            }
            DestroyDashboard(dashboard);
        }

        private void OnWindowActivated(object sender, DockingWindowEventArgs e)
        {
            ShowPropertyView(e.Window);

            if (WindowActivated != null)
            {
                WindowActivated(this, e);
            }
        }

        private void OnWindowDeactivated(object sender, DockingWindowEventArgs e)
        {
            if (e.Window is Widget && ((Widget)e.Window).PropertyView == _propertyView)
            {
                HidePropertyView();
            }

            if (WindowDeactivated != null)
            {
                WindowDeactivated(this, e);
            }

            // A dashboard that was closed loses the activation; it is handled once the dock site
            // has finished closing it.
            Dashboard dashboard = e.Window as Dashboard;
            if (dashboard != null && !dashboard.IsOpen)
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => OnDashboardClosed(dashboard)));
            }
        }

        private void OnZoomChanged(object sender, Zoom e)
        {
            if (ZoomChanged != null)
            {
                ZoomChanged(sender, e);
            }
        }

        /// <summary>
        /// Shows the property view of an active widget in the shell, in place of the one shown.
        /// </summary>
        private void ShowPropertyView(DockingWindow window)
        {
            Widget widget = window as Widget;
            if (widget == null || widget.PropertyView == null || widget.PropertyView == _propertyView)
            {
                return;
            }
            HidePropertyView();
            _propertyView = widget.PropertyView;
            _propertyViewManager.Value.RegisterPropertyView(_propertyView, widget.Name, Properties.Resources.TitleWidgetProperties, null);
        }

        private void HidePropertyView()
        {
            if (_propertyView != null)
            {
                _propertyViewManager.Value.UnregisterPropertyView(_propertyView);
                _propertyView = null;
            }
        }
    }
}
