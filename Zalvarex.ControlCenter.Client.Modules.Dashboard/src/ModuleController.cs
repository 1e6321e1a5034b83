using QuaneniaSoftware.Windows.Controls.Docking;
using QuaneniaSoftware.Windows.Controls.Ribbon.Controls;
using Zalvarex.ControlCenter.Client.Components.IF;
using Zalvarex.ControlCenter.Client.IF;
using Zalvarex.ControlCenter.Client.Model;
using Zalvarex.ControlCenter.Client.Modules.Dashboard.Ribbon;
using Zalvarex.ControlCenter.Client.Utility;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using Zalvarex.ControlCenter.Services.Logger;
namespace Zalvarex.ControlCenter.Client.Modules.Dashboard {
	/// <summary>
	/// Main Class of the Dashboard-Module
	/// </summary>
	[ModuleMetadata(ModuleID.Dashboard)]
	[PartCreationPolicy(CreationPolicy.Shared)]
	[Export("Module", typeof(IModule))]
	public class ModuleController : IModule {
		#region Constant

		/// <summary>
		/// The version of the dashboard layout.
		/// </summary>
		public const string DASHBOARD_LAYOUT_VERSION = "1.0";

		/// <summary>
		/// Help ID of this module.
		/// </summary>
		private const string HELP_ID = "AP_Dashboard";

		#endregion

		#region MEF Parts

		/// <summary>
		/// Lazy import: the shell view is resolved on first use of ShellView, not when the
		/// container composes this module.
		/// </summary>
		[Import("ShellView", typeof(IShellView))]
		private Lazy<IShellView> _shellView = null;
		private IShellView ShellView {
			get {
				return _shellView.Value;
			}
		}
		#endregion

		/// <summary>
		/// Ribbon Tab of the dashboard
		/// </summary>
		private HomeTab _tabHome;

		/// <summary>
		/// Ribbon Tab to select timerange
		/// </summary>
		private TimerangeTab _tabTimerange;

		/// <summary>
		/// Ribbon Tab to display widget actions
		/// </summary>
		private WidgetTabGroup _widgetTabGroup;

		/// <summary>
		/// Main view of the module
		/// </summary>
		private DashboardView _dashboardView;

		#region IModule Members

		/// <summary>
		/// Gets the ModuleID.
		/// </summary>
		/// <value>The ModuleID.</value>
		public ModuleID ModuleID {
			get {
				return ModuleID.Dashboard;
			}
		}

		/// <summary>
		/// Gets the Name of the Module
		/// </summary>
		/// <value>The Name of the Module</value>
		public string ModuleName {
			get {
				Assembly assembly = Assembly.GetExecutingAssembly();
				object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
				if (attributes.Length > 0) {
					AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
					return titleAttribute.Title;
				}
				// Returns an empty string, never null, when the assembly has no title attribute.
				return "";
			}
		}

		/// <summary>
		/// Gets the description of the Module.
		/// </summary>
		/// <value>The description of the Module.</value>
		public string ModuleDescription {
			get {
				Assembly assembly = Assembly.GetExecutingAssembly();
				object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
				if (attributes.Length > 0) {
					AssemblyDescriptionAttribute descriptionAttribute = (AssemblyDescriptionAttribute)attributes[0];
					return descriptionAttribute.Description;
				}
				// Returns an empty string, never null, when the assembly has no description
				// attribute.
				return "";
			}
		}

		/// <summary>
		/// Gets the FileVersionInfo instance of the Module.
		/// </summary>
		/// <value>The FileVersionInfo instance of the Module.</value>
		public FileVersionInfo FileVersionInfo {
			get {
				return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
			}
		}

		/// <summary>
		/// Gets the privilege needed to activate the module.
		/// </summary>
		/// <value>The privilege needed to activate the module.</value>
		public Privileges Privilege {
			get {
				return Privileges.SMC_DASHBOARD_VIEW;
			}
		}

