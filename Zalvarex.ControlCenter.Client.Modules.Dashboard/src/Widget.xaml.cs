/*
 * Wraps a dashboard component in a dockable tool window and forwards each interface member to that
 * component when it implements the matching interface; otherwise it returns null or an empty list,
 * or does nothing. The constructor makes the component the window's content and caches its
 * IViewMode and IModifyable casts. It also subscribes to the component's change and zoom events
 * and to the dock site's tool-window collection. Modification state is sticky: IsModified turns
 * true when the component reports a change and turns false again only through ResetModified.
 * OnDestroy, Destroy and a confirmed Delete disable the component, destroy it, then destroy the
 * window.
 */
using System;
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using Zalvarex.ControlCenter.Client.Components.IF;
using QuaneniaSoftware.Windows.Controls.Docking;
using System.Collections.Generic;
using System.ComponentModel;
using QuaneniaSoftware.Windows.Controls.Ribbon.Controls;
using Zalvarex.ControlCenter.Client.Modules.Dashboard.Properties;
using IComponent = Zalvarex.ControlCenter.Client.Components.IF.IComponent;

namespace Zalvarex.ControlCenter.Client.Modules.Dashboard
{
    /// <summary>
    /// Interaction logic for Widget.xaml
    /// </summary>
    public partial class Widget : ToolWindow, IComponent, IInteractionMode, IViewMode, ITimerange, ITimeslider, IZoomable, ISerializeable, IRibbon, IActivator, IPropertyView, IModifyable, INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults to false; it becomes true only when the component implements IViewMode and the
        /// dock site holds more than one tool window.
        /// </summary>
        public static readonly DependencyProperty IsViewModeSupportedProperty = DependencyProperty.Register("IsViewModeSupported", typeof(bool), typeof(Widget), new PropertyMetadata(false));
        public static readonly DependencyProperty ViewModeProperty = DependencyProperty.Register("ViewMode", typeof(ViewMode), typeof(Widget), new PropertyMetadata(ViewMode.Normal));

        public bool IsViewModeSupported
        {
            get { return (bool)GetValue(IsViewModeSupportedProperty); }
            set { SetValue(IsViewModeSupportedProperty, value); }
        }

        public ViewMode ViewMode
        {
            get
            {
                return (ViewMode)GetValue(ViewModeProperty);
            }
            set
            {
                // The value is stored here even when the component has no view mode. A binding
                // that writes the dependency property directly skips this setter, so the value
                // would not reach the component.
                SetValue(ViewModeProperty, value);

                if (_viewMode != null)
                {
                    _viewMode.ViewMode = value;
                }

                NotifyPropertyChanged("ViewMode");
            }
        }

        private IComponent _control;
        private IModifyable _modifyable;
        private IViewMode _viewMode;

        public Widget(DockSite dockSite, IComponent control) : base(dockSite)
        {
            // A WPF Name must be a valid identifier. The hyphens are stripped, and the underscore
            // covers GUIDs that begin with a digit.
            Name = "_" + Guid.NewGuid().ToString().Replace("-", "");

            InitializeComponent();

            _control = control;
            Content = _control;
            // The title comes from the component type's ToString.
            Title = control.Type.ToString();

            _viewMode = _control as IViewMode;
            // The view-mode switch is offered only when more than one tool window is docked.
            // ToolWindows_CollectionChanged recomputes this as windows come and go.
            IsViewModeSupported = _viewMode != null && DockSite.ToolWindows.Count > 1;

            _modifyable = _control as IModifyable;
            if (_modifyable != null)
            {
                // The component's state is copied once here. After that, only
                // modifyable_PropertyChanged can raise the flag.
                IsModified = _modifyable.IsModified;
                _modifyable.PropertyChanged += modifyable_PropertyChanged;
            }

            IZoomable zoomable = _control as IZoomable;
            if (zoomable != null)
            {
                zoomable.ZoomChanged += OnZoomChanged;
            }

            DockSite.ToolWindows.CollectionChanged += ToolWindows_CollectionChanged;
            // The component is activated last, after every subscription is in place.
            Enable();
        }

        #region IComponent

        public ComponentType Type
        {
            get
            {
                return _control.Type;
            }
        }

        #endregion

        #region IInteractionMode

        public InteractionMode InteractionMode
        {
            get
            {
                return _control.InteractionMode;
            }
            set
            {
                _control.InteractionMode = value;

                // View mode locks the window in place; every other mode allows dragging.
                if (value == InteractionMode.View)
                    CanDrag = false;
                else
                    CanDrag = true;

                NotifyPropertyChanged("InteractionMode");
            }
        }

