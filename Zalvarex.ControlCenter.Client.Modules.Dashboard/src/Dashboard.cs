/*
 * Provides a dockable dashboard document that hosts widgets and group panels as tool windows in a
 * dock site. It saves and restores them as one XML document, either through the object service or
 * through a local file. Interaction mode, timerange, timeslider, enable/disable and modified-reset
 * calls are forwarded to each tool window that implements the matching interface, and new widgets
 * are given the current values when they are created. Unsaved changes are tracked in IsModified
 * and shown as a trailing asterisk in the window title. Once the dashboard has a non-negative id,
 * a live object query follows the stored node, renames the dashboard when the server name changes
 * and destroys it when the node is removed.
 */
using QuaneniaSoftware.Windows.Controls.Docking;
using QuaneniaSoftware.Windows.Controls.Ribbon.Controls;
using Zalvarex.ControlCenter.Client.Components.IF;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.IF;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using Zalvarex.ControlCenter.Client.Modules.Dashboard.Toolbar;
using Zalvarex.ControlCenter.Client.Model;
using Zalvarex.ControlCenter.Client.Model.ObjectQueryServiceReference;
using System.IO;
using Microsoft.Win32;
using System.Windows.Input;
using Zalvarex.ControlCenter.Services.Logger;
using Zalvarex.ControlCenter.Client.Widgets.Space.IF;
using Zalvarex.ControlCenter.Client.Widgets.Memo.IF;
using System.Windows.Controls;
using Zalvarex.ControlCenter.SharedData.Main;
using System.Windows.Media.Animation;
using Zalvarex.ControlCenter.Client.Modules.Dashboard.Dialogs;
using Zalvarex.ControlCenter.Client.Utility;
using QuaneniaSoftware.Windows.Controls.Docking.Serialization;
using QuaneniaSoftware.Windows.Controls.Docking.Primitives;
using Zalvarex.ControlCenter.Client.Components;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.IF.Types;

namespace Zalvarex.ControlCenter.Client.Modules.Dashboard
{
    public partial class Dashboard : DocumentWindow, IInteractionMode, ITimerange, ITimeslider, IZoomable, IActivator, IModifyable, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// -1 means the dashboard has never been stored. Assigning through DashboardId, rather than
        /// this field, is what starts or stops the node query.
        /// </summary>
        private int _dashboardId = -1;
        private string _dashboardName = "Untitled";
        /// <summary>
        /// Stays true until Save, Load or a Rename with a new name gives the dashboard a name.
        /// While it is true, Save first asks for a name through DashboardNameDialog.
        /// </summary>
        private bool _unnamed = true;
        private bool _isModified;
        private DashboardView _dashboardView;
        /// <summary>
        /// Created on first use by LoadFromXml or GetXmlData and reused after that. Both directions
        /// of the layout round trip share this one serializer.
        /// </summary>
        private DockSiteLayoutSerializer _layoutSerializer;
        /// <summary>
        /// Live query on the stored dashboard node. It is null while no non-negative id has been
        /// set, and after destroyNodePropertiesQuery has run.
        /// </summary>
        private ObjectQuery _nodePropertiesQuery;
        /// <summary>
        /// Zero means no parent group. Save writes ParentGroup only for a non-zero value.
        /// </summary>
        private int _groupId;

        /// <summary>
        /// Dependency property registrations. A new dashboard starts in Design mode. The Timerange
        /// and Timeslider defaults are single instances held in the metadata, so every Dashboard
        /// that has not assigned its own value reads those same objects.
        /// </summary>
        public static readonly DependencyProperty InteractionModeProperty = DependencyProperty.Register("InteractionMode", typeof(InteractionMode), typeof(Dashboard), new PropertyMetadata(InteractionMode.Design));
        public static readonly DependencyProperty TimerangeProperty = DependencyProperty.Register("Timerange", typeof(Timerange), typeof(Dashboard), new PropertyMetadata(new Timerange()));
        public static readonly DependencyProperty TimesliderProperty = DependencyProperty.Register("Timeslider", typeof(Timeslider), typeof(Dashboard), new PropertyMetadata(new Timeslider()));

        /// <summary>
        /// The setter has side effects. Any value of 0 or more (re)subscribes the node query for
        /// that id, and a negative value tears the query down. For example, when Save receives id
        /// 42 from the service, assigning it here starts following node 42.
        /// </summary>
        public int DashboardId
        {
            get
            {
                return _dashboardId;
            }
            set
            {
                _dashboardId = value;
                if (_dashboardId >= 0)
                {
                    GetNodeProperties(_dashboardId);
                }
                else
                {
                    destroyNodePropertiesQuery();
                }
            }
        }

        public int GroupId
        {
            get
            {
                return _groupId;
            }
            set
            {
                _groupId = value;
            }
        }

        /// <summary>
        /// The setter rebuilds the title from the new name and the current IsModified flag. For
        /// example, "Plant" while modified gives the title "Plant*". Server-side renames arrive
        /// here through the node query handlers.
        /// </summary>
        public string DashboardName
        {
            get
            {
                return _dashboardName;
            }
            set
            {
                _dashboardName = value;
                this.Title = _dashboardName + (IsModified ? "*" : "");
            }
        }

        /// <summary>
        /// Passes through to the dock site background. Brushes are compared by their string form,
        /// so assigning another brush with the same colour (both "#FFFFFFFF") does not mark the
        /// dashboard modified. value must not be null, because its string form is taken before the
        /// assignment.
        /// </summary>
        public Brush Background
        {
            get
            {
                return _dockSite.Background;
            }
            set
            {
                if (!_dockSite.Background.ToString().Equals(value.ToString()))
                {
                    IsModified = true;
                }
                _dockSite.Background = value;
            }
        }

