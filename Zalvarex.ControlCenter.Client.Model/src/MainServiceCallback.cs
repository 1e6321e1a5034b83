using System;
using System.Collections.Generic;
using Zalvarex.ControlCenter.Client.Model.MainServiceReference;
using System.ServiceModel;

namespace Zalvarex.ControlCenter.Client.Model
{
    /// <summary>
    /// When the callback is invoked this will pass the messages on to MainService.
    /// </summary>
    [CallbackBehavior(ConcurrencyMode=ConcurrencyMode.Multiple, UseSynchronizationContext=false)]
    internal class MainServiceCallback : IMainServiceCallback
    {
        /// <summary>
        /// With Multiple concurrency and no synchronization context, these methods can run at the
        /// same time on WCF threads rather than the UI thread.
        /// </summary>
        private MainService _service;

        public MainServiceCallback(MainService service)
        {
            _service = service;
        }

        #region IMainServiceCallback Members

        /// <summary>
        /// When a server message is sent this will notify the master service about it.
        /// </summary>
        public void ServerMessage(MainServiceReference.MessageType messageType, string message)
        {
            _service.NotifyServerMessage(messageType, message);
        }

        /// <summary>
        /// When privileges are changed this will call the master service.
        /// </summary>
        public void PrivilegesChanged(List<MainServiceReference.Privilege> nm_privileges, PrivilegeChangeAction action)
        {
            List<Privilege> privileges = new List<Privilege>();
            foreach (MainServiceReference.Privilege nm_privilege in nm_privileges)
            {
                // Entries whose Id matches no Privileges member are dropped. The scan stops at the
                // first match.
                foreach (Privileges privilege in Enum.GetValues(typeof(Privileges)))
                {
                    if (nm_privilege.Id == (int)privilege)
                    {
                        // Only Added produces granted privileges. Removed and Changed produce
                        // ungranted ones.
                        privileges.Add(new Privilege(nm_privilege, (action == PrivilegeChangeAction.Added) ? true : false));
                        break;
                    }
                }
            }

            _service.NotifyPrivilegesChanged(privileges, action);
        }

        /// <summary>
        /// When licenses are changed this will call the master service.
        /// </summary>
        public void LicensesChanged(List<MainServiceReference.License> nm_licenses, LicenseChangeAction action)
        {
            List<License> licenses = new List<License>();
            foreach (MainServiceReference.License nm_license in nm_licenses)
            {
                foreach (Licenses license in Enum.GetValues(typeof(Licenses)))
                {
                    if (nm_license.Id == (int)license)
                    {
                        // Every license is built as granted whatever the action, because each
                        // License decides its own grant from Action when handling the event. Each
                        // new License also subscribes to UserManager.Instance.LicensesChanged.
                        licenses.Add(new License(nm_license, true));
                        break;
                    }
                }
            }

            // The list is empty when no Id matches a Licenses member, and License instances then
            // revoke their grant.
            _service.NotifyLicensesChanged(licenses, action);
        }

        public void UserDeleted(int userId)
        {
            _service.NotifyUserDeleted(userId);
        }

        #endregion
    }
}