        #endregion

        #region IComponent

        public void OnDestroy()
        {
            Disable();
            _control.OnDestroy();
            base.Destroy();
        }

        #endregion

        #region ITimerange

        public Timerange Timerange
        {
            get
            {
                ITimerange timerange = _control as ITimerange;
                // Returns null when the component has no time range. The setter still raises the
                // notification in that case.
                return timerange != null ? timerange.Timerange : null;
            }
            set
            {
                ITimerange timerange = _control as ITimerange;
                if (timerange != null)
                {
                    timerange.Timerange = value;
                }

                NotifyPropertyChanged("Timerange");
            }
        }

        #endregion

        #region ITimeslider

        public Timeslider Timeslider
        {
            get
            {
                // Same forwarding pattern as Timerange: null when unsupported, and a notification
                // is raised on every set.
                ITimeslider timeslider = _control as ITimeslider;
                return timeslider != null ? timeslider.Timeslider : null;
            }
            set
            {
                ITimeslider timeslider = _control as ITimeslider;
                if (timeslider != null)
                {
                    timeslider.Timeslider = value;
                }

                NotifyPropertyChanged("Timeslider");
            }
        }

        #endregion

        #region IZoomable

        public event EventHandler<Zoom> ZoomChanged;

        #endregion

        #region ISerializeable

        public void Load(XmlNode data, bool templateOnly)
        {
            ISerializeable serializeable = _control as ISerializeable;
            if (serializeable != null)
            {
                // With no serializable component, Load and Save leave the XML node untouched.
                serializeable.Load(data, templateOnly);
            }
        }

        public void Save(XmlNode data)
        {
            ISerializeable serializeable = _control as ISerializeable;
            if (serializeable != null)
            {
                serializeable.Save(data);
            }
        }

        #endregion

        #region IRibbon

        public List<Group> RibbonGroups
        {
            get
            {
                IRibbon ribbon = _control as IRibbon;
                if (ribbon != null)
                {
                    return ribbon.RibbonGroups;
                }

                // A new empty list is built on each call, so groups added to it are not kept.
                return new List<Group>();
            }
        }

        #endregion

        #region IActivator

        public void Enable()
        {
            IActivator activator = _control as IActivator;
            if (activator != null)
            {
                activator.Enable();
            }
        }

        public void Disable()
        {
            IActivator activator = _control as IActivator;
            if (activator != null)
            {
                activator.Disable();
            }
        }

        #endregion

        #region IPropertyView

        public UserControl PropertyView
        {
            get
            {
                IPropertyView propertyView = _control as IPropertyView;
                if (propertyView == null)
                {
                    return null;
                }

                return propertyView.PropertyView;
            }
        }

        #endregion

        #region IModifyable

        private bool _isModified;

        public bool IsModified
        {
            get
            {
                // This simply reports the backing flag.
                if (_isModified)
                {
                    return true;
                }

                return false;
            }
            private set
            {
                _isModified = value;

                NotifyPropertyChanged("IsModified");
            }
        }

        public void ResetModified()
        {
            if (_modifyable != null)
            {
                _modifyable.ResetModified();
            }

            // The local flag is cleared even when the component does not track modifications.
            IsModified = false;
        }

        #endregion

        #region INotifyPropertyChanged

        private void modifyable_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on the component triggers this check. A change that reports "not
            // modified" leaves the widget's flag set, so only ResetModified can clear it.
            if (_modifyable.IsModified)
            {
                IsModified = true;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                // The widget, not the component, is passed as the sender.
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        #endregion

        public void Delete()
        {
            // No is the default button, so the widget is destroyed only on an explicit Yes.
            if(MessageBox.Show(Properties.Resources.QuestionDeleteWidget, Properties.Resources.TitleDeleteWidget, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                Destroy();
                // The flag is raised after teardown, so the removal counts as an unsaved change.
                IsModified = true;
            }
        }

        public void Destroy()
        {
            // This matches the OnDestroy sequence: the component is disabled before its own
            // teardown, and the window is destroyed last.
            Disable();
            _control.OnDestroy();
            base.Destroy();
        }

        private void OnZoomChanged(object sender, Zoom e)
        {
            if (ZoomChanged != null)
            {
                // The component's original sender is passed on, not this widget.
                ZoomChanged(sender, e);
            }
        }

        #region EventHandler

        private void ToolWindows_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Unlike the constructor, this check also guards against DockSite being null.
            IsViewModeSupported = _viewMode != null && DockSite != null && DockSite.ToolWindows.Count > 1;
        }

        #endregion
    }
}