        public DockingWindow ActiveWindow
        {
            get { return _dockSite.ActiveWindow; }
        }

        /// <summary>
        /// Assigning the current mode returns early, which avoids another walk over the tool
        /// windows and the whole visual tree. A real change is pushed to each IInteractionMode tool
        /// window, and then splitter visibility is refreshed for the new mode.
        /// </summary>
        public Zalvarex.ControlCenter.Client.Components.IF.InteractionMode InteractionMode
        {
            get 
            { 
                return (Zalvarex.ControlCenter.Client.Components.IF.InteractionMode)GetValue(InteractionModeProperty);
            }
            set
            {
                if (InteractionMode == value)
                {
                    return;
                }
                SetValue(InteractionModeProperty, value);
                foreach (ToolWindow toolWindow in _dockSite.ToolWindows)
                {
                    IInteractionMode interactionMode = toolWindow as IInteractionMode;
                    if (interactionMode != null)
                    {
                        interactionMode.InteractionMode = value;
                    }
                }
                UpdateContainerSplitterStyle(_dockSite);
            }
        }

        /// <summary>
        /// Unlike InteractionMode, this setter has no equality check, so every assignment is pushed
        /// again to each ITimerange tool window. Widgets created later pick up the value in
        /// CreateWidget.
        /// </summary>
        public Timerange Timerange
        {
            get
            {
                return (Timerange)GetValue(TimerangeProperty);
            }
            set
            {
                SetValue(TimerangeProperty, value);
                foreach (ToolWindow toolWindow in _dockSite.ToolWindows)
                {
                    ITimerange timerange = toolWindow as ITimerange;
                    if (timerange != null)
                    {
                        timerange.Timerange = value;
                    }
                }
            }
        }

        /// <summary>
        /// Same forwarding as Timerange, but to tool windows that implement ITimeslider.
        /// </summary>
        public Timeslider Timeslider
        {
            get
            {
                return (Timeslider)GetValue(TimesliderProperty);
            }
            set
            {
                SetValue(TimesliderProperty, value);
                foreach (ToolWindow toolWindow in _dockSite.ToolWindows)
                {
                    ITimeslider timeslider = toolWindow as ITimeslider;
                    if (timeslider != null)
                    {
                        timeslider.Timeslider = value;
                    }
                }
            }
        }

        /// <summary>
        /// Re-raised from widgets and group panels by OnZoomChanged, with the child still passed as
        /// sender.
        /// </summary>
        public event EventHandler<Zoom> ZoomChanged;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// DataContext is set to this instance before InitializeComponent, so bindings created by
        /// the markup resolve against the dashboard itself. The timerange is copied from the owning
        /// view. Hooking LayoutUpdated makes container styles follow every later layout pass.
        /// </summary>
        public Dashboard(DashboardView dashboardView, DockSite dockSite)
            :base(dockSite)
        {
            _dashboardView = dashboardView;
            this.DataContext = this;
            InitializeComponent();

            Timerange = _dashboardView.Timerange;

            this.DragOver += OnDragOver;
            this.Drop += OnDrop;
            _dockSite.LayoutUpdated += OnLayoutUpdated;
            Enable();
        }

        #region IActivator

        /// <summary>
        /// Forwards to each tool window that implements IActivator. Other tool windows are skipped,
        /// and with no tool windows this does nothing.
        /// </summary>
        public void Enable()
        {
            foreach (ToolWindow toolWindow in _dockSite.ToolWindows)
            {
                var component = toolWindow as IActivator;
                if (component != null)
                {
                    component.Enable();
                }
            }
        }

        public void Disable()
        {
            foreach (ToolWindow toolWindow in _dockSite.ToolWindows)
            {
                var component = toolWindow as IActivator;
                if (component != null)
                {
                    component.Disable();
                }
            }
        }

        #endregion

        #region IModifyable

        /// <summary>
        /// The setter only updates the flag and the title, for example "Plant" becomes "Plant*".
        /// Child windows are not touched; ResetModified clears them.
        /// </summary>
        public bool IsModified
        {
            get
            {
                return _isModified;
            }
            set
            {
                _isModified = value;
                if (_isModified)
                {
                    Title = DashboardName + "*";
                }
                else
                {
                    Title = DashboardName;
                }
            }
        }

        /// <summary>
        /// Clears the dashboard's own flag first, then calls ResetModified on each IModifyable tool
        /// window. Save and Load call this after a successful round trip.
        /// </summary>
        public void ResetModified()
        {
            IsModified = false;
            foreach (ToolWindow toolWindow in _dockSite.ToolWindows)
            {
                var component = toolWindow as IModifyable;
                if (component != null)
                {
                    component.ResetModified();
                }
            }
        }

        #endregion

        #region IExportable

