/*
 * Holds the data for one node entry in the node tree. It ties a TreeViewItem and the node's
 * DTObject to its id, numeric class, class text, status, title and icon. Every property has a
 * setter, including Id, so an entry can be updated in place rather than rebuilt. LastUpdateReset
 * starts as false.
 */
using System;
using System.Windows.Controls;
using Zalvarex.ControlCenter.Client.Model.ObjectQueryServiceReference;

namespace Zalvarex.ControlCenter.Client.NodeTree
{
    internal class NodeItemProperty
    {
        private TreeViewItem _item;
        private int _id;
        /// <summary>
        /// The numeric class and ClassAsString are stored separately. Nothing in this class keeps
        /// the two in step when either is set.
        /// </summary>
        private int _cls;
        private int _status;
        private string _title;
        private string _classAsString;
        private string _icon;
        private DTObject _object;
        /// <summary>
        /// Set only through LastUpdateReset; the constructor always starts it as false.
        /// </summary>
        private bool _lastUpdateWasReset;

        public NodeItemProperty(int id, string title, int cls, string classAsString, string icon, int status, TreeViewItem item, DTObject obj)
        {
            _item = item;
            _object = obj;
            _id = id;
            _cls = cls;
            _status = status;
            _title = title;
            _classAsString = classAsString;
            _icon = icon;

            _lastUpdateWasReset = false;
        }

        public TreeViewItem Item
        {
            get { return _item; }
            set { _item = value; }
        }
        
        public DTObject Object
        {
            get { return _object; }
            set { _object = value; }
        }

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public int Class
        {
            get { return _cls; }
            set { _cls = value; }
        }

        public int Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string ClassAsString
        {
            get { return _classAsString; }
            set { _classAsString = value; }
        }

        public string Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        public bool LastUpdateReset
        {
            get { return _lastUpdateWasReset; }
            set { _lastUpdateWasReset = value; }
        }
    }
}
