using Zalvarex.ControlCenter.Client.Dialogs.About;
using Zalvarex.ControlCenter.Client.Dialogs.Login;
using Zalvarex.ControlCenter.Client.IF;
using Zalvarex.ControlCenter.Client.Model;
using Zalvarex.ControlCenter.Client.Utility;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Reflection;
using System.Web;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Zalvarex.ControlCenter.Client.Dialogs.Privileges;
using Zalvarex.ControlCenter.Client.Dialogs.Timezone;
using System.Diagnostics;
using System.Windows.Controls;
using QuaneniaSoftware.Windows.Media;
using System.Windows.Media;
using Zalvarex.ControlCenter.Services.Logger;
using Zalvarex.ControlCenter.Client.Dialogs.Licenses;
using QuaneniaSoftware.Windows.Controls.Ribbon.Controls;
using QuaneniaSoftware.Windows.Controls.Ribbon.Input;
using Ionic.Zip;
using Zalvarex.ControlCenter.Client.Utility.Dialogs;
using System.Windows.Interop;
using System.ComponentModel.Composition;
using Zalvarex.ControlCenter.Client.Components;
using Zalvarex.ControlCenter.Client.Components.IF;
using QuaneniaSoftware.Windows.Controls.Docking;

namespace Zalvarex.ControlCenter.Client
{
  /// <summary>
  /// Represents the main page of the graphical client.
  /// </summary>
  [Export("ShellView", typeof(IShellView))]
  [Export("PropertyViewManager", typeof(IPropertyViewManager))]
  [PartCreationPolicy(CreationPolicy.Shared)]
  public partial class ShellView : Page, IShellView, IPropertyViewManager
  {
    #region Private Constants

    /// <summary>
    /// The format string of the server logfile name.
    /// </summary>
    private const string SERVER_LOGFILE_NAME = "Server_Logfiles_{0:yyyyMMdd_HHmmss}.zip";

    /// <summary>
    /// The format string of the client logfile name.
    /// </summary>
    private const string CLIENT_LOGFILE_NAME = "Client_Logfiles_{0:yyyyMMdd_HHmmss}.zip";

    #endregion Private Constants

    #region Private Fields

    /// <summary>
    /// Represents the currently active module.
    /// </summary>
    private IModule _activeModule;

    /// <summary>
    /// The login dialog if one is shown, otherwise null;
    /// </summary>
    private LoginDialog _loginDialog;

    /// <summary>
    /// Holds the width of the navigation bar.
    /// </summary>
    private GridLength _navigationBarWidth;

    /// <summary>
    /// Holds the name of the module.
    /// </summary>
    private String _strModuleParameter = null;

    /// <summary>
    /// The minimum supported server version.
    /// </summary>
    private readonly Version MIN_SERVER_VERSION = new Version(6, 4, 0);

    /// <summary>
    /// Holds the list of all registered property views.
    /// </summary>
    private Collection<ToolWindow> _propertyViews = new Collection<ToolWindow>();

