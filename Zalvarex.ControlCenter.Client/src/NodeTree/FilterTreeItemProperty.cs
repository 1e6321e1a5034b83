/*
 * Holds the data for one entry of a filter tree view. The entry carries a numeric id and a parent
 * id that place it in a hierarchy, a display name and icon, an ObjectQuery, the WPF TreeViewItem
 * it is tied to, a check flag and a DTObject. Every value except the DTObject can be replaced
 * later through its property.
 */
using System;
using System.Windows.Controls;
using Zalvarex.ControlCenter.Client.Model;
using Zalvarex.ControlCenter.Client.Model.ObjectQueryServiceReference;

namespace Zalvarex.ControlCenter.Client.NodeTree
{
    /// <summary>
    /// Klasse um TreeViewItems einer TreeView Liste zuzuweisen
    /// </summary>
	public class FilterTreeItemProperty
    {
        #region Private Fields
        private int _id;
        /// <summary>
        /// The parent is stored only as an id value, and nothing here checks that it matches
        /// another entry's Id.
        /// </summary>
        private int _parent;
        private string _name;
        private string _icon;
        private bool _checkState;
        private Zalvarex.ControlCenter.Client.Model.ObjectQuery _query;
        private TreeViewItem _treeItem;
        private DTObject _object;
        #endregion
        #region Constructor

        /// <summary>
        /// Name comes before parent in the parameter list. Since id and parent are both int,
        /// swapping them still compiles.
        /// </summary>
        public FilterTreeItemProperty(int id, string name, int parent, string icon, Zalvarex.ControlCenter.Client.Model.ObjectQuery query, TreeViewItem item, DTObject obj)
        {
            _id = id;
            _parent = parent;
            _name = name;
            _icon = icon;
            _query = query;
            _treeItem = item;
            // The check state is not a parameter, so each new entry starts checked until
            // CheckState is set.
            _checkState = true;
            _object = obj;
        }
        #endregion

        #region Getter/Setter

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public int Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        public Zalvarex.ControlCenter.Client.Model.ObjectQuery Query
        {
            get { return _query; }
            set { _query = value; }
        }

        public TreeViewItem TreeItem
        {
            get { return _treeItem; }
            set { _treeItem = value; }
        }

        public bool CheckState
        {
            get { return _checkState; }
            set { _checkState = value; }
        }

        /// <summary>
        /// There is no setter, so the DTObject passed to the constructor stays for the object's
        /// lifetime.
        /// </summary>
        public DTObject Object
        {
            get { return _object; }
        }
        #endregion
    }
}
