using Zalvarex.ControlCenter.Client.Model;


namespace Zalvarex.ControlCenter.Client.IF
{
    /// <summary>
    /// Class contains the module commmand.
    /// </summary>
    public class ModuleCommand
    {

        #region private
        private object _parameter;
        /// <summary>
        /// The constructor always overwrites this -1, so every instance carries the caller's ID.
        /// </summary>
        private int _commandID = -1;
        #endregion

        #region constructor
        /// <summary>
        /// Create an instance of <see cref="ModuleCommand"/>
        /// </summary>
        /// <param name="commandID">Command ID</param>
        /// <param name="parameter">Parameters</param>
        public ModuleCommand(int commandID, object parameter)
        {
            _commandID = commandID;
            // The parameter is stored as given and may be null; the receiving module has to cast
            // it to the type that the command ID expects.
            _parameter = parameter;
        }
        #endregion

        #region public properties
        /// <summary>
        /// Gets the command ID.
        /// </summary>
        /// <value>The command ID.</value>
        public int CommandID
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
}
