using System;
using System.Threading;
using Zalvarex.ControlCenter.Client.Model.ObjectQueryServiceReference;
using System.Windows.Media;
using System.Windows.Controls;

namespace Zalvarex.ControlCenter.Client.IF
{
    #region event argument classes

    /// <summary>
    /// Argument class of node selection changed event.
    /// </summary>
    public class NodeSelectionChangedEventArgs : EventArgs
    {
        #region private
        /// <summary>
        /// Both references may be null, and nothing here checks them.
        /// </summary>
        private DTObject _group;
        private DTObject _node;
        #endregion

        #region constructor
        /// <summary>
        /// Create an instance of <see cref="NodeSelectionChangedEventArgs"/>
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="group">The group.</param>
        public NodeSelectionChangedEventArgs(DTObject node, DTObject group)
        {
            _node = node;
            _group = group;
        }
        #endregion

        #region public properties
        /// <summary>
        /// Gets or sets the selected group.
        /// </summary>
        /// <value>The name of the selected group.</value>
        public DTObject SelectedGroup
        {
            // The setter lets a handler replace the selection, and later handlers on the same
            // event then see the replaced value.
            get { return _group; }
            set { _group = value; }
        }

        /// <summary>
        /// Gets or sets the selected node.
        /// </summary>
        /// <value>The name of the selected node.</value>
        public DTObject SelectedNode
        {
            get { return _node; }
            set { _node = value; }
        }
        #endregion


        
    }

    /// <summary>
    /// Argument of the node double clicked event.
    /// </summary>
    public class NodeDoubleClickedEventArgs : EventArgs
    {
        #region private
        private DTObject _group;
        private DTObject _node;
        #endregion

        #region constructor
        /// <summary>
        /// Create an instance of<see cref="NodeDoubleClickedEventArgs"/>
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="group">The group.</param>
        public NodeDoubleClickedEventArgs(DTObject node, DTObject group)
        {
            _node = node;
            _group = group;
        }
        #endregion

        #region public properties
        /// <summary>
        /// Gets or sets the group.
        /// </summary>
        /// <value>The name of the group.</value>
        public DTObject Group
        {
            // The setter is public, so a handler can change Group or Node before the next
            // subscriber runs.
            get { return _group; }
            set { _group = value; }
        }

        /// <summary>
        /// Gets or sets the node.
        /// </summary>
        /// <value>The name of the node.</value>
        public DTObject Node
        {
            get { return _node; }
            set { _node = value; }
        }
        #endregion


    }


    /// <summary>
    /// Argument class of the group selection changed evenet.
    /// </summary>
    public class GroupSelectionChangedEventArgs : EventArgs
    {
        #region private
        private DTObject _group;
        #endregion

        #region constructor
        /// <summary>
        /// Create an instance of <see cref="GroupSelectionChangedEventArgs"/>
        /// </summary>
        /// <param name="group">The group.</param>
        public GroupSelectionChangedEventArgs(DTObject group)
        {
            _group = group;
        }
        #endregion

        #region public properties
        /// <summary>
        /// Gets or sets the selected group.
        /// </summary>
        /// <value>The name of the selected group.</value>
        public DTObject SelectedGroup
        {
            // The setter lets a handler replace the group that later subscribers see.
            get { return _group; }
            set { _group = value; }
        }
        #endregion

    }


    /// <summary>
    /// argument class of group double clicked evenet.
    /// </summary>
    public class GroupDoubleClickedEventArgs : EventArgs
    {

        #region private
        private DTObject _group;
        #endregion

        #region constructor
        /// <summary>
        /// Create an instance of <see cref="GroupDoubleClickedEventArgs"/>
        /// </summary>
        /// <param name="group">The group.</param>
        public GroupDoubleClickedEventArgs(DTObject group)
        {
            _group = group;
        }
        #endregion

        #region public properties
        /// <summary>
        /// Gets or sets the group.
        /// </summary>
        /// <value>The name of the group.</value>
        public DTObject Group
        {
            // The setter is public, so a handler can change the group for later subscribers.
            get { return _group; }
            set { _group = value; }
        }
        #endregion


    }


    #endregion


    #region interfaces

    /// <summary>
    /// Contains the event handling for selection change of a navigation item.
    /// </summary>
    public interface INavigation
    {
        /// <summary>
        /// This event is raised when the selection of a node has changed.
        /// </summary>
        event EventHandler<NodeSelectionChangedEventArgs> NodeSelectionChanged;

        /// <summary>
        /// This event is raised when a node is double clicked.
        /// </summary>
        event EventHandler<NodeDoubleClickedEventArgs> NodeDoubleClicked;

        /// <summary>
        /// This event is raised when the selection of a group has changed.
        /// </summary>
        event EventHandler<GroupSelectionChangedEventArgs> GroupSelectionChanged;

