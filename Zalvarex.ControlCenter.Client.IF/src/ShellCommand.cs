using System;
using System.Collections.Specialized;
using System.Security;

using Zalvarex.ControlCenter.Client.Model;


namespace Zalvarex.ControlCenter.Client.IF
{
    /// <summary>
    /// Enumerates of the shell commands.
    /// </summary>
    public enum ShellCommandID
    {
        /// <summary>
        /// Changes the api server (also meant by SetServer).
        /// </summary>
        Server,
        /// <summary>
        /// Logins to server.
        /// </summary>
        Login,
        /// <summary>
        /// Activates a module.
        /// </summary>
        ActivateModule,
        /// <summary>
        /// Shows the shel in fullscreen.
        /// </summary>
        FullScreen = 4
    }

    /// <summary>
    /// Class contains the Shell commands.
    /// </summary>
    public class ShellCommand
    {
        #region private
        /// <summary>
        /// Because ShellCommand has no setters, both values are fixed when it is built.
        /// </summary>
        private ShellCommandID _commandID;
        /// <summary>
        /// The parameter's type depends on the command: ActivateModuleCommandParameter goes with
        /// ActivateModule and LoginCommandParameter with Login. It may be null, and it is not
        /// checked here.
        /// </summary>
        private object _parameter;
        #endregion

        #region constructor
        /// <summary>
        /// Create an instance of <see cref="ShellCommand"/>
        /// </summary>
        /// <param name="commandID">The command ID.</param>
        /// <param name="parameter">The parameter.</param>
        public ShellCommand(ShellCommandID commandID, object parameter)
        {
            // The command ID is not checked against the enum. A cast integer such as 3 is stored
            // even though no member has that value.
            _commandID = commandID;
            _parameter = parameter;
        }
        #endregion

        #region public properties

        /// <summary>
        /// Gets the command ID.
        /// </summary>
        /// <value>The command ID.</value>
        public ShellCommandID CommandID
        {
            get { return _commandID; }
        }

        /// <summary>
        /// Gets the parameter.
        /// </summary>
        /// <value>The parameter.</value>
        public object Parameter
        {
            get { return _parameter; }
        }

        #endregion

    }

    /// <summary>
    /// Class storing the objects related for the Activate module command. 
    /// </summary>
    public class ActivateModuleCommandParameter
    {
        #region private
        /// <summary>
        /// A ModuleID that is not declared, such as 0, is accepted here unchecked.
        /// </summary>
        private ModuleID _module;
        /// <summary>
        /// This collection is shared by reference with the caller, so later changes made by the
        /// caller are seen by whoever handles the command.
        /// </summary>
        private NameValueCollection _parameter;
        #endregion

        #region public properties
        /// <summary>
        /// Gets or sets the module.
        /// </summary>
        /// <value>The module.</value>
        public ModuleID Module
        {
            get { return _module; }
            set { _module = value; }
        }

        /// <summary>
        /// Gets or sets the parameter.
        /// </summary>
        /// <value>The parameter.</value>
        public NameValueCollection Parameter
        {
            get { return _parameter; }
            set { _parameter = value; }
        }
        #endregion

        #region constructor
        /// <summary>
        /// Create an instance of <see cref="ActivateModuleCommandParameter"/>
        /// </summary>
        /// <param name="module">The module.</param>
        /// <param name="parameter">The parameter.</param>
        public ActivateModuleCommandParameter(ModuleID module, NameValueCollection parameter)
        {
            Module = module;
            Parameter = parameter;
        }
        #endregion
    }

    /// <summary>
    /// Class storing with the parameter for the Login command.
    /// </summary>
    public class LoginCommandParameter
    {
        #region private
        private string _user;
        /// <summary>
        /// Only the SecureString reference is kept, not a copy; if the owner disposes it, this
        /// parameter then holds a disposed object.
        /// </summary>
        private SecureString _password;
        private String _domain;
        #endregion

        #region public properties
        /// <summary>
        /// Gets or sets the user.
        /// </summary>
        /// <value>The user.</value>
        public string User
        {
            get { return _user; }
            set { _user = value; }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        public SecureString Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// Gets or sets the domain.
        /// </summary>
        /// <value>The domain.</value>
        public String Domain
        {
            get { return _domain; }
            set { _domain = value; }
        }
        #endregion

        #region constructor
        /// <summary>
        /// Create an instance of <see cref="LoginCommandParameter"/>
        /// </summary>
        /// <param name="user"> user</param>
        /// <param name="password">Password</param>
        /// <param name="domain">Domain</param>
        public LoginCommandParameter(string user, SecureString password, String domain)
        {
            // The values pass through the property setters without checks, so null or empty user,
            // password and domain are accepted.
            User = user;
            Password = password;
            Domain = domain;
        }
        #endregion
    }
}