		/// <summary>
		/// Gets the License of the Module.
		/// </summary>
		/// <value>The License of the Module.</value>
		public Licenses License {
			get {
				// The baisc ControlCenter license.
				Licenses license = Licenses.SMC_DASHBOARD;

				return license;
			}
		}

		/// <summary>
		/// Activates the Module.
		/// </summary>
		public void Activate() {
			Logger.Instance.Information(Priority.Low, "Activate System & Application Dashboard Module...");
			try {

				#region Create Module parts

				// dashboard view
				if (_dashboardView == null) {
					// Parts are created only on the first activation. Later activations reuse the
					// same view and tabs, so their state survives a deactivate and activate cycle.
					_dashboardView = new DashboardView();
				}

				// tabs
				if (_tabHome == null) {
					// Every tab is bound to the same view instance, so the view must exist before
					// any tab is built.
					_tabHome = new HomeTab(_dashboardView);
				}

				if (_tabTimerange == null) {
					_tabTimerange = new TimerangeTab(_dashboardView);
				}

				if (_widgetTabGroup == null) {
					_widgetTabGroup = new WidgetTabGroup(_dashboardView);
				}

				#endregion

				#region Add Module parts to the main window

				// add the dashboard view.
				ShellView.Workspace = _dashboardView;

				// register the help topic.
				HelpManager.Instance.Register(HELP_ID);

				// activate the dashboard view
				_dashboardView.Activate();

				// add the tabs to the ribbon
				ShellView.Ribbon.Tabs.Add(_tabHome);
				ShellView.Ribbon.Tabs.Add(_tabTimerange);
				// The widget tabs go in as a contextual tab group, not a plain tab. Deactivate
				// removes them from the same collection.
				ShellView.Ribbon.ContextualTabGroups.Add(_widgetTabGroup);

				#endregion

			} catch (Exception ex) {
				Logger.Instance.Exception(ex);
				// Rethrown after logging so the caller still sees the activation failure.
				throw ex;
			}
		}

		/// <summary>
		/// Deactivates the Module.
		/// </summary>
		public void Deactivate() {
			Logger.Instance.Information(Priority.Low, "Deactivate System & Application Dashboard Module...");
			// Assumes Activate has already run, because the view and tabs are only created there.
			try {

				// deactivate dashboard view
				_dashboardView.Dectivate();

				// unregister the help topic
				HelpManager.Instance.Unregister(HELP_ID);

				// remove tab group from the main window ribbon
				ShellView.Ribbon.ContextualTabGroups.Remove(_widgetTabGroup);

				// remove tab from the main window ribbon
				ShellView.Ribbon.Tabs.Remove(_tabHome);

				// remove tab from the main window ribbon
				ShellView.Ribbon.Tabs.Remove(_tabTimerange);

			} catch (Exception ex) {
				Logger.Instance.Exception(ex);
				throw ex;
			}
		}

