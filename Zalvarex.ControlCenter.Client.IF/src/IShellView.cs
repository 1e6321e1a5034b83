using System;
using System.Windows;
using System.Windows.Controls;


namespace Zalvarex.ControlCenter.Client.IF
{
    /// <summary>
    /// Describes the shell.
    /// </summary>
    public interface IShellView
    {

        /// <summary>
        /// This interface is set before the representation is loaded.
        /// </summary>
        UserControl Workspace
        {
            // Set-only, so callers cannot read back the current workspace through this interface.
            // It has to be assigned before the view is loaded.
            set;
        }

        /// <summary>
        /// Gets the ribbon.
        /// </summary>
        /// <value>The ribbon.</value>
        QuaneniaSoftware.Windows.Controls.Ribbon.Ribbon Ribbon
        {
            // Modules reach the shell's ribbon through this getter to add their own content.
            get;
        }

        /// <summary>
        /// Executes the given command.
        /// </summary>
        /// <param name="command">The command.</param>
        void ExecuteCommand(ShellCommand command);

        /// <summary>
        /// Gets the version of the client.
        /// </summary>
        /// <value>The version.</value>
        Version Version
        {
            // Version of the client shell, not of any module; each module reports its own through
            // IModule.FileVersionInfo.
            get;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show navigation bar].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [show navigation bar]; otherwise, <c>false</c>.
        /// </value>
        bool ShowNavigationBar
        {
            get;
            // Implementations decide whether assigning a value changes visibility at once, and
            // this interface places no rule on it.
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the properties is visible.
        /// </summary>
        /// <value>
        ///     <c>true</c> if [show properties]; otherwise, <c>false</c>.
        /// </value>
        bool ShowProperties
        {
            get;
            set;
        }

    }
}