    #endregion Private Fields

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ShellView" /> class.
    /// </summary>
    public ShellView()
    {
      // The MEF composition runs before InitializeComponent, so imports are available to anything
      // XAML triggers. It is skipped in the designer, where there is no ComponentManager
      // container.
      try
      {
        //  If the Designer is not running an attributed View, compose it
        if (!(bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
        {
          //  Use the ComponentManager to compose this instance.
          ComponentManager.Instance.ComposePart(this);
        }

        //  Initialize the view model.
        InitializeComponent();

        //  Stop here if we are in design mode.
        if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue) return;

        //  Set the title of the view.
        Title = Properties.Resources.ApplicationTitle;

        //  Hide the title bar.
        ShowsNavigationUI = false;

        //  Set the client version from the executing assembly.
        Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

        //  Attach to the PrivilegesChanged event of the user manager.
        UserManager.Instance.PrivilegesChanged += UserManager_PrivilegesChanged;

        //  Attach to the LicensesChanged event of the user manager.
        UserManager.Instance.LicensesChanged += UserManager_LicensesChanged;

        //  Attach to the UserDeleted event of the user manager.
        UserManager.Instance.UserDeleted += UserManager_UserDeleted;

        //  Add event handlers to the main view model.
        MainService.Instance.SessionCreated += MainService_SessionCreated;
        // These subscriptions are never removed. The view is exported as Shared, so the single
        // instance lives as long as the singletons.
        MainService.Instance.SessionClosed += MainService_SessionClosed;
        MainService.Instance.LoginFailed += MainService_LoginFailed;
        MainService.Instance.Reconnect += MainService_Reconnect;
        MainService.Instance.ServerMessage += MainService_ServerMessage;

        //  Disable the grid.
        _mainGrid.IsEnabled = false;

        //  Skip the Refresh-Command.
        CommandBindings.Add(new CommandBinding(NavigationCommands.Refresh, OnRefresh));

        //  Add binding for the ApplicationExit command.
        CommandBindings.Add(new CommandBinding(ApplicationCommands.ApplicationExit, ApplicationExit_Executed, ApplicationExit_CanExecute));

        //  Add binding for the ApplicationOptions command.
        CommandBindings.Add(new CommandBinding(ApplicationCommands.ApplicationOptions, ApplicationOptions_Executed, ApplicationOptions_CanExecute));

        //  Add binding for the ShowNavigationBar command.
        CommandBindings.Add(new CommandBinding(ApplicationCommands.ShowNavigationBar, ShowNavigationBar_Executed, ShowNavigationBar_CanExecute));

        //  Add binding for the ShowProperties command.
        CommandBindings.Add(new CommandBinding(ApplicationCommands.ShowProperties, ShowProperties_Executed, ShowProperties_CanExecute));

        //  Add binding for the ShowInfo command.
        CommandBindings.Add(new CommandBinding(ApplicationCommands.ShowInfo, ShowInfo_Executed, ShowInfo_CanExecute));

        //  Add binding for the ShowHelp command.
        CommandBindings.Add(new CommandBinding(ApplicationCommands.ShowHelp, ShowHelp_Executed, ShowHelp_CanExecute));

        //  Add binding for the Login command.
        CommandBindings.Add(new CommandBinding(ApplicationCommands.Login, Login_Executed, Login_CanExecute));

        //  Add binding for the Logout command.
        CommandBindings.Add(new CommandBinding(ApplicationCommands.Logout, Logout_Executed, Logout_CanExecute));

        //  Add binding for the SaveServerLog command.
        CommandBindings.Add(new CommandBinding(ApplicationCommands.SaveServerLogfile, SaveServerLogfile_Executed, SaveServerLogfile_CanExecute));

        //  Add binding for the SaveClientLog command.
        CommandBindings.Add(new CommandBinding(ApplicationCommands.SaveClientLogfile, SaveClientLogfile_Executed, SaveClientLogfile_CanExecute));

        //  Add binding for the ShowUserInfo command.
        CommandBindings.Add(new CommandBinding(ApplicationCommands.ShowUserInfo, ShowUserInfo_Executed, ShowUserInfo_CanExecute));

        //  Add binding for the ShowPrivileges command.
        CommandBindings.Add(new CommandBinding(ApplicationCommands.ShowPrivileges, ShowPrivileges_Executed, ShowPrivileges_CanExecute));

        //  Add binding for the ShowLicenses command.
        CommandBindings.Add(new CommandBinding(ApplicationCommands.ShowLicenses, ShowLicenses_Executed, ShowLicenses_CanExecute));

        //  Add binding for the ShowTimezone command.
        CommandBindings.Add(new CommandBinding(ApplicationCommands.ShowTimezoneInfo, ShowTimezoneInfo_Executed, ShowTimezoneInfo_CanExecute));

        //  Add binding for the MinimizeRibbon command.
        CommandBindings.Add(new CommandBinding(ApplicationCommands.MinimizeRibbon, MinimizeRibbon_Executed, MinimizeRibbon_CanExecute));

        //  Add binding for the MaximizeRibbon command.
        CommandBindings.Add(new CommandBinding(ApplicationCommands.MaximizeRibbon, MaximizeRibbon_Executed, MaximizeRibbon_CanExecute));

        //  Log..
        Logger.Instance.Information(Priority.Medium, "ShellView created.");
      }
      catch (Exception ex)
      {
        //  Log the exception.
        Logger.Instance.Exception(ex);

        //  Throw the exception again..
        throw ex;
      }
    }

    /// <summary>
    /// Is called when the privileges of the user changes.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="Zalvarex.ControlCenter.Client.Model.PrivilegesEventArgs"/> instance containing the event data.</param>
    private void UserManager_PrivilegesChanged(object sender, PrivilegesEventArgs e)
    {
      //  Check if privileges have been removed from the user..
      if (e.Action == Model.MainServiceReference.PrivilegeChangeAction.Removed)
      {
        //  Show a message on a new thread.
        Task.Factory.StartNew(() =>
          {
            // The task only moves the call off the raising thread. Invoke marshals back to the UI
            // thread, because MessageBox and any UI work need the dispatcher. The event may be
            // raised from a service callback thread.
            Dispatcher.Invoke(new Action(() =>
            {
              // One box is shown for each removed privilege, and each one blocks until the user
              // closes it.
              foreach (var privilege in e.Privileges)
              {
                //  Show a message..
                MessageBox.Show(
                  string.Format(Properties.Resources.MsgPrivilegeRemoved, privilege.Name),
                  Properties.Resources.MessageBoxTitle,
                  MessageBoxButton.OK,
                  MessageBoxImage.Exclamation,
                  MessageBoxResult.OK);
              }
            }));
          });
      }

      //  If no privileges are available (and the user is still logged in) now something is wrong..
      Task.Factory.StartNew(() =>
      {
        Dispatcher.Invoke(new Action(() =>
        {
          // This runs on every change, not only on removals. It is read on the dispatcher, so it
          // sees the login state at the time the message is shown, not when the event was raised.
          if ((MainService.Instance.IsLoggedIn) && (e.Privileges.Count <= 0))
          {
            //  Yes, show a message..
            MessageBox.Show(
              string.Format(Properties.Resources.MsgNoPrivilegeAvailable),
              Properties.Resources.MessageBoxTitle,
              MessageBoxButton.OK,
              MessageBoxImage.Exclamation,
              MessageBoxResult.OK);
          }
        }));
      });
    }

    /// <summary>
    /// Is called when the licenses of the user changes.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="Zalvarex.ControlCenter.Client.Model.LicensesEventArgs"/> instance containing the event data.</param>
    private void UserManager_LicensesChanged(object sender, LicensesEventArgs e)
    {
      //  Check if licenses have been removed from the user..
      if (e.Action == Model.MainServiceReference.LicenseChangeAction.Removed)
      {
        //  Show a message on a new thread.
        Task.Factory.StartNew(() =>
          {
            // One modal box is shown per removed license, with its name and id.
            Dispatcher.Invoke(new Action(() =>
            {
              foreach (var license in e.Licenses)
              {
                //  Show a message..
                MessageBox.Show(
                  string.Format(Properties.Resources.MsgLicenseRemoved, license.Name, license.Id),
                  Properties.Resources.MessageBoxTitle,
                  MessageBoxButton.OK,
                  MessageBoxImage.Exclamation,
                  MessageBoxResult.OK);
              }
            }));
          });
      }

      //  If no licenses are available (and user is still logged in) now something is wrong..
      Task.Factory.StartNew(() =>
        {
          Dispatcher.Invoke(new Action(() =>
          {
            // As with privileges, this check is evaluated on the dispatcher for every change,
            // whatever its kind.
            if ((MainService.Instance.IsLoggedIn) && (e.Licenses.Count <= 0))
            {
              //  Show a message..
              MessageBox.Show(
                string.Format(Properties.Resources.MsgNoLicenseAvailable),
                Properties.Resources.MessageBoxTitle,
                MessageBoxButton.OK,
                MessageBoxImage.Exclamation,
                MessageBoxResult.OK);
            }
          }));
        });

      // On every license change, including the first load after login, the default module is
      // activated as long as none is active yet.
      Task.Factory.StartNew(() =>
      {
        Dispatcher.Invoke(new Action(() =>
        {
          //  If the user is still logged in and no module has been activated yet..
          if (MainService.Instance.IsLoggedIn && _activeModule == null)
          {
            Logger.Instance.Information(Priority.Medium, "No startup module loaded -> starting System & Application Dashboard module by default...");
            // This runs through ExecuteCommand, so the license and privilege checks still apply.
            // If they fail, _activeModule stays null and the next line would dereference null.
            ExecuteCommand(new ShellCommand(ShellCommandID.ActivateModule, new ActivateModuleCommandParameter(ModuleID.Dashboard, null)));
            ModuleID moduleId;
            // The module option is used only when its value parses as a ModuleID name or number.
            // Int32.Parse then requires it to be numeric, so a name that parses as a ModuleID
            // would throw here.
            if ((_strModuleParameter != null) && (Enum.TryParse(_strModuleParameter, out moduleId)))
            {
              _activeModule.ExecuteCommand(new ModuleCommand((int)Modules.Dashboard.DashboardCommand.ViewDashboard, Int32.Parse(_strModuleParameter)));
            }
          }
        }));
      });
    }

    /// <summary>
    /// Only a notice is shown here, and nothing is changed locally. Any session teardown is left to
    /// MainService events such as SessionClosed.
    /// </summary>
    private void UserManager_UserDeleted(object sender, UserDeletedEventArgs e)
    {
      // The message is marshalled to the UI thread in the same way as the other UserManager
      // notifications.
      Task.Factory.StartNew(() =>
      {
        Dispatcher.Invoke(new Action(() =>
        {
          //  Show a message..
          MessageBox.Show(
            string.Format(Properties.Resources.MsgUserAccountDeleted),
            Properties.Resources.MessageBoxTitle,
            MessageBoxButton.OK,
            MessageBoxImage.Exclamation,
            MessageBoxResult.OK);
        }));
      });
    }

    /// <summary>
    /// Handles the SessionClosed event of the MainService control.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="SessionEventArgs" /> instance containing the event data.</param>
    private void MainService_SessionClosed(object sender, SessionClosedEventArgs e)
    {
      //  Log login information.
      Logger.Instance.Information(Priority.Medium, String.Format("Session closed: {0}", e.SessionId));

      //  Disable the grid.
      _mainGrid.IsEnabled = false;

      //  Hide the workspace.
      if (Workspace != null)
        Workspace.Visibility = Visibility.Hidden;

      // The menu and toolbar button is switched back to Login. The Login command's CanExecute
      // depends on IsLoggedIn, so the button enables again.
      _appMenuLogin.Command = ApplicationCommands.Login;
      _qatLogin.Command = ApplicationCommands.Login;
    }

    /// <summary>
    /// Handles the SessionCreated event of the MainService control.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="SessionCreatedEventArgs" /> instance containing the event data.</param>
    private void MainService_SessionCreated(object sender, SessionCreatedEventArgs e)
    {
      //  Log login information.
      Logger.Instance.Information(Priority.Medium, String.Format("Session created: {0}", e.SessionId));

      //  Check if the server version is supported..
      if (MainService.Instance.ServerVersion < MIN_SERVER_VERSION)
      {
        //  Show a message about the mismatching server version.
        String msg;

        // ErrMinimiumRequiredServerVersion takes the server version as {0} and the minimum version
        // as {1}. With a server at 6.3.2, for example, the text shows "6.3.2" and "6.4.0".
        msg = String.Format(Properties.Resources.ErrMinimiumRequiredServerVersion, MainService.Instance.ServerVersion.ToString(), MIN_SERVER_VERSION.ToString());

        //  Show a message..
        MessageBox.Show(
          msg,
          Properties.Resources.TitleServerVersionCheck,
          MessageBoxButton.OK,
          MessageBoxImage.Hand,
          MessageBoxResult.OK);

        //  Stop here. The user can't work with an unsuported server version.
        return;
      }

      //  Enable the grid.
      _mainGrid.IsEnabled = true;

      //  Show the workspace.
      if (Workspace != null)
        Workspace.Visibility = Visibility.Visible;

      // The shared login button becomes a logout button only once the server version check has
      // passed. For an unsupported server, the grid stays disabled and the button keeps Login.
      _appMenuLogin.Command = ApplicationCommands.Logout;
      _qatLogin.Command = ApplicationCommands.Logout;
    }

    /// <summary>
    /// Handles the LoginFailed event of the MainService control.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="LoginFailedEventArgs" /> instance containing the event data.</param>
    private void MainService_LoginFailed(object sender, LoginFailedEventArgs e)
    {
      //  Log login information.
      Logger.Instance.Warning(Priority.Medium, String.Format("Login failed with error: {0}", e.Message));
    }

    /// <summary>
    /// Handles the Reconnect event of the MainService control.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void MainService_Reconnect(object sender, EventArgs e)
    {
      // Reconnecting reuses the normal login dialog and the normal session events.
      Logger.Instance.Information(Priority.Medium, "Reconnection to the ControlCenter Server required.");

      // ShowLoginDialog does nothing while the user is still logged in or while a login dialog is
      // already open.
      ShowLoginDialog();
    }

    /// <summary>
    /// Handles the ServerMessage event of the MainService control.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="ServerMessageEventArgs"/> instance containing the event data.</param>
    private void MainService_ServerMessage(object sender, ServerMessageEventArgs e)
    {
      //  Log login information.
      Logger.Instance.Information(Priority.Medium, String.Format("Server Message: {0}", e.Message));

      //  Check for modal message.
      if (e.MessageType == Model.MainServiceReference.MessageType.ADMIN_MESSAGE)
      {
        //  Show a message..
        MessageBox.Show(
          e.Message,
          Properties.Resources.TitleServerMessage,
          MessageBoxButton.OK,
          MessageBoxImage.Information,
          MessageBoxResult.OK);
      }
      else if (e.MessageType == Model.MainServiceReference.MessageType.SERVER_SHUTDOWN)
      {
        //  Show a message..
        MessageBox.Show(
          e.Message,
          Properties.Resources.TitleServerMessage,
          MessageBoxButton.OK,
          MessageBoxImage.Warning,
          MessageBoxResult.OK);
      }
    }

    #endregion Constructors
    #region Public Properties

    #region Version

    /// <summary>
    /// Identifies the <see cref="Version" /> dependency property.
    /// </summary>
    public static readonly DependencyProperty VersionProperty = DependencyProperty.Register(
      "Version",
      typeof(Version),
      typeof(ShellView),
      null);

    /// <summary>
    /// The version of the application.
    /// </summary>
    /// <value>The version.</value>
    public Version Version
    {
      get { return (Version)GetValue(VersionProperty); }
      set { SetValue(VersionProperty, value); }
    }

    #endregion Version

    #region Ribbon

    /// <summary>
    /// Gets the applications ribbon control.
    /// </summary>
    /// <value>The ribbon control.</value>
    public QuaneniaSoftware.Windows.Controls.Ribbon.Ribbon Ribbon
    {
      get { return ribbon; }
    }

    #endregion Ribbon

    /// <summary>
    /// Gets the view models workspace.
    /// </summary>
    /// <value>The Workspace user control.</value>
    public UserControl Workspace
    {
      private get
      {
        // The content is read as a UserControl, so any other content type gives null, and the
        // visibility toggles are then skipped.
        return _workspace.Content as UserControl;
      }
      set
      {
        _workspace.Content = value;
      }
    }

    #endregion Public Properties

    #region Public Methods

    /// <summary>
    /// Executes the specified command.
    /// </summary>
    /// <param name="command">The command to execute.</param>
    public void ExecuteCommand(ShellCommand command)
    {
      // The parameter must not be null, because CommandID is read before any checks.
      Logger.Instance.Information(Priority.Medium, String.Format("Execute command: {0}", command.CommandID.ToString()));

      //  Process inner command
      switch (command.CommandID)
      {
        case ShellCommandID.Server:
          //  Get the parameter..
          String serverName = command.Parameter as String;
          // The server is only checked for null here. Empty or blank names are rejected earlier,
          // in ExecuteStartupCommands.
          if (serverName == null)
          {
            Logger.Instance.Warning(Priority.Medium, String.Format("Can't execute command {0}, server parameter is missing.", command.CommandID.ToString()));
            return;
          }

          //  Log...
          Logger.Instance.Information(Priority.Medium, String.Format("ControlCenter Server: {0}", serverName));

          //  Set the name of the server.
          MainService.Instance.EndpointAddress = serverName;
          break;

        case ShellCommandID.Login:
          //  Log...
          Logger.Instance.Information(Priority.Medium, String.Format("Log in to the server..."));

          //  Try to login..
          Login(command.Parameter as LoginCommandParameter);
          break;

        case ShellCommandID.ActivateModule:

          //  Get the parameter..
          ActivateModuleCommandParameter activateParameter = command.Parameter as ActivateModuleCommandParameter;
          if (activateParameter == null)
          {
            Logger.Instance.Warning(Priority.Medium, String.Format("Can't execute command {0}, module parameter is missing.", command.CommandID.ToString()));
            return;
          }

          //  Log...
          Logger.Instance.Information(Priority.Medium, String.Format("Activating module {0}...", activateParameter.Module.ToString()));

          //  Get the view model.
          IModule module = ComponentManager.Instance.GetModule(activateParameter.Module);

          //  Get the client version.
          System.Version clientVersion = Assembly.GetExecutingAssembly().GetName().Version;

          //  Check if the license is available but only if the module needs a license..
          if (!UserManager.Instance.HasLicense(module.License))
          {
            Logger.Instance.Warning(Priority.Medium, String.Format(
              "Can't activate module {0}, the current user does not have the license {1}.",
              activateParameter.Module.ToString(),
              module.License.ToString()));

            //  Show a message..
            MessageBox.Show(
              String.Format(Properties.Resources.MsgLicenseMissing, activateParameter.Module.ToString(), module.License.ToString()),
              Properties.Resources.TitleActivateModule,
              MessageBoxButton.OK,
              MessageBoxImage.Warning,
              MessageBoxResult.OK);

            return;
          }

          //  Check if the version of the license is compatible with the client..
          if (!UserManager.Instance.CheckLicenseVersion(module.License, clientVersion))
          {
            Logger.Instance.Warning(Priority.Medium, String.Format(
              "Can't activate module {0}, the version of the license {1} differs from the client version {2}.{3}.",
              activateParameter.Module.ToString(),
              module.License.ToString(),
              clientVersion.Major,
              clientVersion.Minor));

            //  Show a message..
            MessageBox.Show(
              String.Format(Properties.Resources.MsgWrongLicenseVersion, activateParameter.Module.ToString(), module.License.ToString(), clientVersion.Major, clientVersion.Minor),
              Properties.Resources.TitleActivateModule,
              MessageBoxButton.OK,
              MessageBoxImage.Warning,
              MessageBoxResult.OK);

            return;
          }

          //  Check if the privilege is available..
          if (!UserManager.Instance.HasPrivilege(module.Privilege))
          {
            Logger.Instance.Warning(Priority.Medium, String.Format(
              "Can't activate module {0}, the current user does not have the privilege {1}.",
              activateParameter.Module.ToString(),
              module.Privilege.ToString()));

            //  Show a message..
            MessageBox.Show(
              String.Format(Properties.Resources.MsgPrivilegeMissing, activateParameter.Module.ToString(), module.Privilege.ToString()),
              Properties.Resources.TitleActivateModule,
              MessageBoxButton.OK,
              MessageBoxImage.Warning,
              MessageBoxResult.OK);

            return;
          }

          //  Deactivate the old active module.
          if (_activeModule != null)
          {
            _activeModule.Deactivate();
          }

          //  Activate the module.
          module.Activate();

          //  Save the reference of the module.
          _activeModule = module;

          //  Execute the commands of the module.
          _activeModule.ExecuteCommands(activateParameter.Parameter);
          break;
      }
    }

    #region ShowNavigationBar

    /// <summary>
    /// Identifies the <see cref="ShowNavigationBar" /> dependency property.
    /// </summary>
    public static readonly DependencyProperty ShowNavigationBarProperty = DependencyProperty.Register(
      "ShowNavigationBar",
      typeof(bool),
      typeof(ShellView),
      new FrameworkPropertyMetadata(true));

    /// <summary>
    /// Gets or sets a value indicating whether to show the navigation bar.
    /// </summary>
    /// <value><c>true</c> if the navigation bar should be visible; otherwise, <c>false</c>.</value>
    public bool ShowNavigationBar
    {
      get
      {
        return (bool)GetValue(ShowNavigationBarProperty);
      }
      set
      {
        //  Set dependency property...
        SetValue(ShowNavigationBarProperty, value);
        _navigationBar.Visibility = value ? Visibility.Visible : Visibility.Collapsed;

        //  Check new value..
        if (value == false)
        {
          //  Save the old value..
          _navigationBarWidth = _navigationBarGridColumn.Width;

          //  Let the column size to its content..
          _navigationBarGridColumn.Width = GridLength.Auto;
        }
        else
        {
          //  Restore old value..
          _navigationBarGridColumn.Width = _navigationBarWidth;
        }
      }
    }

    #endregion ShowNavigationBar

    #region ShowProperties

    /// <summary>
    /// Identifies the <see cref="ShowProperties" /> dependency property.
    /// </summary>
    public static readonly DependencyProperty ShowPropertiesProperty = DependencyProperty.Register(
      "ShowProperties",
      typeof(bool),
      typeof(ShellView),
      new FrameworkPropertyMetadata(true));

    /// <summary>
    /// Gets or sets a value indicating whether to show the properties.
    /// </summary>
    /// <value><c>true</c> if the properties should be visible; otherwise, <c>false</c>.</value>
    public bool ShowProperties
    {
      get
      {
        return (bool)GetValue(ShowPropertiesProperty);
      }
      set
      {
        //  Set dependency property...
        SetValue(ShowPropertiesProperty, value);

        //  Check if the property views should be visible..
        if (value == true)
        {
          //  Visible.
          foreach (var view in _propertyViews)
            view.Open();
        }
        else
        {
          //  Invisible.
          foreach (var view in _propertyViews)
            view.Close();
        }
      }
    }

    #endregion Show Properties

    #region RegisterPropertyView()

    /// <summary>
    /// Registers the property view.
    /// </summary>
    /// <param name="control">The control.</param>
    /// <param name="name">The name of the view.</param>
    /// <param name="tilte">The tilte of the view.</param>
    /// <param name="image">The image of the view.</param>
    public void RegisterPropertyView(UserControl control, String name, String tilte, ImageSource image)
    {
      //  Check if the view is allready registered to avoid adding the view
      //  twice.
      foreach (var view in _propertyViews)
      {
        // Reference equality on the content is the identity used by both RegisterPropertyView and
        // UnregisterPropertyView.
        if (view.Content == control)
          return;
      }

      //  Create a property view.
      ToolWindow propertyView = new ToolWindow(dockSite);

      //  Set the properties of the view..
      propertyView.Name = name;
      propertyView.Title = tilte;
      propertyView.Content = control;
      propertyView.CanAttach = true;
      propertyView.CanBecomeDocument = false;
      propertyView.CanAutoHide = true;
      // Users cannot close a panel on its own. Visibility is controlled only through the
      // ShowProperties toggle.
      propertyView.CanClose = false;
      propertyView.CanDockBottom = true;
      propertyView.CanDockLeft = true;
      propertyView.CanDockTop = true;
      propertyView.CanMaximize = true;
      propertyView.CanDockRight = true;
      propertyView.HasOptions = false;

      //  Set the icon of the view..
      if (image != null)
        propertyView.ImageSource = image;

      //  Check if the view is the first view..
      if (_propertyViews.Count > 0)
      {
        //  No, attached it to the first view.
        ToolWindow view = _propertyViews[0];

        //  Open the view.
        view.Open();

        //  Add the property view to the existing view.
        propertyView.Dock(view, Direction.Content);
      }
      else
      {
        //  Yes, this is the first view.
        //  Attache it to the DockingManager.
        propertyView.Dock(dockSite, Direction.Top);
      }

      //  Add it to the collection.
      _propertyViews.Add(propertyView);

      //  Check resource visibility..
      if (!ShowProperties)
      {
        //  Hide all property views..
        foreach (ToolWindow view in _propertyViews)
          view.Close();
      }

      //  Log...
      Logger.Instance.Information(Priority.Medium, String.Format("Property view registered: {0}", tilte));
    }

    #endregion RegisterPropertyView()

    #region UnregisterPropertyView()

    /// <summary>
    /// Unregisters the property view.
    /// </summary>
    /// <param name="control">The control.</param>
    public void UnregisterPropertyView(UserControl control)
    {
      // Removing inside foreach is safe here only because of the break right after it. Continuing
      // the loop would invalidate the enumerator.
      foreach (ToolWindow view in _propertyViews)
      {
        //  Is the control the one we are looking for?
        if (view.Content == control)
        {
          //  Detach the control from the view..
          view.Content = null;

          //  Remove the view..
          _propertyViews.Remove(view);

          //  Log...
          Logger.Instance.Information(Priority.Medium, String.Format("Property view unregistered: {0}", view.Title));

          //  Release the property view..
          view.Destroy();

          break;
        }
      }
    }

    #endregion UnregisterPropertyView()

    #endregion Public Methods

    #region Command Handlers

    /// <summary> CanExecute Event-Handler for the ApplicationExit command. </summary>
    /// <param name="sender">Event-Sender</param>
    /// <param name="e">Event-Arguments</param>
    private void ApplicationExit_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    /// <summary> Executed Event-Handler for the ApplicationExit command. </summary>
    /// <param name="sender">Event-Sender</param>
    /// <param name="e">Event-Arguments</param>
    private void ApplicationExit_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      Logger.Instance.Information(Priority.Medium, "Application exit requested by user.");

      //  We need to check whether the application was activated as xbap..
      if (BrowserInteropHelper.IsBrowserHosted)
      {
        //  Ask the user..
        if (MessageBox.Show(
          Properties.Resources.QuestionExitApplication,
          Properties.Resources.TitleApplicationExit,
          MessageBoxButton.YesNo,
          MessageBoxImage.Question,
          MessageBoxResult.No) != MessageBoxResult.Yes)
          return;

        //  Yes, user wants to shutdown the application.
        Page mainPage = (Page)VisualTreeHelperExtended.GetAncestor(this, typeof(Page));
        // If there is a back history, the page navigates to the StartupUri. Otherwise the
        // application shuts down.
        if (mainPage != null && mainPage.NavigationService.CanGoBack)
        {
          mainPage.NavigationService.Navigate(Application.Current.StartupUri);
        }
        else
        {
          Application.Current.Shutdown();
        }
      }
      else
      {
        // Closing the window raises OnClosing, which asks for confirmation a second time before
        // shutting down.
        Window window = this.Parent as Window;
        if (window != null)
        { window.Close(); }
      }
    }