		/// <summary>
		/// Executes the commands.
		/// </summary>
		/// <param name="commands">The commands.</param>
		public void ExecuteCommands(NameValueCollection commands) {
			if (commands == null)
				return;
			// Keys that are not DashboardCommand names are logged and skipped. A numeric key also
			// parses, and any value other than the two handled cases falls to default and is
			// ignored.
			for (int i = 0; i < commands.AllKeys.Length; i++) {
				string key = commands.AllKeys[i];
				DashboardCommand command;
				if (Enum.TryParse<DashboardCommand>(key, out command)) {
					switch (command) {
						case DashboardCommand.ViewDashboard:
							if (commands[key] == null) {
								Logger.Instance.Warning(Priority.Low, String.Format("Cannot execute command {0}. Parameter missing.", DashboardCommand.ViewDashboard.ToString()));
								// Inside the switch, continue moves on to the next key in the for
								// loop.
								continue;
							}

							int id = -1;
							try {
								// "12" opens dashboard 12. A repeated key comes back from the
								// collection joined by commas, such as "1,2", which fails here, so
								// the command is logged and skipped.
								id = int.Parse(commands[key]);
							} catch (Exception ex) {
								Logger.Instance.Exception(ex);
								Logger.Instance.Warning(Priority.Low, String.Format("Cannot execute command {0}. Failed to parse dashboard id from {1}.", DashboardCommand.ViewDashboard.ToString(), commands[key]));
								continue;
							}

							// The string form is converted to a typed parameter and sent through
							// ExecuteCommand, so both entry points share the same checks.
							ExecuteCommand(new ModuleCommand((int)command, id));
							break;

						case DashboardCommand.Timerange:
							if (commands[key] == null) {
								Logger.Instance.Warning(Priority.Low, String.Format("Cannot execute command {0}. Parameter missing.", DashboardCommand.Timerange.ToString()));
								continue;
							}

							Timerange range = null;
							try {
								range = Timerange.Parse(commands[key]);
							} catch (Exception ex) {
								Logger.Instance.Exception(ex);
								Logger.Instance.Warning(Priority.Low, String.Format("Cannot execute command {0}. Failed to parse timerange from {1}.", DashboardCommand.Timerange.ToString(), commands[key]));
								continue;
							}

							ExecuteCommand(new ModuleCommand((int)command, range));
							break;
						default:
							break;
					}
				} else {
					Logger.Instance.Warning(Priority.Low, String.Format("Command {0} is not supported.", key));
				}
			}
		}

	    /// <summary>
		/// Executes the supplied command
		/// </summary>
		/// <param name="command">The command.</param>
		public void ExecuteCommand(ModuleCommand command) {
			// Can be called directly. Parameter must be a boxed int for ViewDashboard and a
			// Timerange for Timerange. Anything else is logged and ignored.
			switch (command.CommandID) {
				case (int)DashboardCommand.ViewDashboard:
					// check if parameter is missing.
					if (command.Parameter == null) {
						Logger.Instance.Warning(Priority.Low, String.Format("Cannot execute command {0}. Parameter missing.", DashboardCommand.ViewDashboard.ToString()));
						return;
					}

					// check if parameter has the correct type.
					if (!(command.Parameter is int)) {
						Logger.Instance.Warning(Priority.Low, String.Format("Cannot execute command {0}. Parameter wrong.", DashboardCommand.ViewDashboard.ToString()));
						return;
					}

					int dashboardID = (int)command.Parameter;
					// activate dashboard
					_dashboardView.OpenDashboard(dashboardID, -1);

					// toggle view
					ShellView.ShowNavigationBar = false;
					ShellView.ShowProperties = false;

					// select ribbon tab
					ShellView.Ribbon.SelectedTab = _tabTimerange;
					break;

				case (int)DashboardCommand.Timerange:
					// check if parameter is missing.
					if (command.Parameter == null) {
						Logger.Instance.Warning(Priority.Low, String.Format("Cannot execute command {0}. Parameter missing.", DashboardCommand.Timerange.ToString()));
						return;
					}

					// check if parameter has the correct type
					Timerange range = command.Parameter as Timerange;
					if (range == null) {
						Logger.Instance.Warning(Priority.Low, String.Format("Cannot execute command {0}. Parameter wrong.", DashboardCommand.Timerange.ToString()));
						return;
					}

					// Both bounds are set before the view is refreshed, so the refresh always sees
					// the complete new range.
					_tabTimerange.StartTime = range.StartTime;
					_tabTimerange.EndTime = range.EndTime;
					_tabTimerange.UpdateView(CurrentTimezone.Instance.TimeZoneInfo);
					break;

				default:
					// The unknown CommandID is logged as its numeric value.
					Logger.Instance.Warning(Priority.Low, String.Format("Command {0} not supported.", command.CommandID));
					break;
			}
		}
		#endregion

		/// <summary>
		/// With CreationPolicy.Shared the container makes a single instance, so this normally logs
		/// once per container.
		/// </summary>
		public ModuleController() {
			Logger.Instance.Information(Priority.Low, "Dashboard Module created.");
		}
	}
}
