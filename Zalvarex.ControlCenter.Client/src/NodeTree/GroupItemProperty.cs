/*
 * Holds the data for one group entry in the node tree. It ties a TreeViewItem to the group's id,
 * name, parent id, icon, two ObjectQuery values and the DTObject it came from. Id, Parent and Name
 * are fixed when the object is built. The item, icon, queries, object and the LastUpdateReset flag
 * can be replaced later.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Zalvarex.ControlCenter.Client.Model;
using Zalvarex.ControlCenter.Client.Model.ObjectQueryServiceReference;

namespace Zalvarex.ControlCenter.Client.NodeTree
{
    class GroupItemProperty
    {
        private TreeViewItem _item;
        private ObjectQuery _groupQuery;
        private ObjectQuery _nodeQuery;
        private int _id;
        /// <summary>
        /// Parent is stored only as an id; this class holds no reference to the parent's own entry.
        /// </summary>
        private int _parent;
        private string _name;
        private string _icon;
        /// <summary>
        /// Starts as false; only code outside this class changes it through LastUpdateReset.
        /// </summary>
        private bool _lastUpdateWasReset;
        private DTObject _object;

        public GroupItemProperty(int id, string name, int parent, string icon, ObjectQuery group, ObjectQuery node, TreeViewItem item, DTObject obj)
        {
            _id = id;
            _name = name;
            _parent = parent;
            _groupQuery = group; 
            _nodeQuery = node;
            _item = item;
            _icon = icon;
            _object = obj;

            _lastUpdateWasReset = false;
        }

        public TreeViewItem Item
        {
            get { return _item; }
            set { _item = value; }
        }

        public int Id
        {
            get { return _id; }
        }

        public int Parent
        {
            get { return _parent; }
        }

        public string Name
        {
            get { return _name; }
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

        public ObjectQuery GroupQuery
        {
            get { return _groupQuery; }
            set { _groupQuery = value; }
        }

        public ObjectQuery NodeQuery
        {
            get { return _nodeQuery; }
            set { _nodeQuery = value; }
        }

        public DTObject Object
        {
            get { return _object; }
            set { _object = value; }
        }
    }
}
