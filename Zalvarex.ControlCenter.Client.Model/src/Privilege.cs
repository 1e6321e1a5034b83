using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Zalvarex.ControlCenter.Client.Model.MainServiceReference;

namespace Zalvarex.ControlCenter.Client.Model
{
    /// <summary>
    /// Represents a privilege.
    /// </summary>
    public class Privilege : INotifyPropertyChanged
    {
        #region Properties

        private int _id;

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        public int Id
        {
            get { return _id; }
            private set
            {
                _id = value;
                NotifyPropertyChanged("Id");
            }
        }

        /// <summary>
        /// Holds the name of the privilege.
        /// </summary>
        private string _name = String.Empty;

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name
        {
            get { return _name; }
            private set
            {
                _name = value;
                NotifyPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Holds the description of the privilege.
        /// </summary>
        private string _description = String.Empty;

        /// <summary>
        /// Gets the description.
        /// </summary>
        public string Description
        {
            get { return _description; }
            private set
            {
                _description = value;
                NotifyPropertyChanged("Description");
            }
        }

        private bool _isGranted;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is granted.
        /// </summary>
        /// <value><c>true</c> if this instance is granted; otherwise, <c>false</c>.</value>
        public bool IsGranted
        {
            get { return _isGranted; }
            set
            {
                // Granting also drives Visibility: true gives Visible and false gives Collapsed,
                // so UI bound to Visibility hides ungranted features. A Visibility set directly
                // holds only until the next IsGranted assignment.
                _isGranted = value;
                NotifyPropertyChanged("IsGranted");

                if (value)
                    Visibility = Visibility.Visible;
                else
                    Visibility = Visibility.Collapsed;
            }
        }

        private Visibility _visibility;

        /// <summary>
        /// Gets or sets the visibility.
        /// </summary>
        /// <value>The visibility.</value>
        public Visibility Visibility
        {
            get { return _visibility; }
            set
            {
                _visibility = value;
                NotifyPropertyChanged("Visibility");
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Privilege"/> class.
        /// </summary>
        /// <param name="privilege">The privilege.</param>
        public Privilege(Privileges privilege)
        {
            // Id is the enum's numeric value and Name its identifier. Description stays empty.
            Id = (int)privilege;
            Name = privilege.ToString();
            IsGranted = UserManager.Instance.HasPrivilege(privilege);

            // From construction on, UserManager.Instance holds a reference to this handler, and no
            // code here removes it.
            UserManager.Instance.PrivilegesChanged += OnPrivilegesChanged;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Privilege"/> class.
        /// </summary>
        /// <param name="privilege">The privilege.</param>
        /// <param name="isGranted">if set to <c>true</c> [is granted].</param>
        internal Privilege(Zalvarex.ControlCenter.Client.Model.MainServiceReference.Privilege privilege, bool isGranted)
        {
            Id = privilege.Id;
            Name = privilege.Name;
            Description = privilege.Description;
            IsGranted = isGranted;

            UserManager.Instance.PrivilegesChanged += OnPrivilegesChanged;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called when [privileges changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Zalvarex.ControlCenter.Client.Model.PrivilegesEventArgs" /> instance containing the event data.</param>
        private void OnPrivilegesChanged(object sender, PrivilegesEventArgs e)
        {
            // An empty list revokes the privilege whatever the action.
            if (e.Privileges.Count == 0)
            {
                IsGranted = false;
                return;
            }

            // Example: Added with ids {3, 7} grants privilege 7 and leaves privilege 5 unchanged.
            // Actions other than Added and Removed change nothing.
            var selectedPrivileges = (from p in e.Privileges
                                      where p.Id == Id
                                      select p).ToList();

            if (selectedPrivileges.Count == 0)
                return;

            switch (e.Action)
            {
                    case PrivilegeChangeAction.Added:
                    IsGranted = true;
                    break;

                    case PrivilegeChangeAction.Removed:
                    IsGranted = false;
                    break;
            }
        }
        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string property)
        {
            if (PropertyChanged == null)
                return;

            // Each handler gets its own event args. A handler whose target is a DispatcherObject
            // always goes through Dispatcher.Invoke, which blocks the setter until that dispatcher
            // has run it. Other handlers run on the setting thread.
            foreach (PropertyChangedEventHandler singleCast in PropertyChanged.GetInvocationList())
            {
                // If need to update in specific thread
                System.Windows.Threading.DispatcherObject dispatcherObject = singleCast.Target as System.Windows.Threading.DispatcherObject;
                System.Windows.Threading.Dispatcher dispatcher = dispatcherObject != null ? dispatcherObject.Dispatcher : null;

                if (dispatcher != null)
                    dispatcher.Invoke((Action)delegate()
                    {
                        singleCast.Invoke(this, new PropertyChangedEventArgs(property));
                    });
                else
                    singleCast.Invoke(this, new PropertyChangedEventArgs(property));
            }
        }
        #endregion //INotifyPropertyChanged
    } //class
}
