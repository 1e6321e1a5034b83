using System;
using System.Windows;
using System.Windows.Controls;


namespace Zalvarex.ControlCenter.Client.IF
{
    /// <summary>
    /// Describes the shell.
    /// </summary>
    class IShellViewContract : IShellView
    {

        #region Contract code

        /// <remarks>
        /// The property  is a contract. Only the concrete class IShellView has to implement this property.
        /// </remarks>
        public UserControl Workspace
        {
            // The setter drops the value, so assigning a workspace through this type has no
            // effect.
            set { }
        }

        /// <remarks>
        /// The property  is a contract. Only the concrete class IShellView has to implement this property.
        /// </remarks>
        public QuaneniaSoftware.Windows.Controls.Ribbon.Ribbon Ribbon
        {
            // Null is returned, so a caller that adds ribbon content through this type must check
            // first.
            get { return null;}
        }

        /// <remarks>
        /// The method  is a contract. Only the concrete class IShellView has to implement this method.
        /// </remarks>
        public void ExecuteCommand(ShellCommand command)
        {

        }

        /// <remarks>
        /// The property  is a contract. Only the concrete class IShellView has to implement this property.
        /// </remarks>
        public System.Version Version
        {
            // Null is returned here, not a Version, so comparisons or ToString on the result would
            // fail.
            get { return null;}
        }

        /// <remarks>
        /// The property  is a contract. Only the concrete class IShellView has to implement this property.
        /// </remarks>
        public bool ShowNavigationBar
        {
            // Both flags always read false and their setters discard the value, so assigned values
            // are never read back.
            get { return false;}
            set { }
        }

        /// <remarks>
        /// The property  is a contract. Only the concrete class IShellView has to implement this property.
        /// </remarks>
        public bool ShowProperties
        {
            get { return false; }
            set { }
        }

        #endregion

    }
}
