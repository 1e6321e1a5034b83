/*
 * Carries a license change action and the affected License objects to LicensesChanged handlers.
 * Each License instance filters this list by its own Id. The setters are internal to this
 * assembly.
 */
using System;
using System.Collections.Generic;
using Zalvarex.ControlCenter.Client.Model.MainServiceReference;

namespace Zalvarex.ControlCenter.Client.Model
{
    public class LicensesEventArgs : EventArgs
    {
        private LicenseChangeAction _action;
        public LicenseChangeAction Action
        {
            get { return _action; }
            internal set { _action = value; }
        }

        private List<License> _licenses;
        public List<License> Licenses
        {
            get { return _licenses; }
            internal set { _licenses = value; }
        }
    }
}
