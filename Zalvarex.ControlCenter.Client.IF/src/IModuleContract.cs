using System.Collections.Specialized;
using System.Diagnostics;
using Zalvarex.ControlCenter.Client.Model;

namespace Zalvarex.ControlCenter.Client.IF
{
    /// <summary>
    /// Contains the methods and routines to be used to interact with this type.
    /// </summary>
    internal class IModuleContract : IModule
    {
        #region public methods

        /// <summary>
        /// Gets the module ID.
        /// </summary>
        /// <value>The module ID.</value>
        public ModuleID ModuleID
        {
            // default(ModuleID) is 0, which matches no declared member because Dashboard starts at
            // 1, so this value identifies no real module.
            get { return default(ModuleID);}
        }

        /// <summary>
        /// Gets the module name.
        /// </summary>
        /// <value>The module name.</value>
        public string ModuleName
        {
            // Null is returned here, so anything that reads the name or description through this
            // type has to handle null.
            get { return null; }
        }

        /// <summary>
        /// Gets the module description.
        /// </summary>
        /// <value>The module description.</value>
        public string ModuleDescription
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the module's FileVersionInfo.
        /// </summary>
        /// <value>The module's FileVersionInfo.</value>
        public System.Diagnostics.FileVersionInfo FileVersionInfo
        {
            // Null is returned rather than a FileVersionInfo, so callers must check before they
            // read version fields.
            get { return null; }
        }

        /// <summary>
        /// Gets the necessary privileges to be able to run this module.
        /// </summary>
        /// <value>The privilege.</value>
        public Privileges Privilege
        {
            // These members return None and Activate, Deactivate and the Execute methods do
            // nothing, so this type never runs or changes any state.
            get { return Privileges.None; }
        }

        /// <summary>
        /// Gets the necessary license to be able to run this module.
        /// </summary>
        /// <value>The license.</value>
        public Licenses License
        {
            get { return Licenses.None; }
        }

        /// <summary>
        /// Notifies the module about activation. The module is supposed to execute initialization operations.
        /// </summary>
        public void Activate()
        {

        }

        /// <summary>
        /// Notifies the module about its deactivation.
        /// </summary>
        public void Deactivate()
        {

        }

        /// <summary>
        /// Executes the commands defined in the specified collection.
        /// </summary>
        /// <param name="commands">The commands to execute.</param>
        public void ExecuteCommands(NameValueCollection commands)
        {

        }

        /// <summary>
        /// Executes the specified command.
        /// </summary>
        /// <param name="command">The command to execute.</param>
        public void ExecuteCommand(ModuleCommand command)
        {

        }

        #endregion

    }
}
