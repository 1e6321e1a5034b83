using System;

namespace Zalvarex.ControlCenter.Client.Model
{
    /// <summary>
    /// Provides data for UserDeleted event
    /// </summary>
    public class UserDeletedEventArgs : EventArgs
    {
        public int UserId
        {
            get { return _id; }
            internal set { _id = value; }
        }
        /// <summary>
        /// Holds -1 until the id is assigned inside this assembly.
        /// </summary>
        private int _id = -1;
    }
}
