/*
 * Builds a checkable tree of filter objects from server object queries and lets the user check,
 * expand and show subsets of its nodes. On load a root ObjectQuery is subscribed. Once its results
 * are complete, filterQuery_CollectionChanged creates a TreeViewItem for each object, tags it with
 * a FilterTreeItemProperty and calls startChildQuery. That method starts a query whose results
 * childQuery_CollectionChanged adds under the node, and the same step repeats one level down.
 * _queryDictionary maps each child query's id to the node it fills, and GetFilterIDs walks the
 * finished tree to collect the Ids of unchecked nodes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using Zalvarex.ControlCenter.Client.Model;
using Zalvarex.ControlCenter.Client.Model.ObjectQueryServiceReference;
using Zalvarex.ControlCenter.Services.Logger;
using Zalvarex.ControlCenter.SharedData.Main;

namespace Zalvarex.ControlCenter.Client.NodeTree
{
    /// <summary>
    /// Interaction logic for ChooseFilterControl.xaml
    /// </summary>
    public partial class ChooseFilterControl : UserControl
    {
        /// <summary>
        /// Events for the FilterTrees
        /// </summary>
        private NodeTreeFilterEvents _nodeTreeFilterEvents;

        /// <summary>
        /// Constructor. Create a instance of the nodetree filter events
        /// </summary>
        public ChooseFilterControl()
        {
            InitializeComponent();
            // The two handled-flags stay false except while a check or uncheck cascade is running,
            // so the first checkbox event starts a cascade and the events it triggers are ignored.
            _bTreeInitialized = false;
            _checkEventHandled = false;
            _unCheckEventHandled = false;
            // The shared filter event object is kept here, but no method shown here uses it.
            _nodeTreeFilterEvents = NodeTreeFilterEventController.FilterEvents;
            // The expand toggle and the show-all radio button start out on, so a newly built tree
            // shows every node.
            _tbtnItems.IsChecked = true;
            _rbShowAll.IsChecked = true;
        }
        /// <summary>
        /// The base items query
        /// </summary>
        private ObjectQuery _filterQuery;

        /// <summary>
        /// Indicates if the nodeTree is initialized
        /// </summary>
        private Boolean _bTreeInitialized;

        /// <summary>
        /// Indicates, if a Event for checking an item was handled
        /// </summary>
        private Boolean _checkEventHandled;

        /// <summary>
        /// Indicates, if a Event for unchecking an item was handled
        /// </summary>
        private Boolean _unCheckEventHandled;

        /// <summary>
        /// Queries which have to update
        /// </summary>
        Collection<Guid> _queriesInProgress = new Collection<Guid>();

        /// <summary>
        /// Database with Queries and the clrellated Item in the TreeView
        /// </summary>
        Dictionary<Guid, TreeViewItem> _queryDictionary = new Dictionary<Guid, TreeViewItem>();

        /// <summary>
        /// Creates the query for the filtertree
        /// </summary>
        /// <param name="sender">The Tree</param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Initialize the nodeTree
            if (!_bTreeInitialized)
            {
                // WPF can raise Loaded more than once, for example when the control is
                // re-attached, so an existing root query prevents a second subscription.
                if (_filterQuery != null) return;

                _filterQuery = new ObjectQuery(this);

                // Problem, session and progress events use the same handlers as every child query,
                // while collection changes go to the root-specific filterQuery_CollectionChanged.
                _filterQuery.ProblemOccured += new System.EventHandler<ObjectQueryProblemEventArgs>(filterQuery_ProblemOccured);
                _filterQuery.SessionCreated += new System.EventHandler<SessionCreatedEventArgs>(filterQuery_SessionCreated);
                _filterQuery.SessionClosed += new System.EventHandler<SessionClosedEventArgs>(filterQuery_SessionClosed);
                _filterQuery.CollectionChanged += new NotifyCollectionChangedEventHandler(filterQuery_CollectionChanged);
                _filterQuery.ProgressChanged += new EventHandler<ObjectQueryProgressChangedEventArgs>(filterQuery_ProgressChanged);

                // The root query uses the same two conditions as startChildQuery, but its
                // Predicate_eq value is 0 where a child query uses the parent node's Id.
                List<CFStmt> conditions = new List<CFStmt>
                {
                    new CFStmt()
                    {
                        Method = CFMethod.Predicate,
                        Params = new List<object>(){1589}
                    },

                    new CFStmt()
                    {
                        Method = CFMethod.Predicate_eq,
                        Params = new List<object>() { 0 }
                    }
                };

                // Props asks for three values per object, which the collection handlers read back
                // as Values[0] to Values[2]; AddToSortlist sets the ordering. The numbers are
                // passed to the service unchanged.
                List<GFStmt> columns = new List<GFStmt>
                {
                    new GFStmt()
                    {
                        Method = GFMethod.Props,
                        Params = new List<object>(){16, 1589, 1538}
                    },

                    new GFStmt()
                    {
                        Method = GFMethod.AddToSortlist,
                        Params = new List<object>(){16, 1}
                    }
                };

                // If the subscription does not take effect at once, filterQuery_SessionCreated
                // subscribes again once the service session exists.
                _filterQuery.Subscribe("SharedBufferServerGroupTree", columns, conditions);
                _bTreeInitialized = true;
            }
        }

        private void _checkAllBox_Checked(object sender, RoutedEventArgs e) {
            CheckBox allChecked = sender as CheckBox;

            bool isChecked = false;

            // IsChecked is a nullable bool, so an indeterminate (null) state counts as unchecked
            // here, and the label then offers selecting all items.
            if (allChecked.IsChecked != null && (bool) allChecked.IsChecked) {
                isChecked = true;
                allChecked.Content = "Unselect all items";
            }
            else {
                allChecked.Content = "Select all items";
            }

            foreach (TreeViewItem item in _tvFilterObjects.Items) {
                ControlTemplate template = item.Template;

                // The checkbox lives inside each item's control template, so it is looked up by
                // its name "Check" in the template applied to that item.
                object content = template.FindName("Check", item);
                CheckBox check = content as CheckBox;
                check.IsChecked = isChecked;

                // Only top-level items are handled directly in this loop; the recursive call sets
                // the checkbox and CheckState of every descendant.
                changeCheckedTreeItemChilds(item, isChecked);
            }
        }

        private void _expandAllItems_Checked(object sender, RoutedEventArgs e) {
            ToggleButton allChecked = sender as ToggleButton;

            bool isChecked = false;

            // A null IsChecked on the toggle counts as off, and the label then offers expanding
            // all items.
            if (allChecked.IsChecked != null && (bool) allChecked.IsChecked) {
                isChecked = true;
                _lToggleItems.Content = "Collapse all items";
            }
            else {
                _lToggleItems.Content = "Expand all items";
            }

            // Expansion is set on the top-level items here, and expandChildItems applies the same
            // value to every deeper level.
            foreach (TreeViewItem item in _tvFilterObjects.Items) {
                item.IsExpanded = isChecked;

                expandChildItems(item, isChecked);
            }
        }

        /// <summary>
        /// This is a depth-first recursion that stops at nodes without Items; it sets IsExpanded
        /// only and leaves checkboxes and visibility alone.
        /// </summary>
        private void expandChildItems(TreeViewItem item, Boolean expand) {
            foreach (TreeViewItem childItem in item.Items) {
                childItem.IsExpanded = expand;
                expandChildItems(childItem, expand);
            }
        }

        /// <summary>
        /// Returns or sets the FilterTree
        /// </summary>
        public TreeView FilterTree {
            get {
                return _tvFilterObjects;
            }

            // Every handler reads _tvFilterObjects when it runs, so after the setter replaces it,
            // query results from then on are added to the new tree.
            set {
                _tvFilterObjects = value;
            }
        }

        private void filterQuery_ProgressChanged(object sender, ObjectQueryProgressChangedEventArgs e)
        {

        }

        private void filterQuery_SessionClosed(object sender, SessionClosedEventArgs e)
        {

        }

        /// <summary>
        /// Subscribes the query after the service session was created
        /// </summary>
        /// <param name="sender">The query</param>
        private void filterQuery_SessionCreated(object sender, SessionCreatedEventArgs e)
        {
            // Subscribe after service session was created
            if (_filterQuery != null && !_filterQuery.IsSubscribed)
                _filterQuery.Subscribe();
        }

        private void filterQuery_ProblemOccured(object sender, ObjectQueryProblemEventArgs e)
        {
            // Problems marked as warnings are logged at low priority, and every other problem is
            // logged as an error with the same message.
            if (e.Problem.IsWarning)
            {
                Logger.Instance.Warning(Priority.Low, e.Problem.Message);
            }
            else
            {
                Logger.Instance.Error(e.Problem.Message);
            }
        }

        /// <summary>
        /// Fills the tree with the items received by the query
        /// </summary>
        private void filterQuery_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {

            // sender is query
            ObjectQuery query = sender as ObjectQuery;

            // Only Reset and Add change the tree; Remove, Replace and Move notifications are
            // ignored.
            switch (e.Action)
            {
                // If the ObejctQuery was reseted empty the tree
                case NotifyCollectionChangedAction.Reset:

                    // A Reset clears only the root level. The nested nodes go with their parents,
                    // but their entries in _queryDictionary are kept.
                    if (_tvFilterObjects != null && _tvFilterObjects.Items != null)
                        _tvFilterObjects.Items.Clear();
                    break;

                // If an DetpObject has been added
                case NotifyCollectionChangedAction.Add:

                    // Add notifications that arrive while Progress is below 100 are skipped. Once
                    // Progress reaches 100, the loop walks every object in the query rather than
                    // e.NewItems; for example, three objects arriving at 33, 66 and 100 produce
                    // nodes only on the last notification, all three at once.
                    if (_filterQuery.Progress < 100)
                        break;

                    ArrayList addedTreeItems = new ArrayList();

                    // foreach object received by the query
                    foreach (DTObject item in _filterQuery)
                    {
                        TreeViewItem childItem = new TreeViewItem();

                        // The header shows the first requested value, and the same value is stored
                        // as the property's name.
                        childItem.Header = item.Values[0];

                        // The casts require Values[0] and Values[2] to be strings or null and
                        // Values[1] to be a boxed int; any other type throws an
                        // InvalidCastException here.
                        FilterTreeItemProperty itemProp = new FilterTreeItemProperty(item.Id, (string) item.Values[0], (int) item.Values[1], (string) item.Values[2], query, childItem, item);
                        itemProp.CheckState = true;
                        childItem.Tag = itemProp;
                        
                        childItem.IsExpanded = true;

                        // An icon is fetched only for a non-null, non-empty image key; it is
                        // requested at size 16 and stored as the item's DataContext.
                        if (item.Values[2] != null && !(item.Values[2].Equals(""))) {
                            childItem.DataContext =
                                    MainService.Instance.GetImage(new ImageKey((string) item.Values[2], 16));
                        }
                       
                        addedTreeItems.Add(childItem);
                        // Nodes are collected first and their child queries started only after the
                        // loop, so every root node is in the tree before any child query is
                        // created.
                        _tvFilterObjects.Items.Add(childItem);
                    }

                    // foreach items which have just been added ... start the query for their children
                    foreach(TreeViewItem addedItem in addedTreeItems) {                
                        // Each new node gets its own child query, and childQuery_CollectionChanged
                        // repeats this step for that node's children, so the tree fills in one
                        // level at a time as results arrive.
                        startChildQuery(addedItem);
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    break;

                case NotifyCollectionChangedAction.Replace:
                    break;

                case NotifyCollectionChangedAction.Move:
                    break;
            }
        }

        /// <summary>
        /// This works like filterQuery_CollectionChanged, but each result is added under the node
        /// that started the query instead of at the tree root.
        /// </summary>
        private void childQuery_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            // sender is query
            ObjectQuery query = sender as ObjectQuery;

            TreeViewItem parentItem = null;
            // The query's id leads back to the node registered in startChildQuery; for an unknown
            // id, TryGetValue leaves parentItem null.
            _queryDictionary.TryGetValue(query.QueryId, out parentItem);

            switch (e.Action) {
                // If the ObejctQuery was reseted empty the tree
                case NotifyCollectionChangedAction.Reset:
                    // A Reset empties only this query's parent node; the rest of the tree is kept.
                    if (parentItem != null && parentItem.Items != null)
                        parentItem.Items.Clear();
                    break;

                // If an DetpObject has been added
                case NotifyCollectionChangedAction.Add:

                    // As with the root query, nodes are built only once this query reports
                    // Progress 100, and then from its whole result.
                    if (query.Progress < 100)
                        break;

                    ArrayList addedTreeItems = new ArrayList();

                    // foreach object received by the query
                    foreach (DTObject item in query) {
                        TreeViewItem childItem = new TreeViewItem();

                        childItem.Header = item.Values[0];

                        FilterTreeItemProperty itemProp = new FilterTreeItemProperty(item.Id, (string)item.Values[0],(int)item.Values[1], (string)item.Values[2], query, childItem, item);
                        itemProp.CheckState = true;
                        childItem.Tag = itemProp;

                        childItem.IsExpanded = true;

                        if (item.Values[2] != null && !(item.Values[2].Equals(""))) {
                            childItem.DataContext =
                                    MainService.Instance.GetImage(new ImageKey((string)item.Values[2], 16));
                        }

                        addedTreeItems.Add(childItem);
                        // The child node becomes a child of the node that started this query,
                        // found through _queryDictionary.
                        parentItem.Items.Add(childItem);
                    }

                    // foreach items which have just been added ... start the query for their children
                    foreach (TreeViewItem addedItem in addedTreeItems)
                        startChildQuery(addedItem);

                    break;

                case NotifyCollectionChangedAction.Remove:
                    break;

                case NotifyCollectionChangedAction.Replace:
                    break;

                case NotifyCollectionChangedAction.Move:
                    break;
            }
        }

        /// <summary>
        /// Starts the query on the child items of the item with the query parms of the item
        /// </summary>
        private void startChildQuery(TreeViewItem item)
        {
            // The node's Tag holds the FilterTreeItemProperty whose Id becomes the child query's
            // condition value.
            FilterTreeItemProperty filterProp = item.Tag as FilterTreeItemProperty;
            ObjectQuery childQuery = new ObjectQuery(this);

            // The mapping is added before Subscribe, so childQuery_CollectionChanged can find the
            // parent node as soon as results arrive.
            _queryDictionary.Add(childQuery.QueryId, item);

            childQuery.ProblemOccured += new System.EventHandler<ObjectQueryProblemEventArgs>(filterQuery_ProblemOccured);
            childQuery.SessionCreated += new System.EventHandler<SessionCreatedEventArgs>(filterQuery_SessionCreated);
            childQuery.SessionClosed += new System.EventHandler<SessionClosedEventArgs>(filterQuery_SessionClosed);
            // Child queries report collection changes to childQuery_CollectionChanged; their other
            // events use the root query's handlers.
            childQuery.CollectionChanged += new NotifyCollectionChangedEventHandler(childQuery_CollectionChanged);
            childQuery.ProgressChanged += new EventHandler<ObjectQueryProgressChangedEventArgs>(filterQuery_ProgressChanged);

            // The condition list matches the root query's except for the equality value. For a
            // parent whose Id is 42, Predicate_eq receives {42}, so the query returns the objects
            // that match that parent.
            List<CFStmt> conditions = new List<CFStmt>
            {
                new CFStmt()
                {
                    Method = CFMethod.Predicate,
                    Params = new List<object>(){1589}
                },

                new CFStmt()
                {
                    Method = CFMethod.Predicate_eq,
                    Params = new List<object>() { filterProp.Id }
                }
            };

            List<GFStmt> columns = new List<GFStmt>
            {
                new GFStmt()
                {
                    Method = GFMethod.Props,
                    Params = new List<object>(){16, 1589, 1538}
                },

                new GFStmt()
                {
                    Method = GFMethod.AddToSortlist,
                    Params = new List<object>(){16, 1}
                },
            };

            // The subscription uses the same buffer name, columns and sort order as the root
            // query, so Values[0] to Values[2] have the same meaning at every level.
            childQuery.Subscribe("SharedBufferServerGroupTree", columns, conditions);

        }

        private void Check_Checked(object sender, RoutedEventArgs e) {
            // Checking a node sets the checkboxes of its children and ancestors, and each of those
            // raises Checked again. The flag makes those nested calls return at once, so one user
            // click runs one cascade.
            if (_checkEventHandled == false) {
                _checkEventHandled = true;
                CheckBox checkBox = (CheckBox)sender;
                // TemplatedParent is the TreeViewItem whose template contains this checkbox. If
                // there is none, the flag is cleared and nothing else happens.
                TreeViewItem item = checkBox.TemplatedParent as TreeViewItem;

                if(item == null) {
                    _checkEventHandled = false;
                    return;
                }

                FilterTreeItemProperty prop = item.Tag as FilterTreeItemProperty;
                prop.CheckState = true;

                // Checking a node checks its whole subtree and every ancestor up to the root. For
                // example, checking C in A > B > C also checks B and A.
                changeCheckedTreeItemChilds(item , true);
                changeCheckedTreeItemParents(item, true);

                _checkEventHandled = false;
            }
        }

        private void Check_Unchecked(object sender, RoutedEventArgs e) {
            // Uncheck cascades are guarded separately from check cascades, so the child checkboxes
            // set below do not run this handler again.
            if (_unCheckEventHandled == false) {
                _unCheckEventHandled = true;

                CheckBox checkBox = (CheckBox) sender;
                TreeViewItem item = checkBox.TemplatedParent as TreeViewItem;

                if (item == null) {
                    _unCheckEventHandled = false;
                    return;
                }
                
                FilterTreeItemProperty prop = item.Tag as FilterTreeItemProperty;
                prop.CheckState = false;
                             
                // Unchecking cascades down only, so ancestors keep their checked state. For
                // example, unchecking C in A > B > C leaves A and B checked.
                changeCheckedTreeItemChilds(item, false);

                _unCheckEventHandled = false;
            }
        }

        /// <summary>
        /// Sets all childs selected or unselected
        /// </summary>
        /// <param name="check">True to select, false to unselect</param>
        private void changeCheckedTreeItemChilds(TreeViewItem item, Boolean check) {
            // The recursion sets both the template checkbox and the tag's CheckState, so the
            // display and the stored state stay in step for every descendant.
            foreach (TreeViewItem childItem in item.Items) {

                ControlTemplate template = childItem.Template;
                object content = template.FindName("Check", childItem);
                CheckBox check2 = content as CheckBox;
                check2.IsChecked = check;

                FilterTreeItemProperty prop = childItem.Tag as FilterTreeItemProperty;
                prop.CheckState = check;

                changeCheckedTreeItemChilds(childItem, check);
            }
        }

        /// <summary>
        /// The loop walks up through Parent until it reaches a node that is not a TreeViewItem (the
        /// top-level items are parented by the TreeView), setting each ancestor's checkbox and
        /// CheckState on the way.
        /// </summary>
        private void changeCheckedTreeItemParents(TreeViewItem item, Boolean check) {
            TreeViewItem parent = item.Parent as TreeViewItem;

            if (parent == null) {
                return;
            }

            ControlTemplate template = parent.Template;
            object content = template.FindName("Check", parent);
            CheckBox check2 = content as CheckBox;
            check2.IsChecked = check;

            FilterTreeItemProperty prop = parent.Tag as FilterTreeItemProperty;
            prop.CheckState = check;

            changeCheckedTreeItemParents(parent, check);
        }

        private void showItems_Checked(object sender, RoutedEventArgs e) {

            RadioButton sel = sender as RadioButton;
            // The radio buttons are told apart by name. Each case turns the other two off and
            // applies the matching visibility filter once, using the checkbox states at that
            // moment.
            switch(sel.Name) {
                case "_rbShowAll":
                    _rbShowSelected.IsChecked = false;
                    _rbShowUnSelected.IsChecked = false;
                    showAllTreeNodes(_tvFilterObjects.Items);
                    break;
                
                case "_rbShowSelected":
                    _rbShowAll.IsChecked = false;
                    _rbShowUnSelected.IsChecked = false;
                    showSelectedTreeNodes(_tvFilterObjects.Items);
                    break;
                
                case "_rbShowUnSelected":
                    _rbShowAll.IsChecked = false;
                    _rbShowSelected.IsChecked = false;
                    showUnSelectedTreeNodes(_tvFilterObjects.Items);
                    break;
            }
        }

        /// <summary>
        /// The show-all filter resets every node at every depth to Visible, undoing an earlier
        /// selected or unselected filter.
        /// </summary>
        private void showAllTreeNodes(ItemCollection items) {
            foreach(TreeViewItem child in items) {
                child.Visibility = Visibility.Visible;
                showAllTreeNodes(child.Items);
            }
        }

        private void showSelectedTreeNodes(ItemCollection items) {
            foreach(TreeViewItem child in items) {
                ControlTemplate template = child.Template;
                object content = template.FindName("Check", child);
                CheckBox check = content as CheckBox;

                // A node is visible only if its own checkbox is true; null and false collapse it.
                // Children are judged the same way, each by its own state.
                if(check.IsChecked != null && (bool)check.IsChecked) {
                    child.Visibility = Visibility.Visible;

                } else {
                    child.Visibility = Visibility.Collapsed;
                }

                showSelectedTreeNodes(child.Items);
            }
        }

        private void showUnSelectedTreeNodes(ItemCollection items) {
            foreach(TreeViewItem child in items) {
                ControlTemplate template = child.Template;
                object content = template.FindName("Check", child);
                CheckBox check = content as CheckBox;

                // Only an explicit false counts as unselected; a null (indeterminate) checkbox
                // collapses the node as well.
                if(check.IsChecked != null && !(bool)check.IsChecked) {
                    child.Visibility = Visibility.Visible;

                } else {
                    child.Visibility = Visibility.Collapsed;
                }

                showUnSelectedTreeNodes(child.Items);

                // This check runs after the recursion, so the children's visibility is final. A
                // collapsed node is shown again if any direct child is visible, so unchecked nodes
                // stay reachable; for example, an unchecked B under a checked A makes A visible
                // too.
                if (child.Visibility == Visibility.Collapsed) {
                    foreach (TreeViewItem grandChild in child.Items) {
                        if (grandChild.Visibility == Visibility.Visible) {
                            child.Visibility = Visibility.Visible;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The result holds the Ids of unchecked nodes at every depth, checked and null states
        /// excluded. For example, A checked with children B unchecked and C checked yields [B.Id].
        /// </summary>
        public ArrayList GetFilterIDs() {
            ArrayList uncheckedIDs = new ArrayList();
            getIDs(_tvFilterObjects.Items, uncheckedIDs);

            return uncheckedIDs;
        }

        private void getIDs(ItemCollection items, ArrayList uncheckedIDs) {
            foreach(TreeViewItem child in items) {
                ControlTemplate template = child.Template;
                object content = template.FindName("Check", child);
                CheckBox check = content as CheckBox;

                // Only an explicit false adds an Id, and the recursion continues into checked and
                // unchecked nodes alike.
                if (check.IsChecked != null && !(bool)check.IsChecked) {
                    FilterTreeItemProperty filter = child.Tag as FilterTreeItemProperty;
                    uncheckedIDs.Add(filter.Id);
                }

                getIDs(child.Items, uncheckedIDs); 
            }
        }

    }
}