    /// <summary> CanExecute Event-Handler for the ApplicationOptions command. </summary>
    /// <param name="sender">Event-Sender</param>
    /// <param name="e">Event-Arguments</param>
    private void ApplicationOptions_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    /// <summary> Executed Event-Handler for the ApplicationOptions command. </summary>
    /// <param name="sender">Event-Sender</param>
    /// <param name="e">Event-Arguments</param>
    private void ApplicationOptions_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      Logger.Instance.Information(Priority.Medium, "Application options requested by user.");

      MessageBox.Show(
        Properties.Resources.MsgFeatureNotImplemented,
        Properties.Resources.MessageBoxTitle,
        MessageBoxButton.OK,
        MessageBoxImage.Warning,
        MessageBoxResult.OK);
    }

    /// <summary> CanExecute Event-Handler for the ShowNavigationBar command. </summary>
    /// <param name="sender">Event-Sender</param>
    /// <param name="e">Event-Arguments</param>
    private void ShowNavigationBar_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      //  Check if the command parameter is checkable..
      ICheckableCommandParameter checkbox = e.Parameter as ICheckableCommandParameter;
      // Ribbon toggle buttons pass a checkable parameter, and setting IsChecked here keeps the
      // button's state in step with the property. Handled stops the ribbon from applying its own
      // toggle state.
      if (checkbox != null)
      {
        //  Set the checked state..
        if (ShowNavigationBar == true)
        {
          checkbox.IsChecked = true;
        }
        else
        {
          checkbox.IsChecked = false;
        }

        checkbox.Handled = true;
      }

