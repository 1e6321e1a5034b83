/*
 * Shows a contextual ribbon tab for whichever widget has focus in the dashboard docking area. The
 * constructor subscribes to the view's window activation and deactivation events. The handlers
 * track the active Dashboard, GroupPanel and Widget, move the PropertyChanged subscription to the
 * new active widget, and then call OnActiveWidgetChanged. That method rebuilds the tab from the
 * widget's IRibbon groups and sets IsActive, and ActiveWidget_PropertyChanged recomputes IsActive
 * when the widget's InteractionMode or ViewMode changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using QuaneniaSoftware.Windows.Controls.Docking;
using QuaneniaSoftware.Windows.Controls.Ribbon.Controls;

using Zalvarex.ControlCenter.Client.Components.IF;

namespace Zalvarex.ControlCenter.Client.Modules.Dashboard.Ribbon
{
  public partial class WidgetTabGroup : ContextualTabGroup
  {
    private DashboardView _dashboardView;
    /// <summary>
    /// Together with the fields beside it, this holds the chain of focused windows: a Dashboard,
    /// optionally a GroupPanel inside it, and the Widget; the deactivation handler clears the
    /// levels beneath whichever one it clears.
    /// </summary>
    private Dashboard _activeDashboard;
    private GroupPanel _activeGroupPanel;
    private Widget _activeWidget;

    public WidgetTabGroup(DashboardView dashboardView)
      : base()
    {
      this._dashboardView = dashboardView;
      // Set before InitializeComponent so that bindings in the markup resolve against this group
      // itself.
      this.DataContext = this;

      InitializeComponent();

      this._dashboardView.WindowActivated += this.OnWindowActivated;
      this._dashboardView.WindowDeactivated += this.OnWindowDeactivated;

    }

    private void OnWindowDeactivated( object sender, DockingWindowEventArgs e)
    {
      // The branches compare the deactivated window with the tracked fields in order, so only the
      // first match is cleared, and a window that is not tracked leaves the state unchanged.
      if ( e.Window == this._activeDashboard)
      {
        // A Dashboard was deactivated
        if ( this._activeWidget != null)
        {
          // Unhook before dropping the reference so the old widget's mode changes no longer alter
          // IsActive.
          this._activeWidget.PropertyChanged -= ActiveWidget_PropertyChanged;
        }

        this._activeDashboard = null;
        this._activeGroupPanel = null;
        this._activeWidget = null;
        // With no active widget this empties the tab and sets IsActive to false.
        this.OnActiveWidgetChanged();
      }
      else if ( e.Window == this._activeGroupPanel)
      {
        // A GroupPanel was deactivated
        if (this._activeWidget != null)
        {
          this._activeWidget.PropertyChanged -= ActiveWidget_PropertyChanged;
        }

        this._activeGroupPanel = null;
        this._activeWidget = null;
        this.OnActiveWidgetChanged();

      }
      else if ( e.Window == this._activeWidget)
      {
        // The Widget was deactivated
        if (this._activeWidget != null)
        {
          this._activeWidget.PropertyChanged -= ActiveWidget_PropertyChanged;
        }
        this._activeWidget = null;
        this.OnActiveWidgetChanged();
      }
    }

    private void OnWindowActivated( object sender, DockingWindowEventArgs e)
    {
      if ( e.Window is Dashboard)
      {
        // The Dashboard got activated, so reset all our variables.
        if ( this._activeWidget != null)
        {
          this._activeWidget.PropertyChanged -= ActiveWidget_PropertyChanged;
        }

        this._activeDashboard = (Dashboard)e.Window;
        this._activeGroupPanel = null;
        this._activeWidget = null;

        // A freshly activated dashboard may already have a focused child: a GroupPanel contributes
        // its ActiveWidget, a bare Widget is used directly, and anything else leaves no active
        // widget.
        GroupPanel groupPanel = this._activeDashboard.ActiveWindow as GroupPanel;
        if ( groupPanel != null)
        {
          this._activeGroupPanel = groupPanel;
          this._activeWidget = this._activeGroupPanel.ActiveWidget;
          if ( this._activeWidget != null)
          {
            this._activeWidget.PropertyChanged += ActiveWidget_PropertyChanged;
          }
        }
        else
        {
          Widget widget = this._activeDashboard.ActiveWindow as Widget;
          if ( widget != null)
          {
            this._activeWidget = widget;
            if ( this._activeWidget != null)
            {
              this._activeWidget.PropertyChanged += ActiveWidget_PropertyChanged;
            }
          }
        }
        this.OnActiveWidgetChanged();
      }
      else if ( e.Window is GroupPanel)
      {
        // Activating a GroupPanel keeps the tracked dashboard and takes the panel's ActiveWidget,
        // which may be null.
        this._activeGroupPanel = (GroupPanel)e.Window;
        this._activeWidget = this._activeGroupPanel.ActiveWidget;
        if ( this._activeWidget != null)
        {
          this._activeWidget.PropertyChanged += ActiveWidget_PropertyChanged;
        }
        this.OnActiveWidgetChanged();

      }
      else if ( e.Window is Widget)
      {
        this._activeWidget = (Widget)e.Window;
        if ( this._activeWidget != null)
        {
          this._activeWidget.PropertyChanged += ActiveWidget_PropertyChanged;
        }
        this.OnActiveWidgetChanged();
      }
    }

    private void OnActiveWidgetChanged()
    {
      // Clear first so groups from the previous widget never remain, even when the new widget
      // supplies none.
      this._widgetTab.Items.Clear();

      if ( this._activeWidget != null)
      {
        IRibbon ribbon = this._activeWidget as IRibbon;
        // A widget that does not implement IRibbon, or returns null groups, hides the tab; an
        // empty collection does the same through the count check below.
        if ( ribbon != null && ribbon.RibbonGroups != null)
        {
          foreach (Group group in ribbon.RibbonGroups)
          {
            this._widgetTab.Items.Add(group);
          }
          if ( this._widgetTab.Items.Count > 0)
          {
            // Visible only while the widget is in design mode and not maximized; for example,
            // Design with any other ViewMode gives true, and Design while Maximized gives false.
            this.IsActive = ( ( this._activeWidget.InteractionMode == InteractionMode.Design) && (this._activeWidget.ViewMode != ViewMode.Maximized) ? true : false);
          }
          else
          {
            this.IsActive = false;
          }
        }
        else
        {
          this.IsActive = false;
        }
      }
      else
      {
        this.IsActive = false;
      }
    }

    private void ActiveWidget_PropertyChanged( object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      // Only these two properties affect visibility; the group list is not rebuilt here, so
      // changes to RibbonGroups appear only after the next activation.
      if ( e.PropertyName.Equals("InteractionMode") || e.PropertyName.Equals("ViewMode"))
      {
        if ( this._activeWidget != null)
        {
          this.IsActive = ( ( this._activeWidget.InteractionMode == InteractionMode.Design) && (this._activeWidget.ViewMode != ViewMode.Maximized) ? true : false);
        }
      }
    }
  }
}
