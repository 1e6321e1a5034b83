using System;
using System.Collections.Specialized;
using System.Diagnostics;
using Zalvarex.ControlCenter.Client.Model;


namespace Zalvarex.ControlCenter.Client.IF
{
    /// <summary>
    /// Describes a module.
    /// </summary>
    public interface IModule
    {
        /// <summary>
        /// Gets the module ID.
        /// </summary>
        /// <value>The module ID.</value>
        ModuleID ModuleID { get; }

        /// <summary>
        /// Gets the module name.
        /// </summary>
        /// <value>The module name.</value>
        String ModuleName { get; }

        /// <summary>
        /// Gets the module description.
        /// </summary>
        /// <value>The module description.</value>
        String ModuleDescription { get; }

        /// <summary>
        /// Gets the module's FileVersionInfo.
        /// </summary>
        /// <value>The module's FileVersionInfo.</value>
        FileVersionInfo FileVersionInfo { get; }

        /// <summary>
        /// Gets the necessary privileges to be able to run this module.
        /// </summary>
        /// <value>The privilege.</value>
        Privileges Privilege { get; }

        /// <summary>
        /// Gets the necessary license to be able to run this module.
        /// </summary>
        /// <value>The license.</value>
        Licenses License { get; }

        /// <summary>
        /// Executes initializing operations.
        /// </summary>
        void Activate();
        
        /// <summary>
        /// Executes the terminating operations.
        /// </summary>
        void Deactivate();

        /// <summary>
        /// Executes the commands defined in the specified collection.
        /// </summary>
        /// <param name="commands">The commands to execute.</param>
        void ExecuteCommands(NameValueCollection commands);

        /// <summary>
        /// Executes the specified command.
        /// </summary>
        /// <param name="command">The command to execute.</param>
        void ExecuteCommand(ModuleCommand command);
    }
}