        /// <summary>
        /// This event is raised when a group is double clicked.
        /// </summary>
        event EventHandler<GroupDoubleClickedEventArgs> GroupDoubleClicked;
    }


    /// <summary>
    /// Represents the access to a navigation bar.
    /// </summary>
    public interface INavigationBar : INavigation
    {
        #region public methods
        /// <remarks>
        /// Adds a new expander to the navigation bar. 
        /// </remarks>
        void AddExpander(string header, ImageSource ImageSourceLarge, ImageSource ImageSourceSmall, UserControl content);

        /// <summary>
        /// Removes the specified expander.
        /// </summary>
        void RemoveExpander(UserControl content);

        #endregion
    }

    #endregion


    /// <summary>
    /// The contract class.
    /// </summary>
    class INavigationBarContract : INavigationBar
    {

        #region public methods

        /// <remarks>
        /// The method is a contract. Only the concrete class IShellView has to implement this method.
        /// </remarks>
        public void AddExpander(string header, ImageSource ImageSourceLarge, ImageSource ImageSourceSmall, UserControl content)
        {      
        }

        /// <remarks>
        /// The method is a contract. Only the concrete class IShellView has to implement this method.
        /// </remarks>
        public void RemoveExpander(UserControl content)
        {
        }
        #endregion


        #region handling of NodeSelectionChanged event.

        /// <summary>
        /// This field stays null until the first handler is added and goes back to null when the
        /// last one is removed, so code that raises the event must check for null.
        /// </summary>
        private EventHandler<NodeSelectionChangedEventArgs> _NodeSelectionChanged;

        /// <remarks>
        /// The event is a contract. Only the concrete class IShellView has to handle this event.
        /// </remarks>
        public event EventHandler<NodeSelectionChangedEventArgs> NodeSelectionChanged
        {
            add
            {
                // Use a thread safe add cycle to register the event handler
                EventHandler<NodeSelectionChangedEventArgs> NodeSelectionChangedHandler;
                // The current list is read once before the loop. Each retry then starts from the
                // value that CompareExchange returned, not from a fresh read.
                EventHandler<NodeSelectionChangedEventArgs> NodeSelectionChangedValue = _NodeSelectionChanged;
                do
                {
                    // Delegates are immutable, so the combination below builds a new list. It is
                    // published only if the field still holds the list it was built from.
                    NodeSelectionChangedHandler = NodeSelectionChangedValue;
                    // CompareExchange returns the value it found. If another thread changed the
                    // field in between, the values differ and the loop rebuilds from the new list.
                    // For example, with handler A already present and B being added, the field
                    // becomes A+B only while it still equals A.
                    NodeSelectionChangedValue =
                        Interlocked.CompareExchange(ref _NodeSelectionChanged, NodeSelectionChangedHandler + value, NodeSelectionChangedHandler);
                } while (NodeSelectionChangedHandler != NodeSelectionChangedValue);
            }
            remove
            {
                // Use a thread safe remove cycle to unregister the event handler
                EventHandler<NodeSelectionChangedEventArgs> NodeSelectionChangedHandler;
                // Removal repeats the same compare-and-retry cycle so that a concurrent add or
                // remove is not lost.
                EventHandler<NodeSelectionChangedEventArgs> NodeSelectionChangedValue = _NodeSelectionChanged;
                do
                {
                    NodeSelectionChangedHandler = NodeSelectionChangedValue;
                    // Subtracting a handler that is not in the list leaves the list unchanged, so
                    // the swap succeeds and the loop ends with nothing removed. Subtracting the
                    // last handler gives null.
                    NodeSelectionChangedValue =
                        Interlocked.CompareExchange(ref _NodeSelectionChanged, NodeSelectionChangedHandler - value, NodeSelectionChangedHandler);
                } while (NodeSelectionChangedHandler != NodeSelectionChangedValue);
            }
        }

        #endregion


        #region handling of NodeDoubleClicked event.

        private EventHandler<NodeDoubleClickedEventArgs> _NodeDoubleClicked;

        /// <remarks>
        /// The event is a contract. Only the concrete class IShellView has to handle this event.
        /// </remarks>
        public event EventHandler<NodeDoubleClickedEventArgs> NodeDoubleClicked
        {
            add
            {
                // Use a thread safe add cycle to register the event handler
                EventHandler<NodeDoubleClickedEventArgs> NodeDoubleClickedHandler;
                // Same lock-free add cycle as NodeSelectionChanged; a lost race retries with the
                // list that CompareExchange returned.
                EventHandler<NodeDoubleClickedEventArgs> NodeDoubleClickedValue = _NodeDoubleClicked;
                do
                {
                    NodeDoubleClickedHandler = NodeDoubleClickedValue;
                    NodeDoubleClickedValue =
                        Interlocked.CompareExchange(ref _NodeDoubleClicked, NodeDoubleClickedHandler + value, NodeDoubleClickedHandler);
                } while (NodeDoubleClickedHandler != NodeDoubleClickedValue);
            }
            remove
            {
                // Use a thread safe remove cycle to unregister the event handler
                EventHandler<NodeDoubleClickedEventArgs> NodeDoubleClickedHandler;
                // Removing a handler that was never added leaves the list as it is, and removing
                // the only handler sets the field to null.
                EventHandler<NodeDoubleClickedEventArgs> NodeDoubleClickedValue = _NodeDoubleClicked;
                do
                {
                    NodeDoubleClickedHandler = NodeDoubleClickedValue;
                    NodeDoubleClickedValue =
                        Interlocked.CompareExchange(ref _NodeDoubleClicked, NodeDoubleClickedHandler - value, NodeDoubleClickedHandler);
                } while (NodeDoubleClickedHandler != NodeDoubleClickedValue);
            }
        }

