/*
 * Tracks the privileges and licenses granted to the current user from MainService events, and
 * answers checks against them. When first created, the singleton subscribes to the session,
 * privilege, license and user-deleted events. Each handler updates the two shared collections,
 * logs the change, then raises PropertyChanged and its own typed event. Session close and user
 * deletion empty both collections and report the reset as a Removed action with an empty list.
 * Every event is delivered one handler at a time, on the handler object's Dispatcher when it has
 * one.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel.Channels;
using Zalvarex.ControlCenter.SharedData.Main;
using Zalvarex.ControlCenter.SharedData;
using Logger = Zalvarex.ControlCenter.Services.Logger.Logger;
using Priority = Zalvarex.ControlCenter.Services.Logger.Priority;

namespace Zalvarex.ControlCenter.Client.Model
{

    /// <summary>
    /// Values are cast to int and matched against Privilege.Id in HasPrivilege, so each must equal
    /// the id carried by the Privilege objects in the collection.
    /// </summary>
    public enum Privileges : int
    {
        /// <summary>No privilege (the default of a module contract).</summary>
        None = 0,
        /// <summary>Also meant by AllowReadSystemDashboardModule and DashboardLoadSave.</summary>
        SMC_DASHBOARD_VIEW = 217,
        /// <summary>Also meant by DashboardExportImport.</summary>
        SMC_DASHBOARD_EDIT = 219,
        SMC_DASHBOARD_DELETE = 220,
    }

    /// <summary>
    /// Matched against License.Id by HasLicense and CheckLicenseVersion; the negative value is
    /// compared as it stands.
    /// </summary>
    public enum Licenses : int
    {
        /// <summary>No license (the default of a module contract).</summary>
        None = 0,
        /// <summary>The basic ControlCenter license (also meant by Vienna | RalnoTo | Basic).</summary>
        SMC_DASHBOARD = -20,
    }

    /// <summary>
    /// One shared store for the session's grants, reached only through Instance because the
    /// constructor is private.
    /// </summary>
    public class UserManager : INotifyPropertyChanged
    {

        /// <summary>
        /// List of granted privileges.
        /// </summary>
        public ObservableCollectionEx<Privilege> Privileges
        {
            get { return _privileges; }
        }

        /// <summary>
        /// Filled only by Added privilege changes and emptied on session close and user deletion.
        /// Ids stay unique because additions skip ids already present.
        /// </summary>
        private ObservableCollectionEx<Privilege> _privileges = new ObservableCollectionEx<Privilege>();

        /// <summary>
        /// List of granted licenses
        /// </summary>
        public ObservableCollectionEx<License> Licenses
        {
            get { return _licenses; }
        }

        /// <summary>
        /// Same lifecycle as _privileges, except that a Changed update replaces the entry with the
        /// same Id.
        /// </summary>
        private ObservableCollectionEx<License> _licenses = new ObservableCollectionEx<License>();

        #region Events

        /// <summary>
        /// Privileges has been changed.
        /// </summary>
        public event EventHandler<PrivilegesEventArgs> PrivilegesChanged;

        /// <summary>
        /// Licenses have been changed.
        /// </summary>
        public event EventHandler<LicensesEventArgs> LicensesChanged;

        /// <summary>
        /// User has been deleted.
        /// </summary>
        public event EventHandler<UserDeletedEventArgs> UserDeleted;

        #endregion

        #region Singleton

        private static UserManager _instance = null;
        private static object _sync = new object();

        /// <summary>
        /// Gets singleton instance of UserManager class.
        /// </summary>
        public static UserManager Instance
        {
            // The outer null check skips the lock once the instance exists. The inner check under
            // _sync stops two threads that both saw null from each creating an instance.
            get
            {
                if (_instance == null)
                {
                    lock (_sync)
                    {
                        if (_instance == null)
                        {
                            _instance = new UserManager();
                        }
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Subscribes to MainService.Instance, so the first access to Instance also reaches that
        /// singleton. Grants pushed before the first access to Instance are never recorded here.
        /// </summary>
        private UserManager()
        {
            MainService.Instance.SessionCreated += this.MainSercice_SessionCreated;
            MainService.Instance.SessionClosed += this.MainService_SessionClosed;
            MainService.Instance.PrivilegesChanged += this.MainService_PrivilegesChanged;
            MainService.Instance.LicensesChanged += this.MainService_LicensesChanged;
            MainService.Instance.UserDeleted += this.MainService_UserDeleted;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Indicates if the user has a specific privilege.
        /// </summary>
        /// <param name="privilege">Privilege ID</param>
        /// <returns>True if the privilege is checked for the user. Otherwise false.</returns>
        public bool HasPrivilege(Privileges privilege)
        {
            // Any entry with a matching Id counts. For example, with an entry of Id 217 present,
            // HasPrivilege(SMC_DASHBOARD_VIEW) returns true.
            List<Privilege> list = new List<Privilege>(Privileges.Where(p => p.Id == (int)privilege));
            if (list.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Indicates if the user has a specific license.
        /// </summary>
        /// <param name="license">License ID</param>
        /// <returns>True if the license for the user exists. Otherwise false.</returns>
        public bool HasLicense(Licenses license)
        {
            List<License> list = new List<License>(Licenses.Where(l => l.Id == (int)license));
            if (list.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Indicates if the license version equals the Version parameter.
        /// </summary>
        /// <param name="license">License ID</param>
        /// <param name="version">Version - only major and minor version are checked, not build or revision</param>
        /// <returns>True if the version is correct. Otherwise false.</returns>
        public bool CheckLicenseVersion(Licenses license, Version version)
        {
            // Only the first matching license is checked.
            List<License> list = new List<License>(Licenses.Where(l => l.Id == (int)license));
            if (list.Count == 0)
            {
                // no license availible
                return false;
            }

            // The stored Version string must equal exactly "Major.Minor". For new Version(3, 2, 5)
            // the text is "3.2", so a stored "3.2" passes but "3.2.0" or "3.02" fails.
            if (!list[0].Version.Equals(version.Major.ToString() + "." + version.Minor.ToString()))
            {
                return false;
            }

            return true;
        }

        #endregion

        #region Private methods

        private void MainSercice_SessionCreated(object sender, SessionCreatedEventArgs e)
        {
            Logger.Instance.Information(Priority.Medium, String.Format("Session {0} created.", e.SessionId));
        }

        private void MainService_SessionClosed(object sender, SessionClosedEventArgs e)
        {
            Logger.Instance.Information(Priority.Medium, String.Format("Session {0} closed.", e.SessionId));

            // Both collections are cleared on every close, including application exit; only the
            // notifications below are skipped on exit.
            _privileges.Clear();
            _licenses.Clear();

            if (!e.IsApplicationExit)
            {
                NotifyPropertyChanged("Privileges");
                NotifyPropertyChanged("Licenses");
                // The reset is reported as Removed with an empty list, so handlers learn what was
                // lost only from the now-empty collections, not from the list.
                NotifyPrivilegesChanged(new PrivilegesEventArgs()
                {
                    Action = MainServiceReference.PrivilegeChangeAction.Removed,
                    Privileges = new List<Privilege>()
                });
                NotifyLicensesChanged(new LicensesEventArgs()
                {
                    Action = MainServiceReference.LicenseChangeAction.Removed,
                    Licenses = new List<License>()
                });
            }
        }

        private void MainService_PrivilegesChanged(object sender, PrivilegesEventArgs e)
        {
            // An empty push is ignored entirely: no state changes and no notifications are raised.
            if (e.Privileges.Count == 0)
            {
                return;
            }

            switch (e.Action)
            {
                case MainServiceReference.PrivilegeChangeAction.Added:
                    foreach (Privilege privilege in e.Privileges)
                    {
                        // An Id that is already held is skipped, so a repeated grant is neither
                        // duplicated nor logged.
                        List<Privilege> list = new List<Privilege>(Privileges.Where(p => p.Id == privilege.Id));
                        if (list.Count == 0)
                        {
                            Privileges.Add(privilege);

                            Logger.Instance.Information(Priority.Medium,
                                String.Format("Privilege granted: {0} ({1})", privilege.Name, privilege.Id.ToString()));
                        }
                    }
                    break;

                case MainServiceReference.PrivilegeChangeAction.Removed:
                    foreach (Privilege privilege in e.Privileges)
                    {
                        // The stored entry found by Id is removed, not the incoming object, and
                        // the stored entry's name is logged.
                        List<Privilege> list = new List<Privilege>(Privileges.Where(p => p.Id == privilege.Id));
                        if (list.Count > 0)
                        {
                            Privileges.Remove(list[0]);

                            Logger.Instance.Information(Priority.Medium,
                                String.Format("Privilege denied: {0} ({1})", list[0].Name, privilege.Id.ToString()));
                        }
                    }
                    break;
            }

            // Raised after every non-empty push, even when nothing changed. For example, an Added
            // push holding only an Id already present still notifies.
            NotifyPropertyChanged("Privileges");
            NotifyPrivilegesChanged(e);
        }

        private void MainService_LicensesChanged(object sender, LicensesEventArgs e)
        {
            // Unlike privileges, there is no empty-list check, so an empty push still raises both
            // notifications.
            switch (e.Action)
            {
                case MainServiceReference.LicenseChangeAction.Added:
                    foreach (License license in e.Licenses)
                    {
                        List<License> list = new List<License>(Licenses.Where(l => l.Id == license.Id));
                        if (list.Count == 0)
                        {
                            Licenses.Add(license);

                            Logger.Instance.Information(Priority.Medium,
                                String.Format("License granted: {0}", license.Id.ToString()));
                        }
                    }
                    break;

                case MainServiceReference.LicenseChangeAction.Removed:
                    foreach (License license in e.Licenses)
                    {
                        List<License> list = new List<License>(Licenses.Where(l => l.Id == license.Id));
                        if (list.Count > 0)
                        {
                            Licenses.Remove(list[0]);

                            Logger.Instance.Information(Priority.Medium,
                                String.Format("License denied: {0}", list[0].Id.ToString()));
                        }
                    }
                    break;

                case MainServiceReference.LicenseChangeAction.Changed:
                    foreach (License changed_license in e.Licenses)
                    {
                        // A Changed license replaces the stored one with the same Id. A Changed
                        // license whose Id is not held is ignored rather than added.
                        List<License> list = new List<License>(Licenses.Where(l => l.Id == changed_license.Id));
                        if (list.Count > 0)
                        {
                            Licenses.Remove(list[0]);
                            Licenses.Add(changed_license);

                            Logger.Instance.Information(Priority.Medium,
                                String.Format("License changed: {0}", changed_license.Id.ToString()));
                        }
                    }
                    break;
            }

            NotifyPropertyChanged("Licenses");
            NotifyLicensesChanged(e);
        }

        private void MainService_UserDeleted(object sender, UserDeletedEventArgs e)
        {
            Logger.Instance.Information(Priority.Medium,
                String.Format("User {0} has been deleted.", e.UserId.ToString()));

            // Cleared and notified unconditionally, unlike on session close.
            _privileges.Clear();
            _licenses.Clear();

            NotifyPropertyChanged("Privileges");
            NotifyPropertyChanged("Licenses");
            NotifyPrivilegesChanged(new PrivilegesEventArgs()
            {
                Action = MainServiceReference.PrivilegeChangeAction.Removed,
                Privileges = new List<Privilege>()
            });
            NotifyLicensesChanged(new LicensesEventArgs()
            {
                Action = MainServiceReference.LicenseChangeAction.Removed,
                Licenses = new List<License>()
            });

            // Raised last, so UserDeleted handlers already see empty collections and have received
            // the Removed notifications.
            NotifyUserDeleted(e);
        }

        #endregion

        #region Notify

        /// <summary>
        /// Walks the invocation list so each handler is routed on its own. Handlers on a
        /// DispatcherObject run through that object's Dispatcher; all others, including static
        /// handlers with a null Target, run on the calling thread.
        /// </summary>
        private void NotifyPrivilegesChanged(PrivilegesEventArgs e)
        {
            if (PrivilegesChanged == null)
            {
                return;
            }

            foreach (EventHandler<PrivilegesEventArgs> handle in PrivilegesChanged.GetInvocationList())
            {
                DispatcherObject target = handle.Target as DispatcherObject;
                Dispatcher disp = target != null ? target.Dispatcher : null;

                if (disp != null)
                {
                    // Dispatcher.Invoke is synchronous, so the loop waits for this handler to
                    // finish before moving to the next.
                    disp.Invoke(new Action(delegate { handle(this, e); }));
                }
                else
                {
                    handle(this, e);
                }
            }
        }

        /// <summary>
        /// Uses the same per-handler dispatcher routing as NotifyPrivilegesChanged.
        /// </summary>
        private void NotifyLicensesChanged(LicensesEventArgs e)
        {
            if (LicensesChanged == null)
            {
                return;
            }

            foreach (EventHandler<LicensesEventArgs> handle in LicensesChanged.GetInvocationList())
            {
                DispatcherObject target = handle.Target as DispatcherObject;
                Dispatcher disp = target != null ? target.Dispatcher : null;

                if (disp != null)
                {
                    disp.Invoke(new Action(delegate { handle(this, e); }));
                }
                else
                {
                    handle(this, e);
                }
            }
        }

        /// <summary>
        /// Uses the same per-handler dispatcher routing as NotifyPrivilegesChanged.
        /// </summary>
        private void NotifyUserDeleted(UserDeletedEventArgs e)
        {
            if (UserDeleted == null)
            {
                return;
            }

            foreach (EventHandler<UserDeletedEventArgs> handle in UserDeleted.GetInvocationList())
            {
                DispatcherObject target = handle.Target as DispatcherObject;
                Dispatcher disp = target != null ? target.Dispatcher : null;

                if (disp != null)
                {
                    disp.Invoke(new Action(delegate { handle(this, e); }));
                }
                else
                {
                    handle(this, e);
                }
            }
        }

        #endregion

        #region INotifyPropertyChanged

        /// <summary>
        /// Source of property changed events for WPF data binding.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Helper method for sending PropertyChanged events.
        /// </summary>
        /// <param name="property">Name of the changed property.</param>
        private void NotifyPropertyChanged(string property)
        {
            // Builds a fresh PropertyChangedEventArgs for each handler and routes it through the
            // handler's Dispatcher, as the typed events do.
            if (PropertyChanged != null)
            {
                foreach (PropertyChangedEventHandler handle in PropertyChanged.GetInvocationList())
                {
                    DispatcherObject target = handle.Target as DispatcherObject;
                    Dispatcher disp = target != null ? target.Dispatcher : null;

                    if (disp != null)
                    {
                        disp.Invoke(new Action(delegate { handle(this, new PropertyChangedEventArgs(property)); }));
                    }
                    else
                    {
                        handle(this, new PropertyChangedEventArgs(property));
                    }
                }
            }
        }

        #endregion
    }

}
