using System;
using Zalvarex.ControlCenter.Client.Model.MainServiceReference;

namespace Zalvarex.ControlCenter.Client.Model
{
    /// <summary>
    /// Provides data for ServerMessage event
    /// </summary>
    public class ServerMessageEventArgs : EventArgs
    {
        /// <summary>
        /// MessageType holds the enum's zero value until it is assigned.
        /// </summary>
        private MainServiceReference.MessageType _type;
        /// <summary>
        /// Gets MessageType
        /// </summary>
        public MainServiceReference.MessageType MessageType
        {
            get { return _type; }
            internal set { _type = value; }
        }

        /// <summary>
        /// Message starts empty rather than null, so an unset message reads as an empty string.
        /// </summary>
        private string _message = "";
        /// <summary>
        /// Gets message
        /// </summary>
        public string Message
        {
            get { return _message; }
            internal set { _message = value; }
        }
    }
}