      //  The command is always available.
      e.CanExecute = true;
    }

    /// <summary> Executed Event-Handler for the ShowNavigationBar command. </summary>
    /// <param name="sender">Event-Sender</param>
    /// <param name="e">Event-Arguments</param>
    private void ShowNavigationBar_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      // The property setter is called so that the column width logic also runs.
      ShowNavigationBar = ShowNavigationBar ? false : true;
      if (ShowNavigationBar)
      {
        Logger.Instance.Information(Priority.Medium, "The navigation bar was shown by the user.");
      }
      else
      {
        Logger.Instance.Information(Priority.Medium, "The navigation bar was hidden by the user.");
      }
    }

    /// <summary> CanExecute Event-Handler for the ShowProperties command. </summary>
    /// <param name="sender">Event-Sender</param>
    /// <param name="e">Event-Arguments</param>
    private void ShowProperties_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      //  Check if the command parameter is checkable..
      ICheckableCommandParameter checkbox = e.Parameter as ICheckableCommandParameter;
      if (checkbox != null)
      {
        //  Set the checked state..
        if (ShowProperties == true)
        {
          checkbox.IsChecked = true;
        }
        else
        {
          checkbox.IsChecked = false;
        }

        checkbox.Handled = true;
      }

      e.CanExecute = true;
    }

    /// <summary> Executed Event-Handler for the ShowProperties command. </summary>
    /// <param name="sender">Event-Sender</param>
    /// <param name="e">Event-Arguments</param>
    private void ShowProperties_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      // The setter runs, so all registered property views open or close together.
      ShowProperties = ShowProperties ? false : true;
      if (ShowProperties)
      {
        Logger.Instance.Information(Priority.Medium, "The properties were shown by the user.");
      }
      else
      {
        Logger.Instance.Information(Priority.Medium, "The properties were hidden by the user.");
      }
    }

    /// <summary> CanExecute Event-Handler for the ShowInfo command. </summary>
    /// <param name="sender">Event-Sender</param>
    /// <param name="e">Event-Arguments</param>
    private void ShowInfo_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    /// <summary> Executed Event-Handler for the ShowInfo command. </summary>
    /// <param name="sender">Event-Sender</param>
    /// <param name="e">Event-Arguments</param>
    private void ShowInfo_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      Logger.Instance.Information(Priority.Medium, "The info dialog was opened by the user.");

      //  Create the dialog.
      AboutBox dialog = new AboutBox(this);

      //  Show the dialog.
      dialog.ShowDialog();
    }

    /// <summary> CanExecute Event-Handler for the ShowHelp command. </summary>
    /// <param name="sender">Event-Sender</param>
    /// <param name="e">Event-Arguments</param>
    private void ShowHelp_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    /// <summary> Executed Event-Handler for the ShowHelp command. </summary>
    /// <param name="sender">Event-Sender</param>
    /// <param name="e">Event-Arguments</param>
    private void ShowHelp_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      Logger.Instance.Information(Priority.Medium, "The help window was opened by the user.");

      //  Toggle the help window.
      HelpManager.Instance.ShowHelp();
    }

    /// <summary> CanExecute Event-Handler for the Logout command. </summary>
    /// <param name="sender">Event-Sender</param>
    /// <param name="e">Event-Arguments</param>
    private void Logout_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      // The command state is re-queried by WPF's CommandManager, so the button follows IsLoggedIn
      // without explicit invalidation.
      e.CanExecute = MainService.Instance.IsLoggedIn;
    }

    /// <summary> Executed Event-Handler for the Logout command. </summary>
    /// <param name="sender">Event-Sender</param>
    /// <param name="e">Event-Arguments</param>
    private void Logout_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      //  Ask for logout confirmation..
      if (MessageBox.Show(
        Properties.Resources.QuestionLogout,
        Properties.Resources.TitleLogout,
        MessageBoxButton.YesNo,
        MessageBoxImage.Question,
        MessageBoxResult.No) != MessageBoxResult.Yes)
        return;

      //  Log login information.
      Logger.Instance.Information(Priority.Medium, "Logout requested by user.");

      //  Logout...
      MainService.Instance.Close(false);
    }

    /// <summary> CanExecute Event-Handler for the Login command. </summary>
    /// <param name="sender">Event-Sender</param>
    /// <param name="e">Event-Arguments</param>
    private void Login_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      // Login and Logout are mutually exclusive through IsLoggedIn, so whichever command the
      // shared button holds is the one that is enabled.
      e.CanExecute = !MainService.Instance.IsLoggedIn;
    }

    /// <summary> Executed Event-Handler for the Login command. </summary>
    /// <param name="sender">Event-Sender</param>
    /// <param name="e">Event-Arguments</param>
    private void Login_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      //  Log login information.
      Logger.Instance.Information(Priority.Medium, "Login requested by user.");

      //  Show the login dialog.
      ShowLoginDialog();
    }

    /// <summary> Executed Event-Handler for the SaveServerLogfile command. </summary>
    /// <param name="sender">Event-Sender</param>
    /// <param name="e">Event-Arguments</param>
    private void SaveServerLogfile_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      Logger.Instance.Information(Priority.Medium, "SaveServerLogfile requested by user.");
      try
      {
        //  Change mouse cursor
        Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

        //  Get the server logfile.
        ZipFile zip = MainService.Instance.GetServerLogfile();

        //  Restore mouse cursor
        Mouse.OverrideCursor = null;

        //  Create the dialog...
        FolderBrowserDialogEx fileSaveDlg = new FolderBrowserDialogEx();
        fileSaveDlg.Description = Properties.Resources.TitleSaveServerLogfile;
        fileSaveDlg.ShowNewFolderButton = true;
        fileSaveDlg.ShowEditBox = true;
        fileSaveDlg.NewStyle = true;
        fileSaveDlg.SelectedPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        fileSaveDlg.ShowFullPathInEditBox = true;

        //  Open dialog.
        if (fileSaveDlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
          return;

        //  Change mouse cursor
        Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

        //  Save the logfile.
        String logfile = Path.Combine(fileSaveDlg.SelectedPath, String.Format(SERVER_LOGFILE_NAME, DateTime.Now));
        // DateTime.Now to the second names the file, so for example 2 March at 14:05:09 gives
        // Server_Logfiles_20xx0302_140509.zip. Two exports in the same second to the same folder
        // would collide.
        zip.Save(logfile);

        //  Restore mouse cursor
        Mouse.OverrideCursor = null;

        //  Start the logfile.
        try
        {
          // The shell opens the zip with its associated program. A failure here is reported
          // separately, because the file was already saved.
          new Process()
          {
            StartInfo = { UseShellExecute = true, FileName = logfile }
          }.Start();
        }
        catch (Exception ex)
        {
          Logger.Instance.Exception(ex);
          MessageBox.Show(
            String.Format(Properties.Resources.ErrOpenLogfile, logfile),
            Properties.Resources.TitleSaveLogfile,
            MessageBoxButton.OK,
            MessageBoxImage.Error,
            MessageBoxResult.OK);
        }
      }
      catch (Exception ex)
      {
        // The cursor is reset here as well, because the exception may come while the wait cursor
        // is set.
        Logger.Instance.Exception(ex);
        //  Restore mouse cursor
        Mouse.OverrideCursor = null;

        MessageBox.Show(
          String.Format(Properties.Resources.ErrSaveLogfile, ex.Message),
          Properties.Resources.TitleSaveLogfile,
          MessageBoxButton.OK,
          MessageBoxImage.Error,
          MessageBoxResult.OK);
      }
    }

    /// <summary> CanExecute Event-Handler for the SaveServerLog command. </summary>
    /// <param name="sender">Event-Sender</param>
    /// <param name="e">Event-Arguments</param>
    private void SaveServerLogfile_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = MainService.Instance.IsLoggedIn;
    }

    /// <summary> Executed Event-Handler for the SaveClientLogfile command. </summary>
    /// <param name="sender">Event-Sender</param>
    /// <param name="e">Event-Arguments</param>
    private void SaveClientLogfile_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      Logger.Instance.Information(Priority.Medium, "SaveClientLogfile requested by user.");

      //  Create the dialog...
      FolderBrowserDialogEx fileSaveDlg = new FolderBrowserDialogEx();
      fileSaveDlg.Description = Properties.Resources.TitleSaveClientLogfile;
      fileSaveDlg.ShowNewFolderButton = true;
      fileSaveDlg.ShowEditBox = true;
      fileSaveDlg.NewStyle = true;
      fileSaveDlg.SelectedPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
      fileSaveDlg.ShowFullPathInEditBox = true;

      //  Open dialog.
      if (fileSaveDlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
        return;

      // The folder dialog is shown before the try, so the wait cursor is only set after the user
      // has chosen a folder.
      try
      {
        //  Change mouse cursor
        Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

        //  Get the client logfiles directory.
        String directory = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        // Only *.log files directly in the executable's folder are collected. This is a top-level
        // search with no subfolders.
        String[] logfiles = Directory.GetFiles(directory, "*.log");

        //  Create a new zip file..
        String logfile = Path.Combine(fileSaveDlg.SelectedPath, String.Format(CLIENT_LOGFILE_NAME, DateTime.Now));
        // The archive is written only at Save. If there are no log files, an empty archive is
        // written.
        ZipFile zip = new ZipFile(logfile);

        //  Add the logfiles..
        foreach (var l in logfiles)
        {
          // The empty directory path puts every file at the root of the archive, dropping the
          // source folder structure.
          zip.AddFile(l, "");
        }

        //  Save the zip file..
        zip.Save();

        //  Restore mouse cursor
        Mouse.OverrideCursor = null;

        //  Start the logfile.
        try
        {
          new Process()
          {
            StartInfo = { UseShellExecute = true, FileName = logfile }
          }.Start();
        }
        catch (Exception ex)
        {
          Logger.Instance.Exception(ex);
          MessageBox.Show(
            String.Format(Properties.Resources.ErrOpenLogfile, logfile),
            Properties.Resources.TitleSaveLogfile,
            MessageBoxButton.OK,
            MessageBoxImage.Error,
            MessageBoxResult.OK);
        }
      }
      catch (Exception ex)
      {
        Logger.Instance.Exception(ex);
        //  Restore mouse cursor
        Mouse.OverrideCursor = null;

        MessageBox.Show(
          String.Format(Properties.Resources.ErrSaveLogfile, ex.Message),
          Properties.Resources.TitleSaveLogfile,
          MessageBoxButton.OK,
          MessageBoxImage.Error,
          MessageBoxResult.OK);
      }
    }

    /// <summary> CanExecute Event-Handler for the SaveLog command. </summary>
    /// <param name="sender">Event-Sender</param>
    /// <param name="e">Event-Arguments</param>
    private void SaveClientLogfile_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    /// <summary>
    /// Executed Event-Handler for the MinimizeRibbon command.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="ExecutedRoutedEventArgs" /> instance containing the event data.</param>
    private void MinimizeRibbon_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      ribbon.IsMinimized = true;
    }

    /// <summary>
    /// Handles the CanExecute event of the MinimizeRibbon command.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="CanExecuteRoutedEventArgs" /> instance containing the event data.</param>
    private void MinimizeRibbon_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      // MinimizeRibbon and MaximizeRibbon are complementary, so exactly one is enabled at a time.
      // The single ribbon button switches commands in ribbon_IsMinimizedChanged.
      e.CanExecute = !ribbon.IsMinimized;
    }

    /// <summary>
    /// Handles the Executed event of the MaximizeRibbon command.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="ExecutedRoutedEventArgs" /> instance containing the event data.</param>
    private void MaximizeRibbon_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      ribbon.IsMinimized = false;
    }

    /// <summary>
    /// Handles the CanExecute event of the MaximizeRibbon command.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="CanExecuteRoutedEventArgs" /> instance containing the event data.</param>
    private void MaximizeRibbon_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = ribbon.IsMinimized;
    }

    /// <summary> Executed Event-Handler for the ShowUserInfo command. </summary>
    /// <param name="sender">Event-Sender</param>
    /// <param name="e">Event-Arguments</param>
    private void ShowUserInfo_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      MessageBox.Show(
        Properties.Resources.MsgFeatureNotImplemented,
        Properties.Resources.MessageBoxTitle,
        MessageBoxButton.OK,
        MessageBoxImage.Warning,
        MessageBoxResult.OK);
    }

    /// <summary> CanExecute Event-Handler for the ShowUserInfo command. </summary>
    /// <param name="sender">Event-Sender</param>
    /// <param name="e">Event-Arguments</param>
    private void ShowUserInfo_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      // This requires both the flag and a user object, since the flag alone may be set before
      // LoggedInUser is available.
      e.CanExecute = MainService.Instance.IsLoggedIn && (MainService.Instance.LoggedInUser != null);
    }

    /// <summary> Executed Event-Handler for the ShowPrivileges command. </summary>
    /// <param name="sender">Event-Sender</param>
    /// <param name="e">Event-Arguments</param>
    private void ShowPrivileges_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      //  Create the dialog.
      PrivilegesDialog dialog = new PrivilegesDialog(this);

      //  Show the dialog.
      dialog.ShowDialog();
    }

    /// <summary> CanExecute Event-Handler for the ShowPrivileges command. </summary>
    /// <param name="sender">Event-Sender</param>
    /// <param name="e">Event-Arguments</param>
    private void ShowPrivileges_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      // These are enabled only while the user holds at least one privilege. The licenses command
      // below follows the same rule.
      e.CanExecute = UserManager.Instance.Privileges.Count > 0;
    }

    /// <summary> Executed Event-Handler for the ShowLicenses command. </summary>
    /// <param name="sender">Event-Sender</param>
    /// <param name="e">Event-Arguments</param>
    private void ShowLicenses_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      //  Create the dialog.
      LicensesDialog dialog = new LicensesDialog(this);

      //  Show the dialog.
      dialog.ShowDialog();
    }

    /// <summary> CanExecute Event-Handler for the ShowLicenses command. </summary>
    /// <param name="sender">Event-Sender</param>
    /// <param name="e">Event-Arguments</param>
    private void ShowLicenses_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = UserManager.Instance.Licenses.Count > 0;
    }

    /// <summary>
    /// Executed Event-Handler for the ShowTimezoneInfo command.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="ExecutedRoutedEventArgs" /> instance containing the event data.</param>
    private void ShowTimezoneInfo_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      //  Create the dialog.
      TimezoneDialog dialog = new TimezoneDialog(this);

      //  Show the dialog.
      dialog.ShowDialog();
    }

    /// <summary>
    /// CanExecute Event-Handler for the ShowTimezoneInfo command.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="CanExecuteRoutedEventArgs" /> instance containing the event data.</param>
    private void ShowTimezoneInfo_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    #endregion Command Handlers

    #region Events

    /// <summary>
    /// Handles the Loaded event of the ShellView control.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
    private void ShellView_Loaded(object sender, RoutedEventArgs e)
    {
      Logger.Instance.Information(Priority.Medium, "ShellView loaded.");

      //  This is the main page..
      NavigationService.RemoveBackEntry();

      //  Register our close event..
      Window window = Parent as Window;
      // Parent is cast to Window without a null check. Browser hosting is only tested for the icon
      // afterwards, so this line assumes the page is hosted in a window.
      window.Closing += new CancelEventHandler(OnClosing);

      //  Set our icon..
      if (!BrowserInteropHelper.IsBrowserHosted)
      {
        // The icon resource must be a DrawingImage. Any other type makes the as-cast give null and
        // leaves the icon unset.
        window.Icon = FindResource("theGuard_Logo") as DrawingImage;
      }

      //  Startup...
      bool started = Startup();

      //  Don't show the login dialog if the startup failed..
      if (!started)
        return;

      //  Show the login dialog..
      ShowLoginDialog();
    }

    #endregion Events

    #region Startup-Procedure

    /// <summary>
    /// Performs the application startup.
    /// </summary>
    /// <returns>
    /// True if startup was successful, false otherwise.
    /// </returns>
    private bool Startup()
    {
      Logger.Instance.Information(Priority.Medium, "Startup module...");

      //  Holds the list of command line options.
      NameValueCollection commands = null;

      //  Holds the list of module specific command line options.
      NameValueCollection moduleCommands = new NameValueCollection();

      //  Check the browser type..
      if (BrowserInteropHelper.IsBrowserHosted)
      {
        Logger.Instance.Information(Priority.Medium, "Application Type: XBAP");

        try
        {
          //  Get the query string options the application was started with..
          Uri uri = BrowserInteropHelper.Source;
          Logger.Instance.Information(Priority.Medium, "Activation Uri: " + MaskPassword(Convert.ToString(uri)));

          // Only the query part of the activation URI supplies the options. Its keys must match
          // the ShellCommandID names exactly, and its values arrive already URL-decoded.
          commands = HttpUtility.ParseQueryString(uri.Query);
        }
        catch (Exception ex)
        {
          Logger.Instance.Exception(ex);
          // This rethrow resets the stack trace, but the exception was already logged with its
          // original trace just above.
          throw ex;
        }
      }
      else
      {
        Logger.Instance.Information(Priority.Medium, "Application Type: Windows Application");
        Logger.Instance.Information(Priority.Medium, String.Format("Command line: {0}", MaskPassword(Environment.CommandLine)));

        //  Get the arguments of the application..
        String[] commandLine = Environment.GetCommandLineArgs();

        // Argument 0 is the executable path, so parsing starts at index 1.
        commands = new System.Collections.Specialized.NameValueCollection();

        //  The first argument is the applications binary.
        for (int i = 1; i < commandLine.Length; i++)
        {
          //  Check for delimiter..
          int delimiter = commandLine[i].IndexOf(':');

          //  Holds the key.
          String key;
          //  Holds the value.
          String value = null;

          // A colon at index 0 gives no key, so the whole argument is taken as the key. Only the
          // first colon splits the argument, so a value may itself contain colons, as in
          // "/Login:user:a,pwd:b".
          if (delimiter > 0)
          {
            key = commandLine[i].Substring(0, delimiter);
            value = commandLine[i].Substring(delimiter + 1, commandLine[i].Length - delimiter - 1);
          }
          else
          {
            key = commandLine[i];
          }

          //  Check options for illegal characters..
          if (!key.StartsWith("/"))
          {
            Logger.Instance.Warning(Priority.Medium, string.Format("Command line parameter {0} invalid.", key));
            continue;
          }

          //  Remove / delimiter from the KeyValuePair..
          key = key.Remove(0, 1);

          // ActivateModule is only logged here and never added to commands, so a desktop start
          // cannot name its startup module this way. In browser-hosted mode every query key goes
          // into commands, moduleCommands stays empty, and ActivateModule is handled by
          // ExecuteStartupCommands.
          ShellCommandID command;
          if (!Enum.TryParse(key, out command))
          {
            // A switch that is not a ShellCommandID is passed to the module as a module option.
            // Its value is also kept as the module parameter, so if there are several, the last
            // one wins.
            moduleCommands[key] = value;
            _strModuleParameter = value;
            continue;
          }

          switch (command)
          {
            case ShellCommandID.Server:
              Logger.Instance.Information(Priority.Medium, string.Format(
                "Command line parameter: {0} = {1}",
                  ShellCommandID.Server.ToString(),
                  value));

              // A repeated /Server or /Login adds a second value under the same key. The
              // NameValueCollection indexer then returns both values joined by a comma.
              commands.Add(ShellCommandID.Server.ToString(), value);
              break;

            case ShellCommandID.Login:
              Logger.Instance.Information(Priority.Medium, string.Format(
                "Command line parameter: {0}",
                  ShellCommandID.Login.ToString()));

              commands.Add(ShellCommandID.Login.ToString(), value);
              break;

            case ShellCommandID.ActivateModule:
              Logger.Instance.Information(Priority.Medium, string.Format(
                "Command line parameter: {0} = {1}",
                ShellCommandID.ActivateModule.ToString(),
                value));
              break;
          }
        }
      }

      //  Execute commands...
      return ExecuteStartupCommands(commands, moduleCommands);
    }

    /// <summary>
    /// Executes the startup commands.
    /// </summary>
    /// <param name="commands">The commands.</param>
    /// <param name="moduleCommands">The module commands.</param>
    /// <returns>
    /// True if succeeded, false otherwise.
    /// </returns>
    private bool ExecuteStartupCommands(NameValueCollection commands, NameValueCollection moduleCommands)
    {
      //  Check if all mandatory parameters are present..
      bool isServerCommand = false;

      //  Get all commands..
      for (int i = 0; i < commands.AllKeys.Length; i++)
      {
        // The loop stops at the first Server key it removes, so the index only shifts after the
        // loop has already ended.
        String key = commands.AllKeys[i];

        //  Check for the Server command..
        if (key == ShellCommandID.Server.ToString())
        {
          //  Get the parameter..
          String strServerName = commands[key];

          //  Remove it..
          commands.Remove(key);

          //  Check...
          if ((strServerName == null) || (strServerName.Trim() == ""))
          {
            // The key argument has no placeholder in this format string, so it is ignored.
            Logger.Instance.Error(string.Format(
              "Server parameter missing. Application is shutting down...",
                key));

            //  Show a message..
            MessageBox.Show(
              string.Format(Properties.Resources.ErrServerParameterMissing, key),
              Properties.Resources.TitleApplicationStartup,
              MessageBoxButton.OK,
              MessageBoxImage.Error,
              MessageBoxResult.OK);

            //  Shoutdown...
            Application.Current.Shutdown();

            // Returning false stops ShellView_Loaded from showing the login dialog while the
            // shutdown is in progress.
            return false;
          }

          //  Succeeded...
          isServerCommand = true;

          //  Execute the command..
          ExecuteCommand(new ShellCommand(ShellCommandID.Server, strServerName));

          // Only the first Server entry is used. Stopping here also avoids iterating further
          // after Remove has shifted the keys.
          break;
        }
      }

      //  Check if the server has been set..
      if (!isServerCommand)
      {
        Logger.Instance.Error(string.Format(
          "Server name has not been passed to the application. Application is shutting down...",
            ShellCommandID.Server.ToString()));

        //  Show a message..
        MessageBox.Show(
          string.Format(Properties.Resources.ErrServerCommandMissing),
          Properties.Resources.TitleApplicationStartup,
          MessageBoxButton.OK,
          MessageBoxImage.Error,
          MessageBoxResult.OK);

        //  Shoutdown...
        Application.Current.Shutdown();

        // Shutdown is requested here, but the return value is what actually stops the login dialog
        // from opening.
        return false;
      }

      //  Execute optional commands..
      for (int i = 0; i < commands.AllKeys.Length; i++)
      {
        // Every pass removes the key at index i and then steps i back, so the loop always reads
        // index 0 until the collection is empty. AllKeys is read again on each test, so the bound
        // shrinks along with the collection.
        String key = commands.AllKeys[i];

        //  Get the value..
        String value = commands[key];

        //  Remove it..
        commands.Remove(key);

        //  Decrement counter in order to get the right index on the next iteration.
        i--;

        ShellCommandID command;
        // Keys that are not ShellCommandID names only reach here from a browser query string.
        // command then holds its default value, so the warning names that value and not the key.
        if (!Enum.TryParse(key, out command))
        {
          Logger.Instance.Warning(Priority.Medium, string.Format(
            "Command {0} is not supported.",
              command.ToString()));
          continue;
        }

        switch (command)
        {
          case ShellCommandID.Login:
            //  The login command must contain the parameters..
            LoginCommandParameter loginParameter = null;

            //  Check if value is present..
            if (value != null)
            {
              //  Holds the values of the login command.
              String user = null;
              String strPassword = null;
              String domain = null;

              //  Check if we have all necessary parameters..
              String[] parameters = value.Split(',');
              foreach (var p in parameters)
              {
                // A part with no colon makes delimiter[1] throw IndexOutOfRangeException for user,
                // pwd or domain. Splitting on ':' also cuts a value at its first colon, and a
                // value cannot contain a comma because the parts are split on ','.
                String[] delimiter = p.Split(':');
                switch (delimiter[0].ToLower())
                {
                  case "user":
                    user = delimiter[1];
                    break;

                  case "pwd":
                    strPassword = delimiter[1];
                    break;

                  case "domain":
                    domain = delimiter[1];
                    break;

                  default:
                    Logger.Instance.Warning(Priority.Medium, string.Format(
                      "Can't execute command {0}, parameter {1} not supported.",
                        command.ToString(),
                        delimiter[0]));
                    break;
                }
              }

              //  Create a secure string for the password..
              System.Security.SecureString password = null;
              // When user or domain is left out, null is passed on for it. A SecureString is built
              // only when a pwd part is present.
              if (strPassword != null)
              {
                password = new System.Security.SecureString();
                char[] plainTextChars = strPassword.ToCharArray();
                foreach (var c in plainTextChars)
                {
                  password.AppendChar(c);
                }
              }

              loginParameter = new LoginCommandParameter(user, password, domain);
            }

            //  Execute the command.
            ExecuteCommand(new ShellCommand(ShellCommandID.Login, loginParameter));
            break;

          case ShellCommandID.ActivateModule:
            //  Check the module parameter..
            if (value == null)
            {
              Logger.Instance.Warning(Priority.Medium, string.Format(
                "Can't execute command {0}, module parameter missing.",
                  command.ToString()));
            }
            else
            {
              //  Get the module ID..
              ModuleID module;
              if (Enum.TryParse(value, out module))
              {
                //  Create the command parameter.
                ActivateModuleCommandParameter activateModuleParameter = new ActivateModuleCommandParameter(module, moduleCommands);

                //  Execute the command.
                ExecuteCommand(new ShellCommand(ShellCommandID.ActivateModule, activateModuleParameter));
              }
              else
              {
                Logger.Instance.Warning(Priority.Medium, string.Format(
                  "Can't execute command {0}, module {1} is not supported.",
                    command.ToString(),
                    value));
              }
            }
            break;
        }
      }

      return true;
    }

    #endregion Startup-Procedure

    #region Login-Procedure

    /// <summary>
    /// Performs the login using the specified credentials
    /// </summary>
    /// <param name="parameter">The parameters of the login.</param>
    private void Login(LoginCommandParameter parameter)
    {
      if (parameter == null)
      {
        MainService.Instance.Login();
        return;
      }

      MainService.Instance.Login(parameter.User, parameter.Password, parameter.Domain);
    }

    /// <summary>
    /// Shows the login dialog.
    /// </summary>
    private void ShowLoginDialog()
    {
      // The dialog is modal, so _loginDialog is non-null only while it is open. This blocks a
      // nested second dialog, for example from a Reconnect raised during the login.
      if (!MainService.Instance.IsLoggedIn)
      {
        //  Do not show the dialog twice.
        if (_loginDialog != null)
          return;

        _loginDialog = new LoginDialog(this);
        _loginDialog.ShowDialog();
        // The field is cleared after ShowDialog returns, however the dialog was closed, so a later
        // request can open it again.
        _loginDialog = null;
      }
    }

    #endregion Login-Procedure

    #region Misc

    /// <summary>
    /// Masks the password of a login parameter in the specified text.
    /// </summary>
    /// <param name="text">The text to mask.</param>
    /// <returns>The text without the password.</returns>
    private static String MaskPassword(String text)
    {
      if (text == null)
        return null;

      // Hides the value that follows "pwd:" or its URL-encoded form "pwd%3A", in any letter case,
      // up to the next comma, ampersand, whitespace or quote. For example
      // "/Login:user:a,pwd:secret,domain:d" is logged as "/Login:user:a,pwd:***,domain:d". It must
      // cover both forms because the command line and the activation URI are logged through it.
      return Regex.Replace(text, @"(pwd(?::|%3A))[^,&\s""]*", "$1***", RegexOptions.IgnoreCase);
    }

    /// <summary>
    /// Called when [refresh].
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data.</param>
    private void OnRefresh(object sender, ExecutedRoutedEventArgs e)
    {
      // Marking F5 and browser refresh as handled stops the frame from reloading the page and
      // losing the session state.
      e.Handled = true;
    }

    /// <summary>
    /// Called when [closing].
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
    private void OnClosing(object sender, CancelEventArgs e)
    {
      //  Ask for shutdown confirmation..
      if (MessageBox.Show(
        Properties.Resources.QuestionExitApplication,
        Properties.Resources.TitleApplicationExit,
        MessageBoxButton.YesNo,
        MessageBoxImage.Question,
        MessageBoxResult.No) != MessageBoxResult.Yes)
      {
        // Cancelling keeps the window open. When the user confirms, Shutdown is called explicitly
        // instead of relying on the last window closing.
        e.Cancel = true;
        return;
      }

      //  User wants to shutdown the application.
      Application.Current.Shutdown();
    }

    /// <summary>
    /// Handles the IsMinimizedChanged event of the ribbon control.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="QuaneniaSoftware.Windows.BooleanPropertyChangedRoutedEventArgs" /> instance containing the event data.</param>
    private void ribbon_IsMinimizedChanged(object sender, QuaneniaSoftware.Windows.BooleanPropertyChangedRoutedEventArgs e)
    {
      //  Check state of the ribbon control..
      if (ribbon.IsMinimized)
      {
        //  Update button...
        _buttonMinimizeMaximizeRibbon.Command = ApplicationCommands.MaximizeRibbon;
        // The image must be a DrawingImage resource. FindResource throws if the key is missing.
        _buttonMinimizeMaximizeRibbon.ImageSourceSmall = FindResource("MaximizeRibbonImageKey") as DrawingImage;
      }
      else
      {
        //  Update button...
        _buttonMinimizeMaximizeRibbon.Command = ApplicationCommands.MinimizeRibbon;
        _buttonMinimizeMaximizeRibbon.ImageSourceSmall = FindResource("MinimizeRibbonImageKey") as DrawingImage;
      }
    }

    #endregion Misc
  }
}
