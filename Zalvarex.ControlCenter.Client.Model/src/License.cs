/*
 * Represents one license as a bindable object. It can be built from a Licenses enum value, which
 * takes its grant state from UserManager and copies details from a single matching entry. It can
 * also be built from a service license with a given grant flag. Each instance subscribes to
 * UserManager.Instance.LicensesChanged and then updates its grant or its details. IsGranted drives
 * Visibility. Change notifications are delivered on each handler's dispatcher when the handler
 * belongs to a dispatcher object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Zalvarex.ControlCenter.Client.Model
{
    /// <summary>
    /// Class used to represent a single licence.
    /// Exposes a visiblility property.
    /// </summary>
    public class License : INotifyPropertyChanged
    {
        private int _id;
        /// <summary>
        /// Id is the key used to match this object against the license lists held by UserManager
        /// and carried by change events.
        /// </summary>
        public int Id
        {
            get { return _id; }
            // Detail setters are private, so only the constructors and OnLicensesChanged change
            // them.
            private set
            {
                _id = value;
                NotifyPropertyChanged("Id");
            }
        }
        private string _key = string.Empty;
        public string Key
        {
            get { return _key; }
            private set
            {
                _key = value;
                NotifyPropertyChanged("Key");
            }
        }
        private uint _licenseCount;
        public uint LicenseCount
        {
            get { return _licenseCount; }
            private set
            {
                _licenseCount = value;
                NotifyPropertyChanged("LicenseCount");
            }
        }
        private string _name = string.Empty;
        public string Name
        {
            get { return _name; }
            private set
            {
                _name = value;
                NotifyPropertyChanged("Name");
            }
        }
        private string _serialNo = string.Empty;
        public string SerialNo
        {
            get { return _serialNo; }
            private set
            {
                _serialNo = value;
                NotifyPropertyChanged("SerialNo");
            }
        }
        private string _sysCode = string.Empty;
        public string SysCode
        {
            get { return _sysCode; }
            private set
            {
                _sysCode = value;
                NotifyPropertyChanged("SysCode");
            }
        }
        private string _version = string.Empty;
        public string Version
        {
            get { return _version; }
            private set
            {
                _version = value;
                NotifyPropertyChanged("Version");
            }
        }
        /// <summary>
        /// If no matching entry is found, the expiry stays at the time this object was constructed.
        /// </summary>
        private DateTime _expiryDate = DateTime.Now;
        public DateTime ExpiryDate
        {
            get { return _expiryDate; }
            private set
            {
                _expiryDate = value;
                NotifyPropertyChanged("ExpiryDate");
            }
        }
        private bool _isGranted;
        public bool IsGranted
        {
            get { return _isGranted; }
            // Each assignment raises two notifications, first IsGranted and then Visibility. True
            // gives Visible and false gives Collapsed.
            set
            {
                _isGranted = value;
                NotifyPropertyChanged("IsGranted");
                if (value)
                {
                    Visibility = Visibility.Visible;
                }
                else
                {
                    Visibility = Visibility.Collapsed;
                }
            }
        }

        private Visibility _visibility;
        public Visibility Visibility
        {
            get { return _visibility; }
            // This setter is public, but the next IsGranted assignment overwrites any value set
            // here.
            set
            {
                _visibility = value;
                NotifyPropertyChanged("Visibility"); 
            }
        }

        /// <summary>
        /// Standard constructor for creating a license from a license enum value.
        /// </summary>
        public License(Licenses license)
        {
            Id = (int)license;
            // The enum name is only a fallback and is replaced by the stored name when exactly one
            // entry matches.
            Name = license.ToString();
            IsGranted = UserManager.Instance.HasLicense(license);
            
            if (IsGranted)
            {
                List<License> list = new List<License>(UserManager.Instance.Licenses.Where(l => l.Id == Id));
                // Zero matches or more than one match leave the defaults in place: empty strings,
                // a count of 0 and the construction time as expiry.
                if (list.Count == 1)
                {
                    License license1 = list[0];
                    Name = license1.Name;
                    Key = license1.Key;
                    LicenseCount = license1.LicenseCount;
                    SerialNo = license1.SerialNo;
                    SysCode = license1.SysCode;
                    Version = license1.Version;
                    ExpiryDate = license1.ExpiryDate;
                }
            }

            // The handler reference keeps this object reachable from UserManager.Instance for as
            // long as that subscription exists.
            UserManager.Instance.LicensesChanged += OnLicensesChanged;
        }

        /// <summary>
        /// Constructor for creating a license from a service license.
        /// </summary>
        internal License(MainServiceReference.License license, bool isGranted)
        {
            Id = license.Id;
            Name = license.Name;
            Key = license.Key;
            LicenseCount = license.LicenseCount;
            // The service field Serial maps to SerialNo.
            SerialNo = license.Serial;
            SysCode = license.SysCode;
            Version = license.Version;
            ExpiryDate = license.ExpiryDate;
            
            // The grant is set last, so Visibility follows the flag passed in.
            IsGranted = isGranted;

            UserManager.Instance.LicensesChanged += OnLicensesChanged;
        }

        private void OnLicensesChanged(object sender, LicensesEventArgs e)
        {
            // An empty list revokes the grant whatever the action is. For example, an Added event
            // with no licenses still sets IsGranted to false.
            if (e.Licenses.Count == 0)
            {
                IsGranted = false;
                return;
            }

            List<License> newLicense = new List<License>(e.Licenses.Where(l => l.Id == Id));
            // Events that do not include this Id leave the object unchanged.
            if (newLicense.Count == 0)
            {
                return;
            }

            switch (e.Action)
            {
                // Added and Removed only toggle the grant. Changed copies details from the first
                // match and leaves IsGranted as it was. Any other action does nothing.
                case MainServiceReference.LicenseChangeAction.Added:
                    IsGranted = true;
                    break;
                case MainServiceReference.LicenseChangeAction.Removed:
                    IsGranted = false;
                    break;
                case MainServiceReference.LicenseChangeAction.Changed:
                    License license = newLicense[0];
                    Name = license.Name;
                    Key = license.Key;
                    LicenseCount = license.LicenseCount;
                    SerialNo = license.SerialNo;
                    SysCode = license.SysCode;
                    Version = license.Version;
                    ExpiryDate = license.ExpiryDate;
                    break;
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String property)
        {
            if (PropertyChanged != null)
            {
                // Each handler is invoked separately. If its target is a DispatcherObject,
                // Dispatcher.Invoke runs it synchronously on that object's thread, and the raising
                // thread blocks until it finishes. Otherwise it runs directly on the raising
                // thread, which can be a service callback thread, since MainServiceCallback does
                // not use a synchronization context.
                foreach (PropertyChangedEventHandler singleCast in PropertyChanged.GetInvocationList())
                {
                    System.Windows.Threading.DispatcherObject dispatcherObject = singleCast.Target as System.Windows.Threading.DispatcherObject;
                    System.Windows.Threading.Dispatcher dispatcher = dispatcherObject != null ? dispatcherObject.Dispatcher : null;
                    if (dispatcher != null)
                    {
                        dispatcher.Invoke(
                          new Action(
                            delegate
                            {
                                singleCast.Invoke(this, new PropertyChangedEventArgs(property));
                            }));
                    }
                    else
                    {
                        singleCast.Invoke(this, new PropertyChangedEventArgs(property));
                    }
                }

            }
        }

        #endregion
    }
}
