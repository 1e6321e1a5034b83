using System;

namespace Zalvarex.ControlCenter.Client.Model
{
    /// <summary>
    /// Provides data for LoginFailed event
    /// </summary>
    public class LoginFailedEventArgs : EventArgs
    {
        /// <summary>
        /// Message can be set only inside this assembly and stays null until then.
        /// </summary>
        private string _message;
        public string Message
        {
            get { return _message; }
            internal set { _message = value; }
        }
    }
}