        /// <summary>
        /// Writes the dashboard to a user-chosen XML file. Without the edit privilege it returns
        /// silently. The suggested name joins the dashboard name and the resource extension, so
        /// "Plant" gives "Plant." followed by that extension. Overwriting an existing file needs an
        /// explicit Yes, and the prompt defaults to No.
        /// </summary>
        public void Export()
        {
            if (!UserManager.Instance.HasPrivilege(Privileges.SMC_DASHBOARD_EDIT))
            {
                return;
            }

            string defaultFilename = String.Format("{0}.{1}", DashboardName, Properties.Resources.DashboardFileExtension);

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = defaultFilename;
            saveFileDialog.Title = Properties.Resources.TitleExportDashboard;
            saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            saveFileDialog.DefaultExt = Properties.Resources.DashboardFileExtension;
            saveFileDialog.Filter = String.Format(Properties.Resources.ExportDashboardFilter, Properties.Resources.DashboardFileExtension);
            saveFileDialog.FilterIndex = 0;
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.AddExtension = true;
            // The target file may be new, so only the folder has to exist.
            saveFileDialog.CheckFileExists = false;
            saveFileDialog.CheckPathExists = true;

            if (saveFileDialog.ShowDialog() != true)
            {
                return;   // user canceled dialog
            }

            defaultFilename = saveFileDialog.FileName.Trim();

            if (File.Exists(defaultFilename))
            {
                if (MessageBox.Show(String.Format(Properties.Resources.QuestionOverwriteExistingDashboard, saveFileDialog.FileName), Properties.Resources.TitleExportDashboard, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) != MessageBoxResult.Yes)
                {
                    return;   // user canceled dialog
                }

                Logger.Instance.Information(Priority.Medium, "The user has acceptet to overwrite the existing file: " + saveFileDialog.FileName);
            }

            // The wait cursor is cleared after the try block, so it is reset whether the write
            // succeeds or its exception is shown.
            Mouse.OverrideCursor = Cursors.Wait;

            // export to XML file
            try
            {
                // GetXmlData returns the Dashboard element. Saving its OwnerDocument writes the
                // whole document, including that root.
                GetXmlData().OwnerDocument.Save(defaultFilename);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.TitleExportDashboard, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
            }

            Mouse.OverrideCursor = null;
        }

        #endregion

        #region IImportable

