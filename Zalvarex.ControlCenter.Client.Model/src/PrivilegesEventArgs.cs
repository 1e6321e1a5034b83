/*
 * Carries a privilege change action and the affected Privilege objects built by
 * MainServiceCallback. Those objects are marked granted only for Added. Setters are internal, so
 * only this assembly fills them.
 */
using System;
using System.Collections.Generic;
using Zalvarex.ControlCenter.Client.Model.MainServiceReference;

namespace Zalvarex.ControlCenter.Client.Model
{
    public class PrivilegesEventArgs : EventArgs
    {
        private PrivilegeChangeAction _action;
        public PrivilegeChangeAction Action
        {
            get { return _action; }
            internal set { _action = value; }
        }

        private List<Privilege> _privileges;
        public List<Privilege> Privileges
        {
            get { return _privileges; }
            internal set { _privileges = value; }
        }
    }
}