        #endregion


        #region handling of GroupSelectionChanged event.

        private EventHandler<GroupSelectionChangedEventArgs> _GroupSelectionChanged;

        /// <remarks>
        /// The event is a contract. Only the concrete class IShellView has to handle this event.
        /// </remarks>
        public event EventHandler<GroupSelectionChangedEventArgs> GroupSelectionChanged
        {
            add
            {
                // Use a thread safe add cycle to register the event handler
                EventHandler<GroupSelectionChangedEventArgs> GroupSelectionChangedHandler;
                // Same compare-and-retry add; the new list is published only if the field still
                // matches the snapshot.
                EventHandler<GroupSelectionChangedEventArgs> GroupSelectionChangedValue = _GroupSelectionChanged;
                do
                {
                    GroupSelectionChangedHandler = GroupSelectionChangedValue;
                    GroupSelectionChangedValue =
                        Interlocked.CompareExchange(ref _GroupSelectionChanged, GroupSelectionChangedHandler + value, GroupSelectionChangedHandler);
                } while (GroupSelectionChangedHandler != GroupSelectionChangedValue);
            }
            remove
            {
                // Use a thread safe remove cycle to unregister the event handler
                EventHandler<GroupSelectionChangedEventArgs> GroupSelectionChangedHandler;
                // Same compare-and-retry remove. A handler added twice needs two removals, because
                // each subtraction takes off one occurrence.
                EventHandler<GroupSelectionChangedEventArgs> GroupSelectionChangedValue = _GroupSelectionChanged;
                do
                {
                    GroupSelectionChangedHandler = GroupSelectionChangedValue;
                    GroupSelectionChangedValue =
                        Interlocked.CompareExchange(ref _GroupSelectionChanged, GroupSelectionChangedHandler - value, GroupSelectionChangedHandler);
                } while (GroupSelectionChangedHandler != GroupSelectionChangedValue);
            }
        }

        #endregion


        #region handling of GroupDoubleClicked event.

        private EventHandler<GroupDoubleClickedEventArgs> _GroupDoubleClicked;

        /// <remarks>
        /// The event is a contract. Only the concrete class IShellView has to handle this event.
        /// </remarks>
        public event EventHandler<GroupDoubleClickedEventArgs> GroupDoubleClicked
        {
            add
            {
                // Use a thread safe add cycle to register the event handler
                EventHandler<GroupDoubleClickedEventArgs> GroupDoubleClickedHandler;
                // Same lock-free add cycle as the other events.
                EventHandler<GroupDoubleClickedEventArgs> GroupDoubleClickedValue = _GroupDoubleClicked;
                do
                {
                    GroupDoubleClickedHandler = GroupDoubleClickedValue;
                    GroupDoubleClickedValue =
                        Interlocked.CompareExchange(ref _GroupDoubleClicked, GroupDoubleClickedHandler + value, GroupDoubleClickedHandler);
                } while (GroupDoubleClickedHandler != GroupDoubleClickedValue);
            }
            remove
            {
                // Use a thread safe remove cycle to unregister the event handler
                EventHandler<GroupDoubleClickedEventArgs> GroupDoubleClickedHandler;
                // Same lock-free remove cycle; the field becomes null once the last handler is
                // gone.
                EventHandler<GroupDoubleClickedEventArgs> GroupDoubleClickedValue = _GroupDoubleClicked;
                do
                {
                    GroupDoubleClickedHandler = GroupDoubleClickedValue;
                    GroupDoubleClickedValue =
                        Interlocked.CompareExchange(ref _GroupDoubleClicked, GroupDoubleClickedHandler - value, GroupDoubleClickedHandler);
                } while (GroupDoubleClickedHandler != GroupDoubleClickedValue);
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets a value indicating whether [show navigation bar].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [show navigation bar]; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// This property  is a contract. Only the concrete class IShellView has to implement this property.
        /// </remarks>
        public bool ShowNavigationBar
        {
            // Always false, and the setter discards the value, so reading it back never reflects
            // what was assigned.
            get { return false; }
            set { }
        }
    }
}
