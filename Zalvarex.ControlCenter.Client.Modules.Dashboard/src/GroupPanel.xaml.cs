/*
 * Hosts a set of widgets in a docking tool window, pushes panel-wide settings (interaction mode,
 * time range, time slider, enable state) down to every widget, and folds widget changes into its
 * own IsModified flag. Load reads a panel XML node, builds widgets through component factories and
 * then applies the saved dock layout; Save writes the same element structure back. In design mode,
 * drag-and-drop creates new widgets through CreateWidget, which docks each widget, copies the
 * current settings into it and subscribes to its change and zoom events. Layout passes restyle the
 * widget containers and splitters, and a header click toggles one widget between maximized and
 * normal.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Zalvarex.ControlCenter.Client.Modules.Dashboard.Dialogs;
using Zalvarex.ControlCenter.Client.Modules.Dashboard.Properties;
using System.Xml;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.IF;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.IF.Types;
using Zalvarex.ControlCenter.Client.Widgets.Memo.IF;
using Zalvarex.ControlCenter.Client.Widgets.Space.IF;
using Zalvarex.ControlCenter.Client.Components;
using Zalvarex.ControlCenter.Client.Model;
using Zalvarex.ControlCenter.Client.Components.IF;
using Zalvarex.ControlCenter.Services.Logger;
using QuaneniaSoftware.Windows.Controls.Docking;
using QuaneniaSoftware.Windows.Controls.Docking.Serialization;
using QuaneniaSoftware.Windows.Controls.Docking.Primitives;

namespace Zalvarex.ControlCenter.Client.Modules.Dashboard
{
    /// <summary>
    /// Interaktionslogik für GroupPanel.xaml
    /// </summary>
    public partial class GroupPanel : ToolWindow, IInteractionMode, IViewMode, ITimerange, ITimeslider, IZoomable, IActivator, IModifyable, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Created lazily by whichever of Load, Save, RestoreLayout or GetLayout runs first, then
        /// reused by the others.
        /// </summary>
        private DockSiteLayoutSerializer _layoutSerializer;
        /// <summary>
        /// When non-null, the ViewMode setter forwards each new value here.
        /// </summary>
        private IViewMode _viewMode;
        private bool _isModified;

        /// <summary>
        /// Re-raised from every widget built by CreateWidget, with the widget itself as sender.
        /// </summary>
        public event EventHandler<Zoom> ZoomChanged;
        /// <summary>
        /// Raised only when IsModified is set to true; clearing the flag raises nothing.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public Brush Background
        {
            get
            {
                return _dockSite.Background;
            }
            set
            {
                // The brushes are compared by their string forms, so a new brush instance with the
                // same color does not mark the panel modified. The value must be non-null. Load
                // also assigns through this setter, so a saved background that differs from the
                // current one flags the panel as modified.
                if (!_dockSite.Background.ToString().Equals(value.ToString()))
                {
                    IsModified = true;
                }
                _dockSite.Background = value;
            }
        }

        public Widget ActiveWidget
        {
            get
            {
                if (_dockSite.ActiveWindow == null)
                {
                    return null;
                }
                // The as-cast returns null for an active tool window that is not a Widget, so
                // callers get null in that case as well.
                return _dockSite.ActiveWindow as Widget;
            }
        }

        /// <summary>
        /// True while the dock site passed to the constructor holds more than one tool window. It
        /// is set privately by the constructor and by ToolWindows_CollectionChanged.
        /// </summary>
        public static readonly DependencyProperty IsViewModeSupportedProperty = DependencyProperty.Register("IsViewModeSupported", typeof(bool), typeof(GroupPanel), new PropertyMetadata(false));
        public bool IsViewModeSupported
        {
            get
            {
                return (bool)GetValue(IsViewModeSupportedProperty);
            }
            private set
            {
                SetValue(IsViewModeSupportedProperty, value);
            }
        }

        public static readonly DependencyProperty ViewModeProperty = DependencyProperty.Register("ViewMode", typeof(ViewMode), typeof(GroupPanel), new PropertyMetadata(ViewMode.Normal));
        public ViewMode ViewMode
        {
            get
            {
                return (ViewMode)GetValue(ViewModeProperty);
            }
            set
            {
                // The value is stored on this panel first and is forwarded only when _viewMode
                // exists.
                SetValue(ViewModeProperty, value);
                if (_viewMode != null)
                {
                    _viewMode.ViewMode = value;
                }
            }
        }

        public static readonly DependencyProperty InteractionModeProperty = DependencyProperty.Register("InteractionMode", typeof(InteractionMode), typeof(GroupPanel), new PropertyMetadata(InteractionMode.Design));
        public InteractionMode InteractionMode
        {
            get
            {
                return (InteractionMode)GetValue(InteractionModeProperty);
            }
            set
            {
                // The early return stops repeated assignments from walking every widget and the
                // visual tree again. When the dashboard is already in Design mode, which is the
                // metadata default, the constructor's assignment therefore does nothing.
                if (this.InteractionMode == value) { return; }

                SetValue(InteractionModeProperty, value);
                if (value == InteractionMode.View)
                {
                    // View mode stops the panel from being dragged; every other mode allows
                    // dragging.
                    this.CanDrag = false;
                }
                else
                {
                    this.CanDrag = true;
                }
                // The typed foreach casts each tool window, so every entry in _dockSite must be a
                // Widget.
                foreach (Widget w in _dockSite.ToolWindows)
                {
                    w.InteractionMode = value;
                }
                // Shows or hides the splitters to match the new mode.
                UpdateContainerSplitterStyle(_dockSite);
            }
        }

        /// <summary>
        /// The default Timerange in the metadata is a single instance that every GroupPanel shares
        /// until a value is assigned.
        /// </summary>
        public static readonly DependencyProperty TimerangeProperty = DependencyProperty.Register("Timerange", typeof(Timerange), typeof(GroupPanel), new PropertyMetadata(new Timerange()));
        public Timerange Timerange
        {
            get
            {
                return (Timerange)GetValue(TimerangeProperty);
            }
            set
            {
                // There is no equality check here, so each assignment is pushed to every widget
                // again.
                SetValue(TimerangeProperty, value);
                foreach (Widget w in _dockSite.ToolWindows)
                {
                    w.Timerange = value;
                }
            }
        }

        public static readonly DependencyProperty TimesliderProperty = DependencyProperty.Register("Timeslider", typeof(Timeslider), typeof(GroupPanel), new PropertyMetadata(new Timeslider()));
        public Timeslider Timeslider
        {
            get
            {
                return (Timeslider)GetValue(TimesliderProperty);
            }
            set
            {
                SetValue(TimesliderProperty, value);
                foreach (Widget w in _dockSite.ToolWindows)
                {
                    // Timeslider is not taken from the dashboard in the constructor; widgets get
                    // whatever value the panel holds.
                    w.Timeslider = value;
                }
            }
        }

        public void Enable()
        {
            foreach (Widget w in _dockSite.ToolWindows)
            {
                w.Enable();
            }
        }

        public void Disable()
        {
            foreach (Widget w in _dockSite.ToolWindows)
            {
                w.Disable();
            }
        }

        public bool IsModified
        {
            get
            {
                return _isModified;
            }
            private set
            {
                _isModified = value;
                // Setting true raises PropertyChanged even when the flag is already true. Setting
                // false is silent, so listeners see a reset only by reading the property.
                if (_isModified == true)
                {
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IsModified"));
                    }
                }
            }
        }

        public void ResetModified()
        {
            // The panel flag is cleared first, then each widget's flag is cleared.
            IsModified = false;
            foreach (Widget w in _dockSite.ToolWindows)
            {
                w.ResetModified();
            }
        }

        public GroupPanel(Dashboard dashboard, DockSite dockSite)
            : base(dockSite)
        {
            // A GUID string has 36 characters with four hyphens. Removing them and adding the
            // underscore prefix gives a 33-character name that never starts with a digit, which
            // WPF element names require. Load replaces this name with the saved one.
            this.Name = "_" + Guid.NewGuid().ToString().Replace("-", "");
            this.DataContext = this;
            InitializeComponent();
            // The mode and time range come from the dashboard, and their setters push both values
            // to any widgets already in _dockSite.
            InteractionMode = dashboard.InteractionMode;
            Timerange = dashboard.Timerange;
            IsViewModeSupported = base.DockSite.ToolWindows.Count > 1;
            this.DragOver += new DragEventHandler(OnDragOver);
            this.Drop += new DragEventHandler(OnDrop);
            _dockSite.LayoutUpdated += new EventHandler(OnLayoutUpdated);
            // The handler watches the dock site passed to the constructor, the same one used just
            // above to seed IsViewModeSupported.
            base.DockSite.ToolWindows.CollectionChanged += new NotifyCollectionChangedEventHandler(ToolWindows_CollectionChanged);
            // Enable runs only after the handlers are wired.
            Enable();
        }

        public void Load(XmlNode panelNode, bool templateOnly)
        {
            // The Name and Title attributes must be present; an absent attribute makes the indexer
            // return null and the .Value access throw.
            this.Name = panelNode.Attributes["Name"].Value;
            this.Title = panelNode.Attributes["Title"].Value;
            if (panelNode.Attributes["Background"] != null){
                Background = new System.Windows.Media.BrushConverter().ConvertFromString(panelNode.Attributes["Background"].Value) as Brush;
            }

            // This selects each Widget element directly under a Widgets child, the same structure
            // that Save writes.
            XmlNodeList widgetNodes = panelNode.SelectNodes(string.Format("./{0}/{1}", "Widgets", "Widget"));
            foreach (XmlNode widgetNode in widgetNodes)
            {
                string name = widgetNode.Attributes["Name"].Value;
                IComponent widget = null;
                // Enum.TryParse is case-sensitive and also accepts numeric strings. A Type value
                // that fails to parse skips the widget without logging; a parsed type with no case
                // below is logged.
                if (Enum.TryParse<ComponentType>(widgetNode.Attributes["Type"].Value, out ComponentType type)){
                    // This is null when the widget node has no Data child, and the factory
                    // receives that null unchanged.
                    XmlNode dataNode = widgetNode.SelectSingleNode(string.Format("./{0}", "Data"));
                    switch (type)
                    {
                        case ComponentType.DataWidget:
                            widget = ComponentManager.Instance.GetComponent<IComponentFactory<IWidgetConfiguration>>().Load(dataNode);
                            break;
                        case ComponentType.Memo:
                            widget = ComponentManager.Instance.GetComponent<IComponentFactory<IMemo>>().Load(dataNode);
                            break;
                        case ComponentType.Space:
                            widget = ComponentManager.Instance.GetComponent<IComponentFactory<ISpace>>().Load(dataNode);
                            break;
                        default:
                            Logger.Instance.Warning(Priority.Low, "Unknown widget type: " + widgetNode.Attributes["Type"].Value);
                            break;
                    }
                    if (widget != null)
                    {
                        // Passing the saved name means the widget keeps its identity and is not
                        // activated. Each call still marks the panel modified.
                        CreateWidget(widget, name);
                    }
                }
            }

            // Widgets are created before the layout is applied, so the layout is loaded onto a
            // dock site that already holds them. The Layout child must exist, or reading InnerXml
            // throws.
            XmlNode layoutNode = panelNode.SelectSingleNode(string.Format("./{0}", "Layout"));
            if (_layoutSerializer == null)
            {
                _layoutSerializer = new DockSiteLayoutSerializer();
            }
            _layoutSerializer.LoadFromString(layoutNode.InnerXml, _dockSite);
        }

        public void Save(XmlNode panelsNode)
        {
            // Builds the GroupPanel element with Name, Title and Background attributes, a Widgets
            // child and a Layout child, matching the paths Load reads. The element is appended to
            // panelsNode only at the end.
            XmlNode panelNode = panelsNode.OwnerDocument.CreateElement("GroupPanel");

            XmlAttribute panelNameAttribute = panelsNode.OwnerDocument.CreateAttribute("Name");
            panelNameAttribute.Value = this.Name;
            panelNode.Attributes.Append(panelNameAttribute);

            XmlAttribute panelTitleAttribute = panelsNode.OwnerDocument.CreateAttribute("Title");
            panelTitleAttribute.Value = this.Title;
            panelNode.Attributes.Append(panelTitleAttribute);

            XmlAttribute panelBackgroundAttribute = panelsNode.OwnerDocument.CreateAttribute("Background");
            // BrushConverter writes the brush as a string that Load converts back with
            // ConvertFromString.
            panelBackgroundAttribute.Value = new System.Windows.Media.BrushConverter().ConvertToString(Background);
            panelNode.Attributes.Append(panelBackgroundAttribute);

            XmlNode widgetsNode = panelsNode.OwnerDocument.CreateElement("Widgets");
            foreach (Widget w in _dockSite.ToolWindows)
            {
                XmlNode widgetNode = panelsNode.OwnerDocument.CreateElement("Widget");

                XmlAttribute widgetNameAttribute = panelsNode.OwnerDocument.CreateAttribute("Name");
                widgetNode.Attributes.Append(widgetNameAttribute);

                XmlAttribute widgetTypeAttribute = panelsNode.OwnerDocument.CreateAttribute("Type");
                widgetNode.Attributes.Append(widgetTypeAttribute);
                if (w != null) {
                    widgetTypeAttribute.Value = w.Type.ToString();
                }
                
               // A widget without a name gets a generated one in the same format as the panel
               // name. Because the live widget is renamed, later saves reuse the name, and the
               // layout serialized after this loop already sees it.
               if (w.Name == "") {
                    w.Name = "_" + Guid.NewGuid().ToString().Replace("-", "");
                }
                widgetNameAttribute.Value = w.Name;
                widgetsNode.AppendChild(widgetNode);

                XmlNode dataNode = panelsNode.OwnerDocument.CreateElement("Data");

                XmlAttribute dataVersionAttribute = panelsNode.OwnerDocument.CreateAttribute("Version");
                // Each Data element is tagged with Version "1.0" before the widget writes its own
                // content into it; Load does not read this attribute.
                dataVersionAttribute.Value = "1.0";
                dataNode.Attributes.Append(dataVersionAttribute);

                w.Save(dataNode);
                widgetNode.AppendChild(dataNode);
            }
            panelNode.AppendChild(widgetsNode);

            if (_layoutSerializer == null)
            {
                _layoutSerializer = new DockSiteLayoutSerializer();
            }
            XmlNode layoutNode = panelsNode.OwnerDocument.CreateElement("Layout");
            // Assigning InnerXml parses the serializer output, so that output must be well-formed
            // XML.
            layoutNode.InnerXml = _layoutSerializer.SaveToString(_dockSite);
            panelNode.AppendChild(layoutNode);

            panelsNode.AppendChild(panelNode);
        }

        public void RestoreLayout(string layout)
        {
            if (_layoutSerializer == null)
            {
                _layoutSerializer = new DockSiteLayoutSerializer();
            }
            // This uses the overload without a dock site argument, unlike Load.
            _layoutSerializer.LoadFromString(layout);
        }

        public string GetLayout()
        {
            if (_layoutSerializer == null)
            {
                _layoutSerializer = new DockSiteLayoutSerializer();
            }
            // Returns the same layout string that Save embeds in the Layout element.
            return _layoutSerializer.SaveToString(_dockSite);
        }

        public void Rename()
        {
            GroupPanelNameDialog dlg = new GroupPanelNameDialog(this);
            dlg.PanelName = this.Title;
            dlg.ShowDialog();
            // Title and the modified flag change only on an explicit true result; cancelling or
            // closing the dialog leaves both untouched.
            if (dlg.DialogResult == true)
            {
                this.Title = dlg.PanelName;
                IsModified = true;
            }
        }

        public void Delete()
        {
            // The question is formatted with the panel title, and No is the default button. Only
            // Yes leads to Destroy, which removes the widgets first.
            if (MessageBox.Show(string.Format(Properties.Resources.QuestionDeleteGroupPanel, this.Title), Properties.Resources.TitleDeleteGroupPanel, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                Destroy();
            }
        }

        private void OnLayoutUpdated(object sender, EventArgs e)
        {
            // LayoutUpdated fires after layout passes anywhere in the tree, so styles and
            // splitters are reapplied often, not only when widgets are docked.
            UpdateStyles();
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            // A drag is refused unless the panel is in Design mode. The key states are compared
            // for exact equality, so a left button with Ctrl or Shift held matches neither branch
            // and Effects is left unchanged.
            e.Handled = false;
            if (InteractionMode != InteractionMode.Design)
            {
                return;
            }
            if (e.KeyStates == DragDropKeyStates.LeftMouseButton)
            {
                if (e.Data.GetDataPresent(typeof(IWidgetConfiguration)))
                {
                    e.Effects = DragDropEffects.Copy;
                    e.Handled = true;
                }
                else if (e.Data.GetDataPresent(typeof(ComponentType)))
                {
                    e.Effects = DragDropEffects.Copy;
                    e.Handled = true;
                }
            }
            else if (e.KeyStates == (DragDropKeyStates.LeftMouseButton | DragDropKeyStates.AltKey))
            {
                if (e.Data.GetDataPresent(typeof(PollDefinition)))
                {
                    e.Effects = DragDropEffects.Copy;
                    e.Handled = true;
                }
            }
        }
        
        private void OnDrop(object sender, DragEventArgs e)
        {
            e.Handled = false;
            // At drop time the mouse button has been released, so None here means a plain drop
            // with no modifier held. Alt alone selects the poll branch.
            if (e.KeyStates == DragDropKeyStates.None)
            {
                if (e.Data.GetDataPresent(typeof(IWidgetConfiguration)))
                {
                    IWidgetConfiguration widgetConfiguration = (IWidgetConfiguration)e.Data.GetData(typeof(IWidgetConfiguration));
                    // Only configuration types in the current supported list are accepted. The
                    // dropped object serves only as a type template, because a fresh configuration
                    // of that type is created from the factory.
                    if (ConfigurationTypes.CurrentWidgetConfigurationTypes.Contains(widgetConfiguration.ConfigurationType))
                    {
                        ConfigurationControlCombination con = new Zalvarex.ControlCenter.Client.Widgets.DataWidget.IF.Types.ConfigurationControlCombination(widgetConfiguration.ConfigurationType);
                        IWidgetConfiguration newWidgetConfiguration = ComponentManager.Instance.GetComponent<IComponentFactory<IWidgetConfiguration>>().CreatePart(con);
                        Widget newWidget = CreateWidget(newWidgetConfiguration, null);
                        newWidgetConfiguration.Show();
                        e.Handled = true;
                        return;
                    }
                    else
                    {
                        // After this warning, execution continues to the ComponentType check, so
                        // the same drop data can still create a widget there.
                        Logger.Instance.Warning(Priority.Low, string.Format("Data widget type not supported: {0}", widgetConfiguration.GetType().ToString()));
                    }
                }
                if (e.Data.GetDataPresent(typeof(ComponentType)))
                {
                    ComponentType widgetType = (ComponentType)e.Data.GetData(typeof(ComponentType));
                    switch (widgetType)
                    {
                        // Only Memo and Space are created from a bare ComponentType; DataWidget
                        // and any other value reach the default case and are logged.
                        case ComponentType.Memo:
                            IMemo memo = ComponentManager.Instance.GetComponent<IComponentFactory<IMemo>>().CreatePart(null);
                            CreateWidget(memo, null);
                            e.Handled = true;
                            break;
                        case ComponentType.Space:
                            ISpace space = ComponentManager.Instance.GetComponent<IComponentFactory<ISpace>>().CreatePart(null);
                            CreateWidget(space, null);
                            e.Handled = true;
                            break;
                        default:
                            Logger.Instance.Warning(Priority.Low, string.Format("Widget type not supported: {0}", widgetType.ToString()));
                            break;
                    }
                }
            }
            else if (e.Data.GetDataPresent(typeof(PollDefinition)) && e.KeyStates == DragDropKeyStates.AltKey)
            {
                PollDefinition pollDefinition = (PollDefinition)e.Data.GetData(typeof(PollDefinition));
                if (pollDefinition == null)
                {
                    return;
                }
                // A poll definition always produces a standard line chart widget. The definition
                // is added after the widget has been created and shown.
                ConfigurationControlCombination con = new Zalvarex.ControlCenter.Client.Widgets.DataWidget.IF.Types.ConfigurationControlCombination(WidgetConfigurationType.StandardLineChartConfiguration);
                IWidgetConfiguration newWidgetConfiguration = ComponentManager.Instance.GetComponent<IComponentFactory<IWidgetConfiguration>>().CreatePart(con);
                Widget newWidget = CreateWidget(newWidgetConfiguration, null);
                newWidgetConfiguration.Show();
                newWidgetConfiguration.AddElement(pollDefinition);
                e.Handled = true;
            }
        }

        private Widget CreateWidget(IComponent control, string name)
        {
            // New widgets are docked on the left of _dockSite. A null name means a user drop, so
            // the widget is activated and keeps its default name until Save generates one.
            Widget newWidget = new Widget(_dockSite, control);
            newWidget.Dock(_dockSite, Direction.Left);
            if (name != null) {
                newWidget.Name = name;
            } else {
                newWidget.Activate();
            }
            // The current panel settings are copied in, so a new widget starts in step with its
            // siblings.
            newWidget.InteractionMode = InteractionMode;
            newWidget.Timerange = Timerange;
            newWidget.Timeslider = Timeslider;
            newWidget.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(widget_PropertyChanged);
            newWidget.ZoomChanged += new EventHandler<Zoom>(widget_ZoomChanged);
            // Every call marks the panel modified, including calls made during Load; callers clear
            // the flag with ResetModified.
            IsModified = true;
            return newWidget;
        }

        private void widget_ZoomChanged(object sender, Zoom e)
        {
            if (ZoomChanged != null)
            {
                ZoomChanged(sender, e);
            }
        }

        private void widget_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any IsModified notification from a widget sets the panel flag to true, whatever
            // value the widget now holds.
            if (e.PropertyName == "IsModified")
            {
                IsModified = true;
            }
        }

        private void UpdateStyles()
        {
            foreach (Widget w in _dockSite.ToolWindows)
            {
                ToolWindowContainer parent = w.Parent as ToolWindowContainer;
                if (parent != null)
                {
                    // Every widget's container gets the WidgetContainerStyle resource.
                    // TryFindResource returns null when the resource is not found, which clears
                    // the container's style.
                    parent.Style = this.TryFindResource("WidgetContainerStyle") as Style;
                }
            }
            UpdateContainerSplitterStyle(_dockSite);
        }

        private void UpdateContainerSplitterStyle(DependencyObject dependencyObj)
        {
            // Depth-first walk of the whole visual tree below dependencyObj; the children of each
            // splitter are visited as well.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(dependencyObj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(dependencyObj, i);
                ContainerSplitter containerSplitter = child as ContainerSplitter;
                if (containerSplitter != null)
                {
                    if (InteractionMode == InteractionMode.Design)
                    {
                        containerSplitter.Visibility = System.Windows.Visibility.Visible;
                        containerSplitter.Background = System.Windows.Media.Brushes.WhiteSmoke;

                    }
                    else
                    {
                        // Hidden keeps the splitter's layout space, unlike Collapsed, so widget
                        // sizes do not shift when the mode changes.
                        containerSplitter.Visibility = System.Windows.Visibility.Hidden;
                    }
                        
                }
                UpdateContainerSplitterStyle(child);
            }
        }

        private void Clear()
        {
            // The loop walks from the last index down, so if Destroy removes a widget from
            // ToolWindows, the entries not yet visited keep their positions. Entries that are not
            // Widgets are skipped.
            for (int i = _dockSite.ToolWindows.Count - 1; i >= 0; i--)
            {
                Widget w = _dockSite.ToolWindows[i] as Widget;
                if (w != null)
                {
                    // Removing with a new delegate instance works because delegates compare equal
                    // by target and method. Unsubscribing first keeps the teardown from marking
                    // the panel modified.
                    w.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(widget_PropertyChanged);
                    w.Destroy();
                }
            }
        }

        /// <summary>
        /// The new modifier hides the base method, so widgets are cleared only when Destroy is
        /// called through a GroupPanel-typed reference.
        /// </summary>
        public new void Destroy()
        {
            Clear();
            base.Destroy();
        }

        private void ToolWindows_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Recomputed on every collection change; a null DockSite counts as not supported.
            if (base.DockSite != null && base.DockSite.ToolWindows.Count > 1)
            {
                IsViewModeSupported = true;
            }
            else
            {
                IsViewModeSupported = false;
            }
        }

        /// <summary>
        /// The sender must be a ContentPresenter whose templated parent is a ToolWindowContainer,
        /// and the selected tool window must implement IViewMode. Normal and Maximized swap, while
        /// Minimized is left unchanged. Example: with widgets A, B and C all Normal, clicking A
        /// maximizes it and minimizes and closes B and C; a second click returns A to Normal and
        /// reopens all three.
        /// </summary>
        private void ToggleViewMode(object sender, MouseButtonEventArgs e)
        {
            ContentPresenter contentPresenter = sender as ContentPresenter;
            DependencyObject templatedParent = contentPresenter.TemplatedParent;
            ToolWindowContainer twc = templatedParent as ToolWindowContainer;
            ToolWindow tw = twc.SelectedToolWindow;
            IViewMode viewModeHolder = tw as IViewMode;
            switch (viewModeHolder.ViewMode)
            {
                case ViewMode.Normal:
                    viewModeHolder.ViewMode = ViewMode.Maximized;
                    break;
                case ViewMode.Maximized:
                    viewModeHolder.ViewMode = ViewMode.Normal;
                    break;
            }
            foreach (ToolWindow innerTw in _dockSite.ToolWindows)
            {
                IViewMode iVm = innerTw as IViewMode;
                if (viewModeHolder.ViewMode == ViewMode.Maximized)
                {
                    // Tool windows are matched by UniqueId, not by reference, so only the clicked
                    // window stays open.
                    if (innerTw.UniqueId != tw.UniqueId)
                    {
                        if (iVm != null)
                        {
                            iVm.ViewMode = ViewMode.Minimized;
                        }
                        innerTw.Close();
                    }
                }
                else
                {
                    // In this branch every tool window is reopened and set to Normal, including
                    // when the clicked window was Minimized and did not change.
                    innerTw.Open();
                    if (iVm != null)
                    {
                        iVm.ViewMode = ViewMode.Normal;
                    }
                }
            }
        }
    }
}
