/*
 * Keeps a ribbon tab in step with the dashboard docking host. It records which dashboard, group
 * panel and widget are active and which node and group are selected in the navigation bar, and it
 * enables each dashboard command from the login state, a privilege and that recorded state.
 * Activation events copy the active dashboard's background colours and interaction mode into the
 * tab's properties. Edits to those properties are written back to the dashboard or panel only in
 * Design mode. Deactivation clears the recorded state from the level that lost focus downwards,
 * and privilege changes force every command to be re-evaluated.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using QuaneniaSoftware.Windows.Controls.Docking;
using QuaneniaSoftware.Windows.Controls.Editors;
using QuaneniaSoftware.Windows.Controls.Ribbon;
using QuaneniaSoftware.Windows.Controls.Ribbon.Controls;
using QuaneniaSoftware.Windows.Controls.Ribbon.Input;
using QuaneniaSoftware.Windows.Media;
using Zalvarex.ControlCenter.Client.Components;
using Zalvarex.ControlCenter.Client.Components.IF;
using Zalvarex.ControlCenter.Client.IF;
using Zalvarex.ControlCenter.Client.Model;
using Zalvarex.ControlCenter.Client.Model.ObjectQueryServiceReference;
using Zalvarex.ControlCenter.Client.Modules.Dashboard.Properties;

namespace Zalvarex.ControlCenter.Client.Modules.Dashboard.Ribbon
{
	public partial class HomeTab : Tab, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Wires the tab to the view it serves. The order of steps matters: resources and the
		/// imported navigation bar must exist before they are read.
		/// </summary>
		public HomeTab ( DashboardView dashboardView )
		{
			_dashboardView = dashboardView;
			// Set before InitializeComponent so the bindings created from XAML resolve against
			// this tab's own properties.
			DataContext = this;
			InitializeComponent ();

			// Fills the lazy navigation bar import. NavigationBar reads _navigationBar.Value, so
			// the event subscription further down must come after this call.
			ComponentManager.Instance.ComposePart ( this );

			// Set privilege variables.
			ObjectDataProvider privilegeDataProvider = FindResource ( "PrivilegeDashboardViewKey" ) as ObjectDataProvider;
			// The privileges come from ObjectDataProvider resources loaded by InitializeComponent.
			// Every CanExecute handler dereferences them, so each resource must yield a Privilege.
			_privilegeDashboardView = privilegeDataProvider.ObjectInstance as Zalvarex.ControlCenter.Client.Model.Privilege;
			privilegeDataProvider = FindResource ( "PrivilegeDashboardEditKey" ) as ObjectDataProvider;
			_privilegeDashboardEdit = privilegeDataProvider.ObjectInstance as Zalvarex.ControlCenter.Client.Model.Privilege;
			privilegeDataProvider = FindResource ( "PrivilegeDashboardDeleteKey" ) as ObjectDataProvider;
			_privilegeDashboardDelete = privilegeDataProvider.ObjectInstance as Zalvarex.ControlCenter.Client.Model.Privilege;

			// Add event handlers.
			_dashboardView.WindowActivated += OnWindowActivated;
			// Activation and deactivation of docking windows keep _activeDashboard,
			// _activeGroupPanel and _activeWidget current.
			_dashboardView.WindowDeactivated += OnWindowDeactivated;

			// Add event handlers.
			NavigationBar.NodeSelectionChanged += OnNodeSelectionChanged;
			// Node selection sets both the node and its group, while a group selection only
			// replaces the group.
			NavigationBar.GroupSelectionChanged += OnGroupSelectionChanged;

			// Add command bindings.
			CommandBindings.Add ( new CommandBinding ( DashboardCommands.ToggleInteractionMode, ToggleInteractionMode_Executed, ToggleInteractionMode_CanExecute ) );
			CommandBindings.Add ( new CommandBinding ( DashboardCommands.NewDashboard, NewDashboard_Executed, NewDashboard_CanExecute ) );
			CommandBindings.Add ( new CommandBinding ( DashboardCommands.OpenDashboard, OpenDashboard_Executed, OpenDashboard_CanExecute ) );
			CommandBindings.Add ( new CommandBinding ( DashboardCommands.CloseDashboard, CloseDashboard_Executed, CloseDashboard_CanExecute ) );
			CommandBindings.Add ( new CommandBinding ( DashboardCommands.SaveDashboard, SaveDashboard_Executed, SaveDashboard_CanExecute ) );
			CommandBindings.Add ( new CommandBinding ( DashboardCommands.CopyDashboard, CopyDashboard_Executed, CopyDashboard_CanExecute ) );
			CommandBindings.Add ( new CommandBinding ( DashboardCommands.RenameDashboard, RenameDashboard_Executed, RenameDashboard_CanExecute ) );
			CommandBindings.Add ( new CommandBinding ( DashboardCommands.DeleteDashboard, DeleteDashboard_Executed, DeleteDashboard_CanExecute ) );
			CommandBindings.Add ( new CommandBinding ( DashboardCommands.ExportDashboard, ExportDashboard_Executed, ExportDashboard_CanExecute ) );
			CommandBindings.Add ( new CommandBinding ( DashboardCommands.ImportDashboard, ImportDashboard_Executed, ImportDashboard_CanExecute ) );
			CommandBindings.Add ( new CommandBinding ( DashboardCommands.RenameGroupPanel, RenameGroupPanel_Executed, RenameGroupPanel_CanExecute ) );
			CommandBindings.Add ( new CommandBinding ( DashboardCommands.DeleteGroupPanel, DeleteGroupPanel_Executed, DeleteGroupPanel_CanExecute ) );
			CommandBindings.Add ( new CommandBinding ( DashboardCommands.DeleteWidget, DeleteWidget_Executed, DeleteWidget_CanExecute ) );

			//	Add privilege change listeners.
			UserManager.Instance.PrivilegesChanged += OnPrivilegesChanged;
		}

		#region Dependency Properties

		/// <summary>
		/// Registered with a change callback so values written by a binding, which bypass the CLR
		/// setter, still reach the dashboard.
		/// </summary>
		public static readonly DependencyProperty DashboardBackgroundProperty =
			DependencyProperty.Register ( "DashboardBackground", typeof ( Color ), typeof ( HomeTab ), new FrameworkPropertyMetadata ( OnDashboardBackgroundChanged ) );

		public static readonly DependencyProperty GroupPanelBackgroundProperty =
			DependencyProperty.Register ( "GroupPanelBackground", typeof ( Color ), typeof ( HomeTab ), new FrameworkPropertyMetadata ( OnGroupPanelBackgroundChanged ) );

		#endregion

		#region Properties

		/// <summary>
		/// Resolved on first access, from the composition done in the constructor.
		/// </summary>
		[Import ( "NavigationBar", typeof ( INavigationBar ) )]
		private Lazy<INavigationBar> _navigationBar;

		private INavigationBar NavigationBar { get { return _navigationBar.Value; } }

		/// <summary>
		/// With no active dashboard the getter reports Design, and the setter does nothing and
		/// raises no PropertyChanged. When a dashboard is active, the setter also enables the
		/// background combo boxes only in Design mode.
		/// </summary>
		public InteractionMode InteractionMode
		{
			get
			{
				if ( _activeDashboard == null )
					return InteractionMode.Design;
				else
					return _activeDashboard.InteractionMode;
			}
			set
			{
				if ( _activeDashboard != null )
				{
					_activeDashboard.InteractionMode = value;
					OnPropertyChanged ( "InteractionMode" );

					// Enable and disable the dashboard background combo box.
					_DashboardBackgroundComboBox.IsEnabled = value == InteractionMode.Design && _activeDashboard != null;

					// Enable and disable the group panel background combo box.
					_PanelBackgroundComboBox.IsEnabled = value == InteractionMode.Design && _activeGroupPanel != null;
				}
			}
		}

		/// <summary>
		/// Stores the colour and, only in Design mode with an active dashboard, replaces the
		/// dashboard background with a new SolidColorBrush of that colour.
		/// </summary>
		public Color DashboardBackground
		{
			get { return ( Color ) GetValue ( DashboardBackgroundProperty ); }
			set
			{
				SetValue ( DashboardBackgroundProperty, value );

				// Set the background value to the _activeDashboard.
				if ( InteractionMode == InteractionMode.Design && _activeDashboard != null )
					_activeDashboard.Background = new SolidColorBrush ( value );
			}
		}

		/// <summary>
		/// A binding update calls SetValue, which runs this callback, which calls the setter. The
		/// setter's SetValue then sees an unchanged value, so no further callback fires. For
		/// example, picking red in Design mode stores red and applies a red brush to the dashboard
		/// once.
		/// </summary>
		private static void OnDashboardBackgroundChanged ( DependencyObject source, DependencyPropertyChangedEventArgs e )
		{
			HomeTab _this = source as HomeTab;
			_this.DashboardBackground = ( Color ) e.NewValue;
		}

		/// <summary>
		/// Same pattern as DashboardBackground, applied to the active group panel.
		/// </summary>
		public Color GroupPanelBackground
		{
			get { return ( Color ) GetValue ( GroupPanelBackgroundProperty ); }
			set
			{
				SetValue ( GroupPanelBackgroundProperty, value );

				// Set the background value to the _activeGroupPanel.
				if ( InteractionMode == InteractionMode.Design && _activeGroupPanel != null )
					_activeGroupPanel.Background = new SolidColorBrush ( value );
			}
		}

		/// <summary>
		/// Routes binding-driven changes through the setter so the group panel brush is updated,
		/// just as with OnDashboardBackgroundChanged.
		/// </summary>
		private static void OnGroupPanelBackgroundChanged ( DependencyObject source, DependencyPropertyChangedEventArgs e )
		{
			HomeTab _this = source as HomeTab;
			_this.GroupPanelBackground = ( Color ) e.NewValue;
		}

		#endregion

		#region Ribbon - Method Handlers

		/// <summary>
		/// The view whose windows this tab follows and which opens, creates, copies and deletes
		/// dashboards.
		/// </summary>
		private DashboardView _dashboardView;

		/// <summary>
		/// Set by OnWindowActivated and cleared by OnWindowDeactivated. A panel or widget may be
		/// active under the dashboard.
		/// </summary>
		private Dashboard _activeDashboard;
		private GroupPanel _activeGroupPanel;
		private Widget _activeWidget;

		/// <summary>
		/// The last node and group reported by the navigation bar. These are independent of which
		/// docking window has focus.
		/// </summary>
		private DTObject _selectedNode;
		private DTObject _selectedGroup;

		/// <summary>
		/// Gate different commands. View covers opening and closing, delete covers deleting a
		/// dashboard, and edit covers everything else.
		/// </summary>
		private Privilege _privilegeDashboardView;
		private Privilege _privilegeDashboardEdit;
		private Privilege _privilegeDashboardDelete;

		/// <summary>
		/// Besides the gate, this restyles the toggle button to show the mode a click would switch
		/// to. In View mode it shows the edit images and the Design label; otherwise it shows the
		/// chart images and the View label.
		/// </summary>
		private void ToggleInteractionMode_CanExecute ( object sender, CanExecuteRoutedEventArgs e )
		{
			var parameter = e.Parameter as ICheckableCommandParameter;
			if ( parameter != null )
			{
				if ( InteractionMode == InteractionMode.View )
				{
					this._buttonToggleInteractionMode.ImageSourceLarge = new BitmapImage ( new Uri ( "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/document_edit_32.png", UriKind.Relative ) );
					this._buttonToggleInteractionMode.ImageSourceSmall = new BitmapImage ( new Uri ( "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/document_edit_16.png", UriKind.Relative ) );
					this._buttonToggleInteractionMode.Label = Zalvarex.ControlCenter.Client.Modules.Dashboard.Properties.Resources.CommandLabelInteractionModeDesign;
					this._buttonToggleInteractionMode.ScreenTipDescription = Zalvarex.ControlCenter.Client.Modules.Dashboard.Properties.Resources.CommandToolTipInteractionModeDesign;
				}
				else
				{
					this._buttonToggleInteractionMode.ImageSourceLarge = new BitmapImage ( new Uri ( "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/document_chart_32.png", UriKind.Relative ) );
					this._buttonToggleInteractionMode.ImageSourceSmall = new BitmapImage ( new Uri ( "/Zalvarex.ControlCenter.Client.Modules.Dashboard;Component/Images/document_chart_16.png", UriKind.Relative ) );
					this._buttonToggleInteractionMode.Label = Zalvarex.ControlCenter.Client.Modules.Dashboard.Properties.Resources.CommandLabelInteractionModeView;
					this._buttonToggleInteractionMode.ScreenTipDescription = Zalvarex.ControlCenter.Client.Modules.Dashboard.Properties.Resources.CommandToolTipInteractionModeView;
				}
				parameter.Handled = true;
			}

			// The button stays disabled until a dashboard is active, so its icon can change while
			// it still cannot be clicked.
			e.CanExecute = MainService.Instance.IsLoggedIn && _privilegeDashboardEdit.IsGranted && _activeDashboard != null;
			e.Handled = true;
		}

		/// <summary>
		/// Flips between Design and View only when invoked with the ribbon's checkable parameter.
		/// The InteractionMode setter then updates the dashboard and the combo boxes.
		/// </summary>
		private void ToggleInteractionMode_Executed ( object sender, ExecutedRoutedEventArgs e )
		{
			var parameter = e.Parameter as ICheckableCommandParameter;
			if ( parameter != null )
			{
				if ( InteractionMode == InteractionMode.Design )
					InteractionMode = InteractionMode.View;
				else
					InteractionMode = InteractionMode.Design;

				parameter.Handled = true;
			}

			e.Handled = true;
		}

		private void NewDashboard_CanExecute ( object sender, CanExecuteRoutedEventArgs e )
		{
			// A group with Id 0 is rejected, so a new dashboard always goes into a group with a
			// nonzero Id.
			e.CanExecute = MainService.Instance.IsLoggedIn && _privilegeDashboardEdit.IsGranted && _selectedGroup != null && _selectedGroup.Id != 0;
			e.Handled = true;
		}

		private void NewDashboard_Executed ( object sender, ExecutedRoutedEventArgs e )
		{

			_dashboardView.NewDashboard ( _selectedGroup );

			e.Handled = true;
		}

		private void OpenDashboard_CanExecute ( object sender, CanExecuteRoutedEventArgs e )
		{
			// The node's type is found by locating the Type attribute id in Keys and reading
			// Values at the same index. Only Dashboard nodes that the view does not already have
			// open can be opened.
			e.CanExecute = MainService.Instance.IsLoggedIn && _privilegeDashboardView.IsGranted &&
				_selectedNode != null && ( int ) _selectedNode.Values[ _selectedNode.Keys.IndexOf ( ( int ) ObjectQueryService.AttributeInternalIds.Type ) ] == ( int ) ObjectQueryService.TypeIds.Dashboard &&
				!_dashboardView.IsDashboardOpen ( _selectedNode.Id );
			e.Handled = true;
		}

		private void OpenDashboard_Executed ( object sender, ExecutedRoutedEventArgs e )
		{
			// Repeats the type check from the gate before handing the node and its group to the
			// view.
			if ( ( int ) _selectedNode.Values[ _selectedNode.Keys.IndexOf ( ( int ) ObjectQueryService.AttributeInternalIds.Type ) ] == ( int ) ObjectQueryService.TypeIds.Dashboard )
				_dashboardView.OpenDashboard ( _selectedNode, _selectedGroup );

			e.Handled = true;
		}

		private void CloseDashboard_CanExecute ( object sender, CanExecuteRoutedEventArgs e )
		{
			// Closing needs only the view privilege, unlike the edit commands below.
			e.CanExecute = MainService.Instance.IsLoggedIn && _privilegeDashboardView.IsGranted && _activeDashboard != null;
			e.Handled = true;
		}

		/// <summary>
		/// Relies on the gate above: _activeDashboard is not checked here.
		/// </summary>
		private void CloseDashboard_Executed ( object sender, ExecutedRoutedEventArgs e )
		{
			_activeDashboard.Close ();

			e.Handled = true;
		}

		private void SaveDashboard_CanExecute ( object sender, CanExecuteRoutedEventArgs e )
		{
			e.CanExecute = MainService.Instance.IsLoggedIn && _privilegeDashboardEdit.IsGranted && _activeDashboard != null;
			e.Handled = true;
		}

		private void SaveDashboard_Executed ( object sender, ExecutedRoutedEventArgs e )
		{
			_activeDashboard.Save ();

			e.Handled = true;
		}

		private void RenameDashboard_CanExecute ( object sender, CanExecuteRoutedEventArgs e )
		{
			e.CanExecute = MainService.Instance.IsLoggedIn && _privilegeDashboardEdit.IsGranted && _activeDashboard != null;
			e.Handled = true;
		}

		private void RenameDashboard_Executed ( object sender, ExecutedRoutedEventArgs e )
		{
			if ( _activeDashboard != null )
				_activeDashboard.Rename ();

			e.Handled = true;
		}

		private void CopyDashboard_CanExecute ( object sender, CanExecuteRoutedEventArgs e )
		{
			e.CanExecute = MainService.Instance.IsLoggedIn && _privilegeDashboardEdit.IsGranted && _activeDashboard != null;
			e.Handled = true;
		}

		private void CopyDashboard_Executed ( object sender, ExecutedRoutedEventArgs e )
		{
			if ( _activeDashboard != null )
				_dashboardView.CopyDashboard ( _activeDashboard );

			e.Handled = true;
		}

		private void DeleteDashboard_CanExecute ( object sender, CanExecuteRoutedEventArgs e )
		{
			// Deleting a dashboard is the one command gated by the delete privilege.
			e.CanExecute = MainService.Instance.IsLoggedIn && _privilegeDashboardDelete.IsGranted && _activeDashboard != null;
			e.Handled = true;
		}

		private void DeleteDashboard_Executed ( object sender, ExecutedRoutedEventArgs e )
		{
			if ( _activeDashboard != null )
				_dashboardView.DeleteDashboard ( _activeDashboard );

			e.Handled = true;
		}

		private void ExportDashboard_CanExecute ( object sender, CanExecuteRoutedEventArgs e )
		{
			e.CanExecute = MainService.Instance.IsLoggedIn && _privilegeDashboardEdit.IsGranted && _activeDashboard != null;
			e.Handled = true;
		}

		/// <summary>
		/// Relies on the gate above for a non-null _activeDashboard.
		/// </summary>
		private void ExportDashboard_Executed ( object sender, ExecutedRoutedEventArgs e )
		{
			_activeDashboard.Export ();

			e.Handled = true;
		}

		private void ImportDashboard_CanExecute ( object sender, CanExecuteRoutedEventArgs e )
		{
			// Unlike export, import also requires Design mode.
			e.CanExecute = MainService.Instance.IsLoggedIn && _privilegeDashboardEdit.IsGranted && _activeDashboard != null && InteractionMode == InteractionMode.Design;
			e.Handled = true;
		}

		private void ImportDashboard_Executed ( object sender, ExecutedRoutedEventArgs e )
		{
			_activeDashboard.Import ();

			e.Handled = true;
		}

		private void RenameGroupPanel_CanExecute ( object sender, CanExecuteRoutedEventArgs e )
		{
			// Group panel and widget commands are available only in Design mode with that object
			// active.
			e.CanExecute = MainService.Instance.IsLoggedIn && _privilegeDashboardEdit.IsGranted && _activeGroupPanel != null && InteractionMode == InteractionMode.Design;
			e.Handled = true;
		}

		private void RenameGroupPanel_Executed ( object sender, ExecutedRoutedEventArgs e )
		{
			_activeGroupPanel.Rename ();

			e.Handled = true;
		}

		private void DeleteGroupPanel_CanExecute ( object sender, CanExecuteRoutedEventArgs e )
		{
			e.CanExecute = MainService.Instance.IsLoggedIn && _privilegeDashboardEdit.IsGranted && _activeGroupPanel != null && InteractionMode == InteractionMode.Design;
			e.Handled = true;
		}

		private void DeleteGroupPanel_Executed ( object sender, ExecutedRoutedEventArgs e )
		{
			_activeGroupPanel.Delete ();

			e.Handled = true;
		}

		private void DeleteWidget_CanExecute ( object sender, CanExecuteRoutedEventArgs e )
		{
			e.CanExecute = MainService.Instance.IsLoggedIn && _privilegeDashboardEdit.IsGranted && _activeWidget != null && InteractionMode == InteractionMode.Design;
			e.Handled = true;
		}

		/// <summary>
		/// Relies on the gate above for a non-null _activeWidget.
		/// </summary>
		private void DeleteWidget_Executed ( object sender, ExecutedRoutedEventArgs e )
		{
			_activeWidget.Delete ();

			e.Handled = true;
		}

		/// <summary>
		/// Activating a dashboard resets the panel and widget and seeds them from the dashboard's
		/// own active window. Activating a panel or widget replaces only those fields and keeps the
		/// current dashboard. The ribbon controls are then synchronised.
		/// </summary>
		private void OnWindowActivated ( object sender, DockingWindowEventArgs e )
		{
			Dashboard dashboard = e.Window as Dashboard;
			if ( dashboard != null )
			{
				_activeDashboard = dashboard;
				_activeGroupPanel = null;
				_activeWidget = null;

				// Handle active group panel.
				GroupPanel groupPanel = _activeDashboard.ActiveWindow as GroupPanel;
				if ( groupPanel != null )
				{
					_activeGroupPanel = groupPanel;
					_activeWidget = groupPanel.ActiveWidget;
				}
				else
				{
					// Handle single widget, in the case that it is a selected item in the NavigationBar.
					Widget widget = _activeDashboard.ActiveWindow as Widget;
					if ( widget != null )
						_activeWidget = widget;
				}
			}

			// A group panel activated inside the dashboard brings its own active widget with it.
			GroupPanel gPanel = e.Window as GroupPanel;
			if ( gPanel != null )
			{
				_activeGroupPanel = gPanel;
				_activeWidget = _activeGroupPanel.ActiveWidget;
			}

			Widget wPanel = e.Window as Widget;
			if ( wPanel != null )
			{
				_activeWidget = wPanel;
			}

			// Syncs the ribbon to the current objects. The background is read as a SolidColorBrush
			// colour. In Design mode the setter writes that same colour back as a new brush.
			if ( _activeDashboard != null )
			{
				DashboardBackground = ( _activeDashboard.Background as SolidColorBrush ).Color;
				_DashboardBackgroundComboBox.IsEnabled = true;
				// Reassigning the mode raises PropertyChanged and reapplies the combo box enabled
				// states, even when the mode is unchanged.
				InteractionMode = _activeDashboard.InteractionMode;

				if ( _activeGroupPanel != null )
				{
					GroupPanelBackground = ( _activeGroupPanel.Background as SolidColorBrush ).Color;
					_PanelBackgroundComboBox.IsEnabled = InteractionMode == InteractionMode.Design;
				}
				else
				{
					GroupPanelBackground = Colors.Transparent;
					_PanelBackgroundComboBox.IsEnabled = false;
				}
			}
			else
			{
				// With no dashboard the InteractionMode setter is a no-op, so both combo boxes are
				// disabled here directly.
				DashboardBackground = Colors.Transparent;
				GroupPanelBackground = Colors.Transparent;
				_DashboardBackgroundComboBox.IsEnabled = false;
				_PanelBackgroundComboBox.IsEnabled = false;
				InteractionMode = InteractionMode.Design;
			}
		}

		/// <summary>
		/// Compares by reference and clears state downwards. Losing the dashboard clears
		/// everything, losing the panel clears the panel and widget, and losing the widget clears
		/// only the widget.
		/// </summary>
		private void OnWindowDeactivated ( object sender, DockingWindowEventArgs e )
		{
			if ( e.Window == _activeDashboard )
			{
				_activeDashboard = null;
				_activeGroupPanel = null;
				_activeWidget = null;
				_DashboardBackgroundComboBox.IsEnabled = false;
				_PanelBackgroundComboBox.IsEnabled = false;
				DashboardBackground = Colors.Transparent;
				GroupPanelBackground = Colors.Transparent;
				// _activeDashboard is already null, so this assignment changes nothing; the getter
				// already reports Design.
				InteractionMode = InteractionMode.Design;
			}
			else if ( e.Window == _activeGroupPanel )
			{
				_activeGroupPanel = null;
				_activeWidget = null;
				_PanelBackgroundComboBox.IsEnabled = false;
				GroupPanelBackground = Colors.Transparent;
			}
			else if ( e.Window == _activeWidget )
			{
				_activeWidget = null;
			}
		}

		/// <summary>
		/// Both values can be null and are only read by the New and Open commands.
		/// </summary>
		private void OnNodeSelectionChanged ( object sender, NodeSelectionChangedEventArgs e )
		{
			_selectedNode = e.SelectedNode;
			_selectedGroup = e.SelectedGroup;
		}

		private void OnGroupSelectionChanged ( object sender, GroupSelectionChangedEventArgs e )
		{
			_selectedGroup = e.SelectedGroup;
		}

		/// <summary>
		/// Feeds WPF bindings on InteractionMode, the only property raised here.
		/// </summary>
		private void OnPropertyChanged ( String property )
		{
			if ( PropertyChanged != null )
				PropertyChanged ( this, new PropertyChangedEventArgs ( property ) );
		}

		/// <summary>
		/// Privilege grants are re-read by every CanExecute handler, so re-querying is enough to
		/// reflect a change.
		/// </summary>
		private void OnPrivilegesChanged ( object sender, PrivilegesEventArgs e )
		{
			// Any command bound to a button, will be updated.
			CommandManager.InvalidateRequerySuggested ();
		}

		#endregion
	}
}
