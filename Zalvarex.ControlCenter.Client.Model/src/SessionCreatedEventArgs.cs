/*
 * Carries a new session's id together with the UserInfo object received from the service
 * reference. The setters are internal, so only this assembly sets them and handlers can only read
 * them.
 */
using System;
using Zalvarex.ControlCenter.Client.Model.MainServiceReference;

namespace Zalvarex.ControlCenter.Client.Model
{
    /// <summary>
    /// Provides data for SessionCreated event
    /// </summary>
    public class SessionCreatedEventArgs : EventArgs
    {
        private string _sessionId;
        public string SessionId
        {
            get { return _sessionId; }
            internal set { _sessionId = value; }
        }

        private MainServiceReference.UserInfo _user;
        public MainServiceReference.UserInfo User
        {
            get { return _user; }
            internal set { _user = value; }
        }
    } 
}