        /// <summary>
        /// Replaces the current content with a dashboard read from an XML file. It needs the edit
        /// privilege. The file is read completely before any question is asked, and confirmation is
        /// requested only when the dock site already holds tool windows. Id and name are not
        /// changed, so a later Save writes over the stored dashboard, if there is one.
        /// </summary>
        public void Import()
        {
            if (!UserManager.Instance.HasPrivilege(Privileges.SMC_DASHBOARD_EDIT))
            {
                return;
            }

            OpenFileDialog openFileDialog = new OpenFileDialog();

            openFileDialog.FileName = String.Format("*.{0}", Properties.Resources.DashboardFileExtension);
            openFileDialog.Title = Properties.Resources.TitleImportDashboard;
            openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            openFileDialog.Filter = String.Format(Properties.Resources.ExportDashboardFilter, Properties.Resources.DashboardFileExtension);
            openFileDialog.FilterIndex = 0;
            openFileDialog.RestoreDirectory = true;
            openFileDialog.AddExtension = true;
            openFileDialog.CheckFileExists = true;
            openFileDialog.CheckPathExists = true;

            if (openFileDialog.ShowDialog() != true)
            {
                return;     // user canceled dialog
            }

            string filename = openFileDialog.FileName.Trim();

            if (filename.Equals(""))
            {
                return;
            }

            if (!File.Exists(filename))
            {
                return;
            }

            Mouse.OverrideCursor = Cursors.Wait;

            // import from XML file
            string xml = "";
            using (StreamReader reader = File.OpenText(filename))
            {
                xml = reader.ReadToEnd();
            }

            if (_dockSite.ToolWindows.Count > 0)
            {
                // Declining here must clear the wait cursor itself, because this return bypasses
                // the reset at the end of the method.
                if (MessageBox.Show(String.Format(Properties.Resources.QuestionOverwriteCurrentDashboard), Properties.Resources.TitleImportDashboard, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                {
                    Mouse.OverrideCursor = null;
                    return;     // user canceled question 
                }
            }

            // LoadFromXml marks the dashboard modified, so a successful import leaves the title
            // with an asterisk. Parse and structure errors are shown in a message box with the
            // import title.
            try
            {
                LoadFromXml(xml);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.TitleImportDashboard, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
            }

            Mouse.OverrideCursor = null;
        }

        #endregion

        #region ISaveable

        /// <summary>
        /// Stores the dashboard through the object service and returns true only when SaveObject
        /// succeeded. An unnamed dashboard first asks for a name, and cancelling that dialog
        /// returns false without saving. Only an id above zero is sent as Identifier; with -1 the
        /// object goes without one.
        /// </summary>
        public bool Save()
        {
            if (!UserManager.Instance.HasPrivilege(Privileges.SMC_DASHBOARD_EDIT))
            {
                return false;
            }

            string name;
            if (_unnamed)
            {
                DashboardNameDialog dlg = new DashboardNameDialog(this);
                dlg.DashboardName = DashboardName;
                dlg.ShowDialog();
                if (dlg.DialogResult != true)
                {
                    return false;
                }
                name = dlg.DashboardName;
            }
            else
            {
                name = DashboardName;
            }

            Mouse.OverrideCursor = Cursors.Wait;

            // save to object service
            PersistObject o = new PersistObject(PersistObjectType.DASHBOARD);
            if (DashboardId > 0)
            {
                o.PropertyTable["Identifier"] = DashboardId;
            }

            if (GroupId != 0)
            {
                o.PropertyTable["ParentGroup"] = GroupId;
            }
            // The full XML document is sent as the Xml property, and Load reads the same property
            // back.
            o.PropertyTable["Xml"] = GetXmlData().OuterXml;
            o.Name = name;
            try
            {
                // The returned id goes through the DashboardId setter, so the node query starts
                // following the stored object. The name, the named flag and the modified state are
                // updated only after the service call returns without throwing.
                DashboardId = MainService.Instance.SaveObject(o);
                DashboardName = o.Name;
                _unnamed = false;
                ResetModified();
                Mouse.OverrideCursor = null;
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.TitleSaveDashboard, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
            }
            Mouse.OverrideCursor = null;
            return false;
        }

        /// <summary>
        /// Needs the edit privilege and a confirmed dialog. For a stored dashboard (id 0 or more),
        /// only Identifier and Name are sent to the service. A service error restores the cursor
        /// and returns before any local change. If the name differs, it is then applied locally,
        /// which sets IsModified after ResetModified has already run.
        /// </summary>
        public void Rename()
        {
            if (!UserManager.Instance.HasPrivilege(Privileges.SMC_DASHBOARD_EDIT))
            {
                return;
            }

            DashboardNameDialog dlg = new DashboardNameDialog(this);
            dlg.DashboardName = DashboardName;
            dlg.ShowDialog();
            if (dlg.DialogResult == true)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                if (DashboardId >= 0)
                {
                    // save to object service
                    PersistObject o = new PersistObject(PersistObjectType.DASHBOARD);
                    if (DashboardId >= 0)
                    {
                        o.PropertyTable["Identifier"] = DashboardId;
                    }
                    o.Name = dlg.DashboardName;
                    try
                    {
                        MainService.Instance.SaveObject(o);
                        ResetModified();
                    }
                    catch (Exception ex)
                    {
                        Mouse.OverrideCursor = null;
                        MessageBox.Show(ex.Message, Properties.Resources.TitleRenameDashboard, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                        return;
                    }
                }
                if (DashboardName != dlg.DashboardName)
                {
                    DashboardName = dlg.DashboardName;
                    _unnamed = false;
                    IsModified = true;
                }
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Loads a stored dashboard by id and needs the view privilege. A missing or non-string Xml
        /// property returns false without a message. Id, name and the named flag are set only after
        /// LoadFromXml returns. ResetModified clears the modified state that LoadFromXml and
        /// CreateWidget set. LoadFromXml returns silently on a version mismatch or a missing
        /// privilege, and in those cases this method still reports true.
        /// </summary>
        public bool Load(int dashboardId)
        {
            if (!UserManager.Instance.HasPrivilege(Privileges.SMC_DASHBOARD_VIEW))
            {
                return false;
            }

            // load from object service
            try
            {
                PersistObject o = MainService.Instance.LoadObject(PersistObjectType.DASHBOARD, dashboardId);
                string xml = o.PropertyTable["Xml"] as string;
                if (xml == null)
                {
                    return false;
                }
                LoadFromXml(xml);
                DashboardId = o.Identifier;
                DashboardName = o.Name;
                _unnamed = false;
                ResetModified();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.TitleLoadDashboard, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the dashboard from a document in the GetXmlData format. Clearing the
        /// XmlResolver stops the parser from resolving external DTDs or entities. Only Version
        /// "1.0" is accepted; any other value is logged, shown and leaves the current content in
        /// place, because the check runs before Clear.
        /// </summary>
        public void LoadFromXml(string xml)
        {
            if (!UserManager.Instance.HasPrivilege(Privileges.SMC_DASHBOARD_VIEW))
            {
                return;
            }

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);

            // A document without a Dashboard element or Version attribute throws here. Load and
            // Import show such errors through their catch.
            XmlNode dashboardNode = doc.SelectSingleNode(String.Format("//{0}", "Dashboard"));
            string version = dashboardNode.Attributes["Version"].Value;
            if (version != "1.0")
            {
                Logger.Instance.Warning(Priority.Medium, String.Format(Properties.Resources.ErrorDashboardVersionNotSupported, version));
                MessageBox.Show(String.Format(Properties.Resources.ErrorDashboardVersionNotSupported, version), Properties.Resources.TitleLoadDashboard, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                return;
            }

            Clear();

            // Set right after Clear, so an imported dashboard is marked modified. Load undoes this
            // through ResetModified.
            IsModified = true;

            // Background is optional; without the attribute the current dock site background is
            // kept.
            if (dashboardNode.Attributes["Background"] != null)
            {
                Background = new BrushConverter().ConvertFromString(dashboardNode.Attributes["Background"].Value) as Brush;
            }

            XmlNodeList widgetNodeList = doc.SelectNodes(String.Format("//{0}/{1}/{2}", "Dashboard", "Widgets", "Widget"));
            foreach (XmlNode widgetNode in widgetNodeList)
            {
                ComponentType widgetType;
                // A Type value that does not parse as ComponentType skips that Widget element
                // without any log entry. Name and Type are read by indexer, so a Widget element
                // without them throws, and Load or Import catches it.
                if (Enum.TryParse<ComponentType>(widgetNode.Attributes["Type"].Value, out widgetType))
                {
                    string widgetName = widgetNode.Attributes["Name"].Value;
                    XmlNode dataNode = widgetNode.SelectSingleNode(String.Format("./{0}", "Data"));
                    IComponent control = null;
                    switch (widgetType)
                    {
                        case ComponentType.DataWidget:
                            control = ComponentManager.Instance.GetComponent<IComponentFactory<IWidgetConfiguration>>().Load(dataNode);
                            break;

                        case ComponentType.Memo:
                            control = ComponentManager.Instance.GetComponent<IComponentFactory<IMemo>>().Load(dataNode);
                            break;

                        case ComponentType.Space:
                            control = ComponentManager.Instance.GetComponent<IComponentFactory<ISpace>>().Load(dataNode);
                            break;

                        default:
                            Logger.Instance.Warning(Priority.Medium, "Unknown widget type: " + widgetNode.Attributes["Type"].Value);
                            break;
                    }
                    // The saved name is passed on, so CreateWidget restores it and does not
                    // activate the widget.
                    CreateWidget(control, widgetName);
                }
            }

            XmlNodeList panelNodeList = doc.SelectNodes(String.Format("//{0}/{1}/{2}", "Dashboard", "Panels", "GroupPanel"));
            foreach (XmlNode panelNode in panelNodeList)
            {
                // Each panel is built with this dashboard and the dock site, then fills itself
                // from its element. Its events are hooked here because it does not go through
                // CreateWidget.
                GroupPanel panel = new GroupPanel(this, _dockSite);
                panel.Load(panelNode, true);
                panel.PropertyChanged += OnPropertyChanged;
                panel.ZoomChanged += OnZoomChanged;
            }

            // The layout is applied last, after all widgets and panels exist, so the serialized
            // arrangement is applied to those windows. A missing Layout element throws at
            // InnerXml.
            XmlNode layoutNode = doc.SelectSingleNode(String.Format("//{0}/{1}", "Dashboard", "Layout"));
            if (_layoutSerializer == null)
            {
                _layoutSerializer = new DockSiteLayoutSerializer();
            }
            _layoutSerializer.LoadFromString(layoutNode.InnerXml, _dockSite);
        }

        /// <summary>
        /// This builds the document that LoadFromXml reads back. For example: Dashboard
        /// Name="Plant" Version="1.0" Background="#FFFFFFFF", containing Widgets/Widget Name
        /// Type="Memo" with Data Version="1.0", then Panels, then Layout holding the
        /// serializer string. The Dashboard node is returned, and its OwnerDocument holds the whole
        /// file.
        /// </summary>
        public XmlNode GetXmlData()
        {
            XmlDocument doc = new XmlDocument();

            XmlNode dashboardNode = doc.CreateElement("Dashboard");

            XmlAttribute dashboardNameAttr = doc.CreateAttribute("Name");
            dashboardNameAttr.Value = DashboardName;
            dashboardNode.Attributes.Append(dashboardNameAttr);

            XmlAttribute versionAttr = doc.CreateAttribute("Version");
            versionAttr.Value = "1.0";
            dashboardNode.Attributes.Append(versionAttr);

            XmlAttribute backgroundAttr = doc.CreateAttribute("Background");
            backgroundAttr.Value = new BrushConverter().ConvertToString(Background);
            dashboardNode.Attributes.Append(backgroundAttr);

            doc.AppendChild(dashboardNode);

            XmlNode widgetsNode = doc.CreateElement("Widgets");
            XmlNode groupsNode = doc.CreateElement("Panels");

            // Only Widget and GroupPanel tool windows are written, and any other tool window type
            // is left out. Each widget gets a Data element with Version "1.0" and fills it through
            // Save. Group panels append their own elements under Panels.
            foreach (ToolWindow toolWindow in _dockSite.ToolWindows)
            {
                Widget widget = toolWindow as Widget;
                if (widget != null)
                {
                    XmlNode widgetNode = doc.CreateElement("Widget");
                    XmlAttribute nameAttr = doc.CreateAttribute("Name");
                    widgetNode.Attributes.Append(nameAttr);
                    XmlAttribute typeAttr = doc.CreateAttribute("Type");
                    widgetNode.Attributes.Append(typeAttr);
                    // Written as the enum name, which LoadFromXml parses back with Enum.TryParse
                    // into ComponentType.
                    typeAttr.Value = widget.Type.ToString();
                    
                    nameAttr.Value = widget.Name;
                    widgetsNode.AppendChild(widgetNode);

                    XmlNode dataNode = doc.CreateElement("Data");
                    XmlAttribute dataVersionAttr = doc.CreateAttribute("Version");
                    dataVersionAttr.Value = "1.0";
                    dataNode.Attributes.Append(dataVersionAttr);
                    widgetNode.AppendChild(dataNode);

                    widget.Save(dataNode);
                }
                else
                {
                    GroupPanel groupPanel = toolWindow as GroupPanel;
                    if (groupPanel != null)
                    {
                        groupPanel.Save(groupsNode);
                    }
                }
            }
            dashboardNode.AppendChild(widgetsNode);
            dashboardNode.AppendChild(groupsNode);

            XmlNode layoutNode = doc.CreateElement("Layout");
            if (_layoutSerializer == null)
            {
                _layoutSerializer = new DockSiteLayoutSerializer();
            }
            layoutNode.InnerXml = _layoutSerializer.SaveToString(_dockSite);
            dashboardNode.AppendChild(layoutNode);

            return dashboardNode;
        }
        #endregion

        /// <summary>
        /// Clear destroys the child windows first. The node query is then torn down, so no server
        /// change reaches this window after it is gone. The docking base destroy runs last.
        /// </summary>
        public void Destroy()
        {
            Clear();
            destroyNodePropertiesQuery();
            base.Destroy(); // DockingWindow::Destroy()
        }

        /// <summary>
        /// Walks from the last index down, so if destroying a window removes it from ToolWindows
        /// the indices still to visit stay valid. Each child is unhooked from OnPropertyChanged
        /// before it is destroyed, and windows that are neither Widget nor GroupPanel are left in
        /// place.
        /// </summary>
        public void Clear()
        {
            for (int i = _dockSite.ToolWindows.Count - 1; i >= 0; i--)
            {
                Widget widget = _dockSite.ToolWindows[i] as Widget;
                if (widget != null)
                {
                    widget.PropertyChanged -= OnPropertyChanged;
                    widget.Destroy();
                }
                else
                {
                    GroupPanel group = _dockSite.ToolWindows[i] as GroupPanel;
                    if (group != null)
                    {
                        group.PropertyChanged -= OnPropertyChanged;
                        group.Destroy();
                    }
                }
            }
        }

        #region Events

        /// <summary>
        /// Runs on every layout pass of the dock site, so a container that a widget or panel has
        /// been moved into gets its style again.
        /// </summary>
        private void OnLayoutUpdated(object sender, EventArgs e)
        {
            UpdateStyles();
        }

        /// <summary>
        /// Drops are offered only in Design mode. Key states are compared for equality, so an extra
        /// modifier such as Shift rejects the drag. With the left button alone, widget
        /// configurations, component types and group panel items are accepted. Left button plus Alt
        /// accepts a PollDefinition. Every other case keeps Effects at None.
        /// </summary>
        private void OnDragOver(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.None;
            e.Handled = false;
            if (InteractionMode != Zalvarex.ControlCenter.Client.Components.IF.InteractionMode.Design)
                return;

            if (e.KeyStates == DragDropKeyStates.LeftMouseButton)
            {
                if (e.Data.GetDataPresent(typeof(IWidgetConfiguration)))
                {
                    e.Effects = DragDropEffects.Copy;
                    e.Handled = true;
                    return;
                }

                if (e.Data.GetDataPresent(typeof(ComponentType)))
                {
                    e.Effects = DragDropEffects.Copy;
                    e.Handled = true;
                    return;
                }
                if (e.Data.GetDataPresent(typeof(GroupPanelItem)))
                {
                    e.Effects = DragDropEffects.Copy;
                    e.Handled = true;
                    return;
                }
            }

            if (e.KeyStates == (DragDropKeyStates.LeftMouseButton | DragDropKeyStates.AltKey))
            {
                if (e.Data.GetDataPresent(typeof(PollDefinition)))
                {
                    e.Effects = DragDropEffects.Copy;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// At drop time the checks mirror OnDragOver without the left button: no keys for ordinary
        /// items, and Alt alone for a PollDefinition. The first matching data format wins, and each
        /// successful branch marks the event handled and returns.
        /// </summary>
        private void OnDrop(object sender, DragEventArgs e)
        {
            e.Handled = false;

            if (e.KeyStates == DragDropKeyStates.None)
            {
                if (e.Data.GetDataPresent(typeof(IWidgetConfiguration)))
                {
                    IWidgetConfiguration c = (IWidgetConfiguration)e.Data.GetData(typeof(IWidgetConfiguration));
                    // A configuration type outside the current supported list is logged, and the
                    // drop then falls through to the other format checks.
                    if (ConfigurationTypes.CurrentWidgetConfigurationTypes.Contains(c.ConfigurationType))
                    {
                        var combination = new ConfigurationControlCombination(c.ConfigurationType);
                        var control = ComponentManager.Instance.GetComponent<IComponentFactory<IWidgetConfiguration>>().CreatePart(combination);
                        CreateWidget(control, null);
                        control.Show();
                        e.Handled = true;
                        return;
                    }
                    else
                    {
                        Logger.Instance.Warning(Priority.Medium, String.Format("Data widget type not supported: {0}", c.GetType().ToString()));
                    }
                }

                if (e.Data.GetDataPresent(typeof(ComponentType)))
                {
                    ComponentType controlType = (ComponentType)(e.Data.GetData(typeof(ComponentType)));
                    switch (controlType)
                    {
                        case ComponentType.Memo:
                            // Memo and Space parts are created empty (CreatePart with null) and
                            // wrapped in a new widget.
                            IMemo m = ComponentManager.Instance.GetComponent<IComponentFactory<IMemo>>().CreatePart(null);
                            CreateWidget(m, null);
                            e.Handled = true;
                            return;

                        case ComponentType.Space:
                            ISpace s = ComponentManager.Instance.GetComponent<IComponentFactory<ISpace>>().CreatePart(null);
                            CreateWidget(s, null);
                            e.Handled = true;
                            return;

                        default:
                            Logger.Instance.Warning(Priority.Medium, String.Format("Widget type not supported: {0}", controlType.ToString()));
                            break;
                    }
                }

                if (e.Data.GetDataPresent(typeof(GroupPanelItem)))
                {
                    e.Data.GetData(typeof(GroupPanel));
                    // A new group panel is docked to the left and activated. Modified is set here
                    // directly, because panels are not created through CreateWidget.
                    GroupPanel panel = new GroupPanel(this, _dockSite);
                    panel.Dock(_dockSite, Direction.Left);
                    panel.Activate();
                    panel.PropertyChanged += OnPropertyChanged;
                    panel.ZoomChanged += OnZoomChanged;
                    IsModified = true;
                    e.Handled = true;
                    return;
                }
            }

            // An Alt drop of a poll definition creates a DetailTable data widget. The widget is
            // wrapped and shown before the poll definition is added to it. A null payload returns
            // without creating anything.
            if (e.Data.GetDataPresent(typeof(PollDefinition)) && e.KeyStates == DragDropKeyStates.AltKey)
            {
                PollDefinition pollDefinition = (PollDefinition)(e.Data.GetData(typeof(PollDefinition)));
                if (pollDefinition == null)
                {
                    return;
                }
                var combination = new ConfigurationControlCombination(WidgetConfigurationType.DetailTable);
                IWidgetConfiguration newWidget = ComponentManager.Instance.GetComponent<IComponentFactory<IWidgetConfiguration>>().CreatePart(combination);
                CreateWidget(newWidget, null);
                newWidget.Show();
                newWidget.AddElement(pollDefinition);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Wraps a component in a Widget and docks it to the left. A given name marks a restored
        /// widget, which keeps that name and is not activated. A null name marks a newly dropped
        /// widget, which is activated. The current mode, timerange and timeslider are copied in,
        /// because the property setters reach only windows that already existed.
        /// </summary>
        private Widget CreateWidget(IComponent control, string name)
        {
            Widget result = new Widget(_dockSite, control);
            result.Dock(_dockSite, Direction.Left);

            if (name != null)
            {
                result.Name = name;
            }
            else
            {
                result.Activate();
            }
            result.InteractionMode = InteractionMode;
            result.Timerange = Timerange;
            result.Timeslider = Timeslider;
            result.PropertyChanged += OnPropertyChanged;
            result.ZoomChanged += OnZoomChanged;

            // Every created widget marks the dashboard modified. Load clears this again through
            // ResetModified.
            IsModified = true;
            return result;
        }

        /// <summary>
        /// Forwards a child's zoom change unchanged, keeping the child as sender. Without
        /// subscribers nothing happens.
        /// </summary>
        private void OnZoomChanged(object sender, Zoom e)
        {
            if (ZoomChanged != null)
            {
                ZoomChanged(sender, e);
            }
        }

        /// <summary>
        /// Only an "IsModified" notification from a widget or panel matters, and it always sets the
        /// dashboard modified. A child reporting that it became unmodified therefore does not clear
        /// the dashboard. Other property names are ignored.
        /// </summary>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IsModified":
                    IsModified = true;
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region Layout

        /// <summary>
        /// Widget containers and group panel containers get different styles, looked up by resource
        /// key. TryFindResource returns null for a missing key, which leaves the container without
        /// a style. Splitters are refreshed afterwards because the layout may have changed.
        /// </summary>
        private void UpdateStyles()
        {
            foreach (ToolWindow toolWindow in _dockSite.ToolWindows)
            {
                Widget widget = toolWindow as Widget;
                if (widget != null)
                {
                    ToolWindowContainer container = widget.Parent as ToolWindowContainer;
                    if (container != null)
                    {
                        container.Style = TryFindResource("WidgetContainerStyle") as Style;
                    }
                }
                else
                {
                    GroupPanel group = toolWindow as GroupPanel;
                    if (group != null)
                    {
                        ToolWindowContainer container = group.Parent as ToolWindowContainer;
                        if (container != null)
                        {
                            container.Style = TryFindResource("GroupContainerStyle") as Style;
                        }
                    }
                }
            }
            UpdateContainerSplitterStyle(_dockSite);
        }

        /// <summary>
        /// Recursive depth-first walk over the whole visual subtree, including the children of each
        /// splitter found. In Design mode splitters are visible with a WhiteSmoke background. In
        /// any other mode they are Hidden, which in WPF keeps their layout space, unlike Collapsed.
        /// </summary>
        private void UpdateContainerSplitterStyle(DependencyObject dependency_obj)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(dependency_obj); i++)
            {
                DependencyObject visualChild = VisualTreeHelper.GetChild(dependency_obj, i);
                ContainerSplitter containerSplitter = visualChild as ContainerSplitter;
                if (containerSplitter != null)
                {
                    if (InteractionMode == Zalvarex.ControlCenter.Client.Components.IF.InteractionMode.Design)
                    {
                        containerSplitter.Visibility = Visibility.Visible;
                        containerSplitter.Background = Brushes.WhiteSmoke;
                    }
                    else
                    {
                        containerSplitter.Visibility = System.Windows.Visibility.Hidden;
                    }
                }
                UpdateContainerSplitterStyle(visualChild);
            }
        }

        /// <summary>
        /// Handler for the container template's toggle button. The sender's templated parent is the
        /// ToolWindowContainer, and its selected tool window switches between Normal and Maximized;
        /// a Minimized window keeps its mode. When maximized, every other tool window (compared by
        /// UniqueId) is minimized and closed. When restored, all are reopened and set to Normal.
        /// For example, maximizing B among A, B and C closes A and C.
        /// </summary>
        private void ToggleViewMode(object sender, RoutedEventArgs e)
        {
            ContentPresenter presenter = sender as ContentPresenter;
            DependencyObject templatedParent = presenter.TemplatedParent;

            ToolWindowContainer toolWindowContainer = templatedParent as ToolWindowContainer;
            ToolWindow toolWindow = toolWindowContainer.SelectedToolWindow;
            IViewMode current = toolWindow as IViewMode;

            switch (current.ViewMode)
            {
                case ViewMode.Normal:
                    current.ViewMode = ViewMode.Maximized;
                    break;
                case ViewMode.Maximized:
                    current.ViewMode = ViewMode.Normal;
                    break;
            }

            foreach (ToolWindow t in _dockSite.ToolWindows)
            {
                IViewMode item = t as IViewMode;
                if (current.ViewMode == ViewMode.Maximized)
                {
                    if (t.UniqueId != toolWindow.UniqueId)
                    {
                        if (item != null)
                        {
                            item.ViewMode = ViewMode.Minimized;
                        }

                        if (t.IsOpen)
                        {
                            t.Close();
                        }
                    }
                }
                else
                {
                    if (!t.IsOpen)
                    {
                        t.Open();
                    }

                    if (item != null)
                    {
                        item.ViewMode = ViewMode.Normal;
                    }
                }
            }
        }

        /// <summary>
        /// Reacts only to a double click (ClickCount 2) on the group title's Border or TextBlock,
        /// and any other sender is ignored. It applies the same Normal/Maximized toggle as
        /// ToggleViewMode, but calls Close and Open without first checking IsOpen.
        /// </summary>
        private void GroupTitleClicked(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                DependencyObject templatedParent = null;

                Border border = sender as Border;
                if (border != null)
                {
                    templatedParent = border.TemplatedParent;
                }
                else
                {
                    TextBlock text = sender as TextBlock;
                    if (text == null)
                    {
                        return;
                    }
                    templatedParent = text.TemplatedParent;
                }

                ToolWindowContainer toolWindowContainer = templatedParent as ToolWindowContainer;
                ToolWindow toolWindow = toolWindowContainer.SelectedToolWindow;
                IViewMode current = toolWindow as IViewMode;

                switch (current.ViewMode)
                {
                    case ViewMode.Normal:
                        current.ViewMode = ViewMode.Maximized;
                        break;
                    case ViewMode.Maximized:
                        current.ViewMode = ViewMode.Normal;
                        break;
                }

                foreach (ToolWindow t in _dockSite.ToolWindows)
                {
                    IViewMode item = t as IViewMode;
                    if (current.ViewMode == ViewMode.Maximized)
                    {
                        if (t.UniqueId != toolWindow.UniqueId)
                        {
                            if (item != null)
                            {
                                item.ViewMode = ViewMode.Minimized;
                            }
                            t.Close();
                        }
                    }
                    else
                    {
                        t.Open();
                        if (item != null)
                        {
                            item.ViewMode = ViewMode.Normal;
                        }
                    }
                }
            }
        }
        #endregion

        #region Database Synchronization

        /// <summary>
        /// The query object and its handlers are created once. Later calls only unsubscribe and
        /// subscribe again with the new id. The column statements select the node whose id equals
        /// nodeId. The value statements request the listed properties and a sort entry, and the
        /// handlers read the first returned value as the dashboard name.
        /// </summary>
        private void GetNodeProperties(int nodeId)
        {
            if (_nodePropertiesQuery == null)
            {
                _nodePropertiesQuery = new ObjectQuery(this);
                _nodePropertiesQuery.CollectionChanged += nodePropertiesQuery_CollectionChanged;
                _nodePropertiesQuery.ProblemOccured += nodePropertiesQuery_ProblemOccured;
                _nodePropertiesQuery.SessionCreated += nodePropertiesQuery_SessionCreated;
            }
            else
            {
                _nodePropertiesQuery.Unsubscribe();
            }

            List<CFStmt> colStmts = new List<CFStmt>()
            {
                new CFStmt(){ Method = CFMethod.Predicate, Params=new List<object>(){ 1 } },
                new CFStmt(){ Method = CFMethod.Predicate_eq, Params=new List<object>(){ nodeId } }
            };
            List<GFStmt> valStmts = new List<GFStmt>()
            {
                new GFStmt(){ Method = GFMethod.Props, Params=new List<object>(){ 1330, 16, 1329, 17, 36869, 1541, 16416, 16400, 37058 } },
                new GFStmt(){ Method = GFMethod.AddToSortlist, Params=new List<object>(){ 1, 1 } }
            };
            _nodePropertiesQuery.Subscribe("SharedBufferServerNode", valStmts, colStmts);
        }

        /// <summary>
        /// Add takes the first row only once Progress has reached 100, and applies its first value
        /// as the dashboard name. Remove means the node was deleted: the modified flag is cleared,
        /// the dashboard is destroyed, and the message still uses the name held in memory. Replace
        /// takes the name from the first new item.
        /// </summary>
        private void nodePropertiesQuery_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    ObjectQuery t = sender as ObjectQuery;
                    if (t.Progress >= 100)
                    {
                        DTObject dt = t[0];
                        string stw_node_name = dt.Values[0] as string;

                        DashboardName = stw_node_name;
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    IsModified = false;
                    Destroy();
                    MessageBox.Show(String.Format(Properties.Resources.MsgDashboardWasDeleted, DashboardName), Properties.Resources.TitleDeleteDashboard, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    {
                        DTObject dt = e.NewItems[0] as DTObject;
                        string stw_node_name = dt.Values[0] as string;

                        DashboardName = stw_node_name;
                    }
                    break;
            }
        }

        /// <summary>
        /// Problems reported by the query are only logged, as a warning or an error, and are not
        /// shown to the user.
        /// </summary>
        private void nodePropertiesQuery_ProblemOccured(object sender, ObjectQueryProblemEventArgs e)
        {
            if (e.Problem.IsWarning)
            {
                Logger.Instance.Warning(Priority.Medium, e.Problem.Message);
            }
            else
            {
                Logger.Instance.Error(e.Problem.Message);
            }
        }

        /// <summary>
        /// A new session subscribes the existing query again, using the statements it already
        /// holds. The null check covers a query that has already been torn down.
        /// </summary>
        private void nodePropertiesQuery_SessionCreated(object sender, SessionCreatedEventArgs e)
        {
            if (_nodePropertiesQuery != null)
            {
                _nodePropertiesQuery.Subscribe();
            }
        }

        /// <summary>
        /// Handlers are detached before unsubscribing, and the field is cleared, so the next
        /// GetNodeProperties call builds and hooks a fresh query.
        /// </summary>
        private void destroyNodePropertiesQuery()
        {
            if (_nodePropertiesQuery != null)
            {
                _nodePropertiesQuery.CollectionChanged -= nodePropertiesQuery_CollectionChanged;
                _nodePropertiesQuery.ProblemOccured -= nodePropertiesQuery_ProblemOccured;
                _nodePropertiesQuery.SessionCreated -= nodePropertiesQuery_SessionCreated;
                _nodePropertiesQuery.Unsubscribe();
                _nodePropertiesQuery = null;
            }
        }
        #endregion
    }
}
