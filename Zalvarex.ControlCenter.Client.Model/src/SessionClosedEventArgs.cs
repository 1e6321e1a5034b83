/*
 * Carries the closed session's id and whether the closure came from the application exiting. The
 * setters are internal, so handlers can only read these values.
 */
using System;

namespace Zalvarex.ControlCenter.Client.Model
{
    /// <summary>
    /// Provides data for SessionClosed event
    /// </summary>
    public class SessionClosedEventArgs : EventArgs
    {
        private string _sessionId;
        public string SessionId
        {
            get { return _sessionId; }
            internal set { _sessionId = value; }
        }

        private bool _applicationExit;
        public bool IsApplicationExit
        {
            get { return _applicationExit; }
            internal set { _applicationExit = value; }
        }
    } 
}
