/*
 * Displays a live tree of groups and their nodes, with severity LEDs that filter what is shown,
 * and starts an external tool that locates a node. A top-level ObjectQuery, created on Loaded,
 * fills the root with groups. Expanding a group creates or re-subscribes two child queries, one
 * for its subgroups and one for its nodes, and collapsing unsubscribes them. Each query's
 * CollectionChanged handler finds its parent TreeViewItem through _queryDictionary and builds,
 * moves, replaces or removes child items. Group Ids and node severities in two shared filter lists
 * collapse matching items unless the filter is disabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using QuaneniaSoftware.Windows;
using QuaneniaSoftware.Windows.Controls;
using QuaneniaSoftware.Windows.Controls.Gauge;

using Zalvarex.ControlCenter.Client.IF;
using Zalvarex.ControlCenter.Client.Model;
using Zalvarex.ControlCenter.Client.Model.ObjectQueryServiceReference;

using Zalvarex.ControlCenter.Client.Utility;
using Severity = Zalvarex.ControlCenter.Client.Utility.Severity;

using Zalvarex.ControlCenter.Services.Logger;

using Zalvarex.ControlCenter.SharedData.Main;

using Microsoft.Win32;

namespace Zalvarex.ControlCenter.Client.NodeTree
{
  /// <summary>
  /// Interaction logic for NodeTreeControl.xaml
  /// </summary>
  /// 
  public partial class NodeTreeControl : UserControl, INavigation
  {
    /// <summary>
    /// Maps each query's Id to the TreeViewItem whose children that query fills; the main query
    /// maps to null because its results go straight into the root Items.
    /// </summary>
    private Dictionary<Guid, TreeViewItem> _queryDictionary = new Dictionary<Guid, TreeViewItem>();
    private ObjectQuery _mainQuery = null;
    /// <summary>
    /// Ids of queries whose last reported progress was below 100; the tree shows the wait cursor
    /// while this is not empty.
    /// </summary>
    private Collection<Guid> _queriesInProgress = new Collection<Guid>();
    /// <summary>
    /// Ids of queries that have just had a Reset; their next complete Add rebuilds every child of
    /// that kind from the query's whole contents instead of inserting only the first new item.
    /// </summary>
    private HashSet<Guid> _resetQueries = new HashSet<Guid>();
    /// <summary>
    /// Placeholder child, left null, that each group item gets when it is created so the tree draws
    /// an expander before any real children are loaded; TreeViewItemExpanded clears it when it is
    /// the only child.
    /// </summary>
    private object _myDummyNode = null;
    private TreeViewItem _tempTreeViewItem = null;
    private NodeTreeFilterEvents _nodeTreeFilterEvents = null;
    private FilterDialog _oFilterDialog;
    /// <summary>
    /// Group Ids whose tree items are collapsed while the filter is active; the list is replaced,
    /// not copied, when a filter is chosen.
    /// </summary>
    private ArrayList _alFilterGroupIDs = null;
    private ArrayList _alFilterSeverityIDs = null;			// list with filtered severities
    /// <summary>
    /// When true, new items are always made visible and showAllItems has revealed every existing
    /// item.
    /// </summary>
    private bool _bFilterDisabled = false;

    private double _dblMinExpanderHeight;
    private double _dblMaxExpanderHeight;

    /// <summary>
    /// Konstruktor
    /// </summary>
    public NodeTreeControl()
    {
      // Every step below only wires up state: the main query is not created until Loaded.
      InitializeComponent();
			_oFilterDialog = new FilterDialog(this);
      _alFilterGroupIDs = new ArrayList();
      _alFilterSeverityIDs = new ArrayList();

      // All instances share this filter event source, so a filter chosen elsewhere reaches
      // _nodeTreeFilterEvents_Chosen here.
      _nodeTreeFilterEvents = NodeTreeFilterEventController.FilterEvents;
      _nodeTreeFilterEvents.Chosen += new ChooseFilterEventHandler(_nodeTreeFilterEvents_Chosen);

      // The handlers are attached once on the TreeView, so they receive the bubbling Expanded and
      // Collapsed events of every item, including items created later; each handler uses
      // OriginalSource to find the item that changed.
      _tvNodeTree.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(TreeViewItemExpanded));
      _tvNodeTree.AddHandler(TreeViewItem.CollapsedEvent, new RoutedEventHandler(TreeViewItemCollapsed));

		  // set severity states
		  _ledNormal.Tag = "on";
			// Each LED starts with Tag "on" and full colour, which matches the empty
			// _alFilterSeverityIDs: every severity is shown. toggleSevLED and
			// _led_MouseLeftButtonDown read this Tag as the LED's state.
			_ledNormalBack.Color = Severity.ColorNormal.Color;
      _ledNormalFront.Color = Severity.ColorNormal.Color;
			_ledHarmless.Tag = "on";
			_ledHarmlessBack.Color = Severity.ColorHarmless.Color;
			_ledHarmlessFront.Color = Severity.ColorHarmless.Color;
			_ledWarning.Tag = "on";
			_ledWarningBack.Color = Severity.ColorWarning.Color;
			_ledWarningFront.Color = Severity.ColorWarning.Color;
			_ledMinor.Tag = "on";
			_ledMinorBack.Color = Severity.ColorMinor.Color;
			_ledMinorFront.Color = Severity.ColorMinor.Color;
			_ledCritical.Tag = "on";
			_ledCriticalBack.Color = Severity.ColorCritical.Color;
			_ledCriticalFront.Color = Severity.ColorCritical.Color;
			_ledFatal.Tag = "on";
			_ledFatalBack.Color = Severity.ColorFatal.Color;
			_ledFatalFront.Color = Severity.ColorFatal.Color;
			_ledNone.Tag = "on";
			_ledNoneBack.Color = Severity.ColorNone.Color;
			_ledNoneFront.Color = Severity.ColorNone.Color;

      // for opening NetworkManager
      CommandBindings.Add(new CommandBinding(NodeTreeCommands.LocateNodeInNodeManager, LocateNodeInNodeManager_Executed, LocateNodeInNodeManager_CanExecute));
      // The four locate commands each have an Executed handler that reads the selected node and a
      // CanExecute handler that always allows it.
      CommandBindings.Add(new CommandBinding(NodeTreeCommands.LocateNodeInCurrentLog, LocateNodeInCurrentLog_Executed, LocateNodeInCurrentLog_CanExecute));
      CommandBindings.Add(new CommandBinding(NodeTreeCommands.LocateNodeInHistoryLog, LocateNodeInHistoryLog_Executed, LocateNodeInHistoryLog_CanExecute));
      CommandBindings.Add(new CommandBinding(NodeTreeCommands.LocateNodeInMap, LocateNodeInMap_Executed, LocateNodeInMap_CanExecute));
    }

    /// <summary>
    /// NodeSelectionChanged
    /// </summary>
    public event EventHandler<NodeSelectionChangedEventArgs> NodeSelectionChanged;

    /// <summary>
    /// NodeDoubleClicked
    /// </summary>
    public event EventHandler<NodeDoubleClickedEventArgs> NodeDoubleClicked;

    /// <summary>
    /// GroupSelectionChanged
    /// </summary>
    public event EventHandler<GroupSelectionChangedEventArgs> GroupSelectionChanged;

    /// <summary>
    /// GroupDoubleClicked
    /// </summary>
    public event EventHandler<GroupDoubleClickedEventArgs> GroupDoubleClicked;

    /// <summary>
    /// Loaded-Event of NodeTreeControl
    /// </summary>
    private void NodeTreeControl_Loaded(object sender, RoutedEventArgs e)
    {
      // Resizing runs on every Loaded, but the query setup below runs only on the first, because
      // WPF can raise Loaded again when the control is re-added to the visual tree.
      resizeTree();

      if (_mainQuery != null) return;

      // Registering the main query with a null item tells the query handlers that its results
      // belong to the root level.
      _mainQuery = new ObjectQuery(this);
      _queryDictionary.Add(_mainQuery.QueryId, null);

      _mainQuery.ProblemOccured += new EventHandler<ObjectQueryProblemEventArgs>(mainQuery_ProblemOccured);
      _mainQuery.SessionCreated += new EventHandler<SessionCreatedEventArgs>(mainQuery_SessionCreated);
      _mainQuery.SessionClosed += new EventHandler<SessionClosedEventArgs>(mainQuery_SessionClosed);
      _mainQuery.CollectionChanged += new NotifyCollectionChangedEventHandler(mainQuery_CollectionChanged);
      _mainQuery.ProgressChanged += new EventHandler<ObjectQueryProgressChangedEventArgs>(query_ProgressChanged);


      // The TreeView's Tag holds the main query so that other code with access to the tree can
      // reach it.
      _tvNodeTree.Tag = _mainQuery;

			// The group subqueries built in TreeViewItemExpanded use these same formulas and
			// buffer name; only the equality parameter differs, 0 here against the expanded
			// group's Id there.
			List<CFStmt> conditionFormula = new List<CFStmt>
			{
				new CFStmt { Method = CFMethod.Predicate, Params = new List<object> { 1589 } },
				new CFStmt { Method = CFMethod.Predicate_eq, Params = new List<object> { 0 } }
			};
			List<GFStmt> graphFormula = new List<GFStmt>
			{
				new GFStmt { Method = GFMethod.Props, Params = new List<object> { 16, 1589, 1538 } },
				new GFStmt { Method = GFMethod.AddToSortlist, Params = new List<object> { 16, 1 } }
			};

			// Subscribing starts the flow of CollectionChanged and ProgressChanged events handled
			// below.
			_mainQuery.Subscribe("SharedBufferServerGroupTree", graphFormula, conditionFormula);
    }

    /// <summary>
    /// SizeChanged-Event of grid
    /// </summary>
    private void _gridNodeTree_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      resizeTree();
    }

    /// <summary>
    /// Shared by every query, so the cursor reflects all of them. Example: queries A and B both
    /// report 30, so both are added and the cursor waits; A reaches 100 and is removed, leaving
    /// one, so the cursor keeps waiting; B reaches 100, the set is empty and the cursor returns to
    /// the arrow.
    /// </summary>
    private void query_ProgressChanged(object sender, ObjectQueryProgressChangedEventArgs e)
    {
      ObjectQuery oQuery = sender as ObjectQuery;
      if (_queryDictionary.ContainsKey(oQuery.QueryId))
      {
        // A query reaching 100 that was never recorded as in progress changes nothing.
        if (e.Progress >= 100)
        {
          if (_queriesInProgress.Contains(e.QueryId))
          {
            _queriesInProgress.Remove(e.QueryId);
            if (_queriesInProgress.Count == 0) this._tvNodeTree.Cursor = Cursors.Arrow;
          }
        }
        else
        {
          if (!_queriesInProgress.Contains(e.QueryId))
          {
            _queriesInProgress.Add(e.QueryId);
            _tvNodeTree.Cursor = Cursors.Wait;
          }
        }
      }
    }

    private void mainQuery_SessionClosed(object sender, SessionClosedEventArgs e)
    {
      ObjectQuery query = sender as ObjectQuery;
    }

    /// <summary>
    /// When a session is reported as created, the existing main query is subscribed again with the
    /// parameterless Subscribe rather than rebuilt.
    /// </summary>
    private void mainQuery_SessionCreated(object sender, SessionCreatedEventArgs e)
    {
      if (_mainQuery != null) _mainQuery.Subscribe();
    }

    /// <summary>
    /// Warnings are logged at medium priority and every other problem as an error; the group and
    /// node handlers below do the same.
    /// </summary>
    private void mainQuery_ProblemOccured(object sender, ObjectQueryProblemEventArgs e)
    {
			if (e.Problem.IsWarning)
				Logger.Instance.Warning(Priority.Medium, e.Problem.Message);
			else
				Logger.Instance.Error(e.Problem.Message);
    }

    /// <summary>
    /// Handles the root level, whose items are only groups.
    /// </summary>
    private void mainQuery_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      switch (e.Action)
      {
        case NotifyCollectionChangedAction.Reset:
          // Selections are cleared before the items go, so no removed item is left as the tree's
          // selected item.
          if (_tvNodeTree != null && _tvNodeTree.Items != null)
          {
            unselectAllItems(_tvNodeTree.Items);
            _tvNodeTree.Items.Clear();
          }
          break;
        case NotifyCollectionChangedAction.Add:
          // Only acts once the main query reports full progress. It then inserts every object of
          // the query not yet in the tree at its Index position; partial Adds are not shown.
          if (_mainQuery.Progress >= 100)
          {
						foreach (DTObject obj in _mainQuery)
            {
              // An object whose Id already has a root group item is skipped, so repeated complete
              // Adds do not duplicate groups.
              if (_tvNodeTree.Items.OfType<TreeViewItem>().Any(t => t.Tag is GroupItemProperty && ((GroupItemProperty) t.Tag).Id == obj.Id)) continue;
              TreeViewItem item = new TreeViewItem();
              item.Header = obj.Values[0];

              // The null placeholder gives the new group an expander; its real children are
              // queried only when it is expanded.
              item.Items.Add(_myDummyNode);

              // Values 0 to 2 become the title, an integer value and a string; the string in
              // Values[2] also serves as the icon key below. The item itself and its query data
              // are kept in the property object.
              GroupItemProperty itemProperty = new GroupItemProperty(obj.Id
                                                                   , (string) obj.Values[0]
                                                                   , (int) obj.Values[1]
                                                                   , (string) obj.Values[2]
																																	 , null
                                                                   , null
                                                                   , item
                                                                   , obj);
              item.Tag = itemProperty;
              item.Selected += new RoutedEventHandler(groupItem_Selected);
              item.MouseDoubleClick += new MouseButtonEventHandler(groupItem_MouseDoubleClick);

              // An empty or null icon key leaves DataContext unset, so the item shows no image.
              if (obj.Values[2] != null && !obj.Values[2].Equals(""))
                item.DataContext = MainService.Instance.GetImage(new ImageKey((string) obj.Values[2], 16));

              // An Index at or past the current end appends; otherwise the item goes into that
              // position.
              if (obj.Index >= _tvNodeTree.Items.Count)
                _tvNodeTree.Items.Add(item);
              else
                _tvNodeTree.Items.Insert(obj.Index, item);
            }
          }
          break;
        case NotifyCollectionChangedAction.Remove:
          // Only the first old item is handled, and removeItem searches the whole tree for its Id.
          IList oldItems = e.OldItems;
          DTObject oldTreeItem = oldItems[0] as DTObject;
          removeItem(_tvNodeTree.Items, oldTreeItem);
          break;
      }
    }

    private void groupQuery_SessionClosed(object sender, SessionClosedEventArgs e)
    {
      ObjectQuery query = sender as ObjectQuery;
    }

    private void groupQuery_SessionCreated(object sender, SessionCreatedEventArgs e)
    {

    }

    private void groupQuery_ProblemOccured(object sender, ObjectQueryProblemEventArgs e)
    {
			if (e.Problem.IsWarning)
				Logger.Instance.Warning(Priority.Medium, e.Problem.Message);
			else
				Logger.Instance.Error(e.Problem.Message);
    }

    /// <summary>
    /// Handles the subgroup query of an expanded group: the query Id leads to that group's
    /// TreeViewItem, and only its group children are changed.
    /// </summary>
    private void groupQuery_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // get item for group query
      ObjectQuery query = sender as ObjectQuery;
      TreeViewItem item = null;

      // TryGetValue leaves item null when the query is not registered.
      _queryDictionary.TryGetValue(query.QueryId, out item);

      GroupItemProperty groupIP = item.Tag as GroupItemProperty;

      switch (e.Action)
      {
        case NotifyCollectionChangedAction.Reset:
          // Only group children are removed, so the node children filled by the sibling node query
          // stay. Nothing happens while the query is unsubscribed.
          if (query.IsSubscribed)
          {
            if (item == null) return;
            // Items are collected first and removed afterwards, because removing inside the index
            // loop would shift the later indexes.
            ArrayList removeIems = new ArrayList();
            for (int i = 0; i < item.Items.Count;i++)
            {
              TreeViewItem check = item.Items[i] as TreeViewItem ;
              GroupItemProperty groupCheck = check.Tag as GroupItemProperty ;
              if (groupCheck != null) removeIems.Add(check);
            }

            foreach (TreeViewItem removeItem in removeIems)
              item.Items.Remove(removeItem);

            // Marks the query so that the next complete Add rebuilds every subgroup from the
            // query's full contents rather than inserting only e.NewItems[0].
            _resetQueries.Add(query.QueryId);
            item.Tag = groupIP;
          }
          break;
        case NotifyCollectionChangedAction.Add:
          if (query.Progress >= 100)
          {
            // After a Reset the whole contents are inserted in query order at each object's Index,
            // and the group filter is applied to each new item.
            if (_resetQueries.Contains(query.QueryId))
            {
							foreach (DTObject obj in query)
              {
                TreeViewItem newItem = new TreeViewItem();
                newItem.Header = obj.Values[0];

                newItem.Items.Add(_myDummyNode);

                GroupItemProperty newGroupIP = new GroupItemProperty(obj.Id
                                                                   , (string) obj.Values[0]
                                                                   , (int) obj.Values[1]
                                                                   , (string) obj.Values[2]
                                                                   , null
                                                                   , null
                                                                   , newItem
                                                                   , obj);
                newItem.Tag = newGroupIP;
                newItem.Selected += new RoutedEventHandler(groupItem_Selected);
                newItem.MouseDoubleClick += new MouseButtonEventHandler(groupItem_MouseDoubleClick);

                if (obj.Values[2] != null && !obj.Values[2].Equals(""))
                  newItem.DataContext = MainService.Instance.GetImage(new ImageKey((string) obj.Values[2], 16));

                // An Index at or past the end of the parent's Items appends the new subgroup;
                // otherwise it is inserted at that position.
                if (obj.Index >= item.Items.Count)
                  item.Items.Add(newItem);
                else
                  item.Items.Insert(obj.Index, newItem);

                // filter
                if ((_alFilterGroupIDs.Contains(newGroupIP.Id)) && (!_bFilterDisabled))
                  newItem.Visibility = Visibility.Collapsed;
                else
                  newItem.Visibility = Visibility.Visible;
              }
              // Clearing the mark means later complete Adds insert only their first new item.
              _resetQueries.Remove(query.QueryId);
              item.Tag = groupIP;
              break;
            }

						// Without a pending Reset, only the first item of the Add is inserted; an
						// Add arriving before progress reaches 100 is ignored.
						IList newItems = e.NewItems;
						DTObject newTreeItem = newItems[0] as DTObject;
            TreeViewItem newItemGroup = new TreeViewItem();
            newItemGroup.Header = newTreeItem.Values[0];

            newItemGroup.Items.Add(_myDummyNode);

            GroupItemProperty newGroupIPGroup = new GroupItemProperty(newTreeItem.Id
                                                                    , (string) newTreeItem.Values[0]
                                                                    , (int) newTreeItem.Values[1]
                                                                    , (string) newTreeItem.Values[2]
                                                                    , null
                                                                    , null
                                                                    , newItemGroup
                                                                    , newTreeItem);
            newItemGroup.Tag = newGroupIPGroup;
            newItemGroup.Selected += new RoutedEventHandler(groupItem_Selected);
            newItemGroup.MouseDoubleClick += new MouseButtonEventHandler(groupItem_MouseDoubleClick);

            if (newTreeItem.Values[2] != null && !newTreeItem.Values[2].Equals(""))
              newItemGroup.DataContext = MainService.Instance.GetImage(new ImageKey((string) newTreeItem.Values[2], 16));

            // Same placement rule as the rebuild path: append at or past the end, otherwise insert
            // at Index.
            if (newTreeItem.Index >= item.Items.Count)
              item.Items.Add(newItemGroup);
            else
              item.Items.Insert(newTreeItem.Index, newItemGroup);

            // filter
            if ((_alFilterGroupIDs.Contains(newGroupIPGroup.Id)) && (!_bFilterDisabled))
              newItemGroup.Visibility = Visibility.Collapsed;
            else
              newItemGroup.Visibility = Visibility.Visible;
          }
          break;
        case NotifyCollectionChangedAction.Remove:
          // The removed subgroup is searched for across the whole tree, not only under this
          // query's parent item.
          IList oldItems = e.OldItems;
          DTObject oldTreeItem = oldItems[0] as DTObject;
          removeItem(_tvNodeTree.Items, oldTreeItem);
          break;
      }
    }

    private void nodeQuery_SessionClosed(object sender, SessionClosedEventArgs e)
    {
      ObjectQuery query = sender as ObjectQuery;
    }

    private void nodeQuery_SessionCreated(object sender, SessionCreatedEventArgs e)
    {

    }

    private void nodeQuery_ProblemOccured(object sender, ObjectQueryProblemEventArgs e)
    {
			if (e.Problem.IsWarning)
				Logger.Instance.Warning(Priority.Medium, e.Problem.Message);
			else
				Logger.Instance.Error(e.Problem.Message);
    }
    
    /// <summary>
    /// Handles the node query of an expanded group; only node children are changed, and any
    /// exception is logged with the event arguments, leaving whatever changes had already been
    /// made.
    /// </summary>
    private void nodeQuery_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      try
      {
        // get item for node query
        ObjectQuery query = sender as ObjectQuery;
        TreeViewItem item = null;

        _queryDictionary.TryGetValue(query.QueryId, out item);
         // The group property object is read here and written back to the item's Tag after a Reset
         // or rebuild.
         GroupItemProperty groupIP = item.Tag as GroupItemProperty;
        switch (e.Action)
        {
          case NotifyCollectionChangedAction.Reset:
              Logger.Instance.Information(Priority.Medium, "Reset");
              // Only node children are removed, so subgroup children filled by the group query
              // stay.
              if (query.IsSubscribed)
              {
                if (item == null) return;
                ArrayList removeItems = new ArrayList();
                // Removal is deferred until the scan finishes so the loop's indexes stay valid.
                for (int i = 0; i < item.Items.Count; i++)
                {
                  TreeViewItem check = item.Items[i] as TreeViewItem;
                  NodeItemProperty nodeCheck = check.Tag as NodeItemProperty;
                  if (nodeCheck != null) removeItems.Add(check);
                }

                foreach (TreeViewItem removeItem in removeItems)
                  item.Items.Remove(removeItem);

                // Marks the query so the next complete Add rebuilds every node child from the
                // query's full contents.
                _resetQueries.Add(query.QueryId);
                item.Tag = groupIP;
              }
            break;
          case NotifyCollectionChangedAction.Add:
              // Adds are ignored until the query reports full progress.
              if (query.Progress >= 100)
              {
                if (_resetQueries.Contains(query.QueryId))
                {
									// Node values map as the Replace case shows: 0 title, 1 class,
									// 2 class as string, 3 icon key, 4 status used by the severity
									// filter and LED.
									foreach (DTObject obj in query)
                  {
                    TreeViewItem newItem = new TreeViewItem();
                    newItem.Header = obj.Values[0];

                    Logger.Instance.Information(Priority.Medium, String.Format("Add({0}) Current-Count: {1}", obj.Id.ToString(), item.Items.Count.ToString()));

                    NodeItemProperty newNodeIP = new NodeItemProperty(obj.Id
                                                                     , (string) obj.Values[0]
                                                                     , (int) obj.Values[1]
                                                                     , (string) obj.Values[2]
                                                                     , (string) obj.Values[3]
                                                                     , (int) obj.Values[4]
                                                                     , newItem
                                                                     , obj);

                    newItem.Tag = newNodeIP;
                    // PreviewMouseDown starts dragging on a left press and selects the node on a
                    // right press.
                    newItem.PreviewMouseDown += new MouseButtonEventHandler(nodeItem_MouseDown);
                    newItem.Selected += new RoutedEventHandler(nodeItem_Selected);
                    newItem.MouseDoubleClick += new MouseButtonEventHandler(nodeItem_MouseDoubleClick);

                    if (obj.Values[3] != null && !obj.Values[3].Equals(""))
                      newItem.DataContext = MainService.Instance.GetImage(new ImageKey((string) obj.Values[3], 16));

                    // An Index at or past the end appends; otherwise the node is inserted at that
                    // position in the parent's Items.
                    if (obj.Index >= item.Items.Count)
                      item.Items.Add(newItem);
                    else
                      item.Items.Insert(obj.Index, newItem);
                    // filter
                    if ((_alFilterSeverityIDs.Contains(newNodeIP.Status)) && (!_bFilterDisabled))
                      newItem.Visibility = Visibility.Collapsed;
                    else
                      newItem.Visibility = Visibility.Visible;

										// NetworkManager-Menu
										if (IsNetworkManager64Installed)
											newItem.ContextMenu = this.FindResource("NodesContextMenuKey") as ContextMenu;
                  }
                  // Clearing the mark returns later Adds to inserting only e.NewItems[0].
                  _resetQueries.Remove(query.QueryId);
                  item.Tag = groupIP;
                }
                else
                {
                  // Without a pending Reset, only the first new item is built and inserted.
                  IList newItems = e.NewItems;
                  DTObject newTreeItem = newItems[0] as DTObject;
                  TreeViewItem newItemNode = new TreeViewItem();
                  newItemNode.Header = newTreeItem.Values[0];

                  Logger.Instance.Information(Priority.Medium, String.Format("Add({0}) Current-Count: {1}", newTreeItem.Id.ToString(), item.Items.Count.ToString()));

                  NodeItemProperty newNodeIPNode = new NodeItemProperty(newTreeItem.Id
                                                                       , (string) newTreeItem.Values[0]
                                                                       , (int) newTreeItem.Values[1]
                                                                       , (string) newTreeItem.Values[2]
                                                                       , (string) newTreeItem.Values[3]
                                                                       , (int) newTreeItem.Values[4]
                                                                       , newItemNode
                                                                       , newTreeItem);

                  newItemNode.Tag = newNodeIPNode;
                  newItemNode.PreviewMouseDown += new MouseButtonEventHandler(nodeItem_MouseDown);
                  newItemNode.Selected += new RoutedEventHandler(nodeItem_Selected);
                  newItemNode.MouseDoubleClick += new MouseButtonEventHandler(nodeItem_MouseDoubleClick);

                  if (newTreeItem.Values[3] != null && !newTreeItem.Values[3].Equals(""))
                    newItemNode.DataContext = MainService.Instance.GetImage(new ImageKey((string) newTreeItem.Values[3], 16));

                  if (newTreeItem.Index >= item.Items.Count)
                    item.Items.Add(newItemNode);
                  else
                    item.Items.Insert(newTreeItem.Index, newItemNode);

                  // filter
                  if ((_alFilterSeverityIDs.Contains(newNodeIPNode.Status)) && (!_bFilterDisabled))
                    newItemNode.Visibility = Visibility.Collapsed;
                  else
                    newItemNode.Visibility = Visibility.Visible;

									// NetworkManager-Menu
									if (IsNetworkManager64Installed)
										newItemNode.ContextMenu = this.FindResource("NodesContextMenuKey") as ContextMenu;

                }
              }
            break;
          case NotifyCollectionChangedAction.Move:
            // Move indexes count node children only, so nodeChildPosition turns them into
            // positions in Items, which may also hold subgroups.
            Logger.Instance.Information(Priority.Medium, String.Format("Move({0}, {1}) Current-Count: {2}", e.OldStartingIndex.ToString(), e.NewStartingIndex.ToString(), item.Items.Count.ToString()));
            // Example: Items holds [G, N0, N1, N2] and the move is from 0 to 2. oldPosition is 1,
            // removal leaves [G, N1, N2], nodeChildPosition finds no third node and returns 3, so
            // N0 is appended: [G, N1, N2, N0].
            int oldPosition = nodeChildPosition(item.Items, e.OldStartingIndex);
            TreeViewItem movingItem = (item.Items[oldPosition] as TreeViewItem);
            movingItem.IsSelected = false; // we have to unselect moving item
            item.Items.RemoveAt(oldPosition);
            // The new position is computed after the removal, against the shortened list.
            int newPosition = nodeChildPosition(item.Items, e.NewStartingIndex);
            if (newPosition >= item.Items.Count)
              item.Items.Add(movingItem);
            else
              item.Items.Insert(newPosition, movingItem);
            break;
          // Only the first new item is used; its Index, a node index, is turned into a position
          // among the parent's Items.
          case NotifyCollectionChangedAction.Replace:
            IList replaceItems = e.NewItems;
            DTObject replaceItem = replaceItems[0] as DTObject;
            int index = nodeChildPosition(item.Items, replaceItem.Index);

            Logger.Instance.Information(Priority.Medium, String.Format("Replace({0}) Current-Count: {1}", index.ToString(), item.Items.Count.ToString()));

            TreeViewItem replaceItemTreeViewItem = (item.Items[index] as TreeViewItem);

            // The selection is dropped before the item is swapped out, so the replaced item does
            // not stay selected.
            if (replaceItemTreeViewItem.IsSelected)
              replaceItemTreeViewItem.IsSelected = false;

            // The existing property object is updated in place and reused by the new TreeViewItem.
            // The new item has no children and no placeholder.
            NodeItemProperty replaceIP = replaceItemTreeViewItem.Tag as NodeItemProperty;
            replaceIP.Title = (string) replaceItem.Values[0];
            replaceIP.Class = (int) replaceItem.Values[1];
            replaceIP.ClassAsString = (string) replaceItem.Values[2];
            replaceIP.Icon = (string) replaceItem.Values[3];
            replaceIP.Status = (int) replaceItem.Values[4];

            TreeViewItem newReplaceItem = new TreeViewItem();
            newReplaceItem.Header = replaceIP.Title;
            newReplaceItem.Tag = replaceIP;
            newReplaceItem.PreviewMouseDown += new MouseButtonEventHandler(nodeItem_MouseDown);
            newReplaceItem.Selected += new RoutedEventHandler(nodeItem_Selected);
            newReplaceItem.MouseDoubleClick += new MouseButtonEventHandler(nodeItem_MouseDoubleClick);

            if ((replaceIP.Icon != null) && (!replaceIP.Icon.Equals("")))
              newReplaceItem.DataContext = MainService.Instance.GetImage(new ImageKey(replaceIP.Icon, 16));

            // Assigning by index replaces the old TreeViewItem at the same position.
            item.Items[index] = newReplaceItem;

            // filter
            if ((_alFilterSeverityIDs.Contains(replaceIP.Status)) && (!_bFilterDisabled))
              newReplaceItem.Visibility = Visibility.Collapsed;
            else
              newReplaceItem.Visibility = Visibility.Visible;

						// The context menu is attached only when IsNetworkManager64Installed is
						// true, which reads the registry on each access.
						if (IsNetworkManager64Installed)
							newReplaceItem.ContextMenu = this.FindResource("NodesContextMenuKey") as ContextMenu;
            break;
          case NotifyCollectionChangedAction.Remove:
              // Removes are acted on only at full progress, like Adds.
              if (query.Progress >= 100)
              {
                IList oldItems = e.OldItems;
                DTObject oldTreeItem = oldItems[0] as DTObject;
                Logger.Instance.Information(Priority.Medium, String.Format("Remove({0}) Current-Count: {1}", oldTreeItem.Index.ToString(), item.Items.Count.ToString()));
                removeItem(_tvNodeTree.Items, oldTreeItem);
              }
            break;
        }
      }
      catch(Exception ex)
      {
        // The event arguments are logged before the exception so the failing change can be traced.
        Logger.Instance.Information(Priority.Medium, String.Format("NotifyCollectionChangedEventArgs: {0}", e.ToString()));
        Logger.Instance.Exception(ex);
      }
    }

    /// <summary>
    /// Loaded-Event of TreeView
    /// </summary>
    private void TreeView_Loaded(object sender, RoutedEventArgs e)
    {
    }

    /// <summary>
    /// Expanded-Event of TreeViewItem
    /// </summary>
    private void TreeViewItemExpanded(object sender, RoutedEventArgs e)
    {
      // OriginalSource is the item actually expanded; the event bubbles, so sender is always the
      // TreeView.
      TreeViewItem item = e.OriginalSource as TreeViewItem;

      if (item != null)
      {
        // An item with no children at all, not even the placeholder, starts no queries.
        if (item.Items.Count == 0) return;

        // A lone placeholder is cleared before the queries fill in the real children.
        if ((item.Items.Count == 1) && (item.Items[0] == _myDummyNode))
        {
          item.Items.Clear();
        }

        GroupItemProperty itemProperty = item.Tag as GroupItemProperty;

        // groups
        ObjectQuery gQuery = itemProperty.GroupQuery;
        // The first expansion creates the subgroup query and registers it with this item; later
        // expansions only call the parameterless Subscribe on the query stored in the item's
        // property object.
        if (gQuery == null)
        {
          _tempTreeViewItem = item;

          // The query must be in _queryDictionary before Subscribe, because
          // groupQuery_CollectionChanged finds the parent item through this entry.
          gQuery = new ObjectQuery(this);
          _queryDictionary.Add(gQuery.QueryId, item);

          gQuery.ProblemOccured += new EventHandler<ObjectQueryProblemEventArgs>(groupQuery_ProblemOccured);
          gQuery.SessionCreated += new EventHandler<SessionCreatedEventArgs>(groupQuery_SessionCreated);
          gQuery.SessionClosed += new EventHandler<SessionClosedEventArgs>(groupQuery_SessionClosed);
          gQuery.CollectionChanged += new NotifyCollectionChangedEventHandler(groupQuery_CollectionChanged);
          gQuery.ProgressChanged += new EventHandler<ObjectQueryProgressChangedEventArgs>(query_ProgressChanged);


          // The query is stored on the property object so that later expansions and
          // TreeViewItemCollapsed find it.
          itemProperty.GroupQuery = gQuery;
          item.Tag = itemProperty;

					int objID = itemProperty.Id;

					// The equality parameter is this group's Id, so the query returns subgroups of
					// this group.
					List<CFStmt> conditionFormula = new List<CFStmt>
					{
						new CFStmt { Method = CFMethod.Predicate, Params = new List<object> { 1589 } },
						new CFStmt { Method = CFMethod.Predicate_eq, Params = new List<object> { objID } }
					};
					List<GFStmt> graphFormula = new List<GFStmt>
					{
						new GFStmt { Method = GFMethod.Props, Params = new List<object> { 16, 1589, 1538 } },
						new GFStmt { Method = GFMethod.AddToSortlist, Params = new List<object> { 16, 1 } }
					};

					gQuery.Subscribe("SharedBufferServerGroupTree", graphFormula, conditionFormula);
        }
        else
        {
          // Re-subscribing an existing query is expected to produce a Reset and a new complete
          // Add, which rebuild the children.
          gQuery.Subscribe();
        }

        // nodes
        ObjectQuery nQuery = itemProperty.NodeQuery;
        // Node query, set up like the subgroup query but with its own buffer, properties and
        // condition formula.
        if (nQuery == null)
        {
          _tempTreeViewItem = item;

          nQuery = new ObjectQuery(this);
          // Registration before Subscribe lets nodeQuery_CollectionChanged find this item.
          _queryDictionary.Add(nQuery.QueryId, item);

          nQuery.ProblemOccured += new EventHandler<ObjectQueryProblemEventArgs>(nodeQuery_ProblemOccured);
          nQuery.SessionCreated += new EventHandler<SessionCreatedEventArgs>(nodeQuery_SessionCreated);
          nQuery.SessionClosed += new EventHandler<SessionClosedEventArgs>(nodeQuery_SessionClosed);
          nQuery.CollectionChanged += new NotifyCollectionChangedEventHandler(nodeQuery_CollectionChanged);
          nQuery.ProgressChanged += new EventHandler<ObjectQueryProgressChangedEventArgs>(query_ProgressChanged);

          itemProperty.NodeQuery = nQuery;
          item.Tag = itemProperty;

					int objID = itemProperty.Id;

					// The equality parameter is again this group's Id; the predicate and the
					// property list differ from the subgroup query's.
					List<CFStmt> conditionFormula = new List<CFStmt>
					{
						new CFStmt { Method = CFMethod.Predicate, Params = new List<object> { 36910 } },
						new CFStmt { Method = CFMethod.Predicate_eq, Params = new List<object> { objID } }
					};
					List<GFStmt> graphFormula = new List<GFStmt>
					{
						new GFStmt { Method = GFMethod.Props, Params = new List<object> { 1330, 1537, 36869, 36870, 1541 } },
						new GFStmt { Method = GFMethod.AddToSortlist, Params = new List<object> { 1330, 1 } }
					};

					nQuery.Subscribe("SharedBufferServerNode", graphFormula, conditionFormula);
        }
        else
        {
          // An existing node query is only re-subscribed.
          nQuery.Subscribe();
        }
      }
    }

    /// <summary>
    /// Collapsed-Event of TreeViewItem
    /// </summary>
    private void TreeViewItemCollapsed(object sender, RoutedEventArgs e)
    {
      // Collapsing unsubscribes the collapsed item's queries and those of every expanded
      // descendant; the items remain in the tree.
      TreeViewItem item = e.OriginalSource as TreeViewItem;

      // The list starts with the collapsed item itself, followed by its expanded descendants in
      // depth-first order.
      ArrayList expItems = new ArrayList();
      expItems.Add(item);
      getExpandedItems(item.Items, expItems);

      // Walking backwards unsubscribes the deepest items first and the collapsed item last. Items
      // without a group property are skipped.
      for (int j = expItems.Count - 1; j >= 0; j--)
      {
        TreeViewItem expItem = expItems[j] as TreeViewItem;

        GroupItemProperty iExpP = expItem.Tag as GroupItemProperty;

		  if (iExpP != null)
		  {
			  if (iExpP.GroupQuery != null)
				  iExpP.GroupQuery.Unsubscribe();
			  if (iExpP.NodeQuery != null)
				  iExpP.NodeQuery.Unsubscribe();
		  }
      }
    }

    /// <summary>
    /// Selected-Event of TreeViewItem for Nodes
    /// </summary>
    private void nodeItem_Selected(object sender, RoutedEventArgs e)
    {
			// first send unselect-event for groups
			GroupSelectionChangedEventArgs unselEvent = new GroupSelectionChangedEventArgs(null);
			// Listeners get a group selection of null first, then the node selection with the
			// node's object and its parent group's object.
			GroupSelectionChanged.Invoke(this, unselEvent);

      TreeViewItem item = sender as TreeViewItem;
      NodeItemProperty itemPropertyNode = item.Tag as NodeItemProperty;
      // The parent item is taken as the node's group, since nodes are only created as children of
      // group items.
      TreeViewItem itemG = item.Parent as TreeViewItem;
      GroupItemProperty itemPropertyGroup = itemG.Tag as GroupItemProperty;

      NodeSelectionChangedEventArgs selEvent = new NodeSelectionChangedEventArgs(itemPropertyNode.Object, itemPropertyGroup.Object);
      NodeSelectionChanged.Invoke(this, selEvent);
      // Selected bubbles to ancestor items; marking it handled keeps the parent group's
      // groupItem_Selected from raising a group selection.
      e.Handled = true;
    }

    /// <summary>
    /// MouseDoubleClick-Event of TreeViewItem for Nodes
    /// </summary>
    private void nodeItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
		
      TreeViewItem item = sender as TreeViewItem;
      // MouseDoubleClick is raised on each ancestor item too; only the selected item goes on, so
      // one event is raised per double click.
      if (item != _tvNodeTree.SelectedItem) return;
      NodeItemProperty itemPropertyNode = item.Tag as NodeItemProperty;
      TreeViewItem itemG = item.Parent as TreeViewItem;
      GroupItemProperty itemPropertyGroup = itemG.Tag as GroupItemProperty;

      NodeDoubleClickedEventArgs dblClickEvent = new NodeDoubleClickedEventArgs(itemPropertyNode.Object, itemPropertyGroup.Object);
      NodeDoubleClicked.Invoke(this, dblClickEvent);
    }

    /// <summary>
    /// Selected-Event of TreeViewItem for Groups
    /// </summary>
    private void groupItem_Selected(object sender, RoutedEventArgs e)
    {
			// first send unselect-event for nodes
			NodeSelectionChangedEventArgs unselEvent = new NodeSelectionChangedEventArgs(null, null);
			// Listeners get a node selection of null first, so a node chosen before is cleared.
			NodeSelectionChanged.Invoke(this, unselEvent);

      TreeViewItem item = sender as TreeViewItem;
      GroupItemProperty itemProperty = item.Tag as GroupItemProperty;
      

      GroupSelectionChangedEventArgs selEvent = new GroupSelectionChangedEventArgs(itemProperty.Object);
      GroupSelectionChanged.Invoke(this, selEvent);
      // Handled stops outer group items from also reporting themselves as selected.
      e.Handled = true;
    }

    /// <summary>
    /// MouseDoubleClick-Event of TreeViewItem for Groups
    /// </summary>
    private void groupItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      TreeViewItem item = sender as TreeViewItem;
      // Ignores the double click as it reaches ancestor items, which are not the selected item.
      if (item != _tvNodeTree.SelectedItem) return;
      GroupItemProperty itemProperty = item.Tag as GroupItemProperty;

      GroupDoubleClickedEventArgs dblClickEvent = new GroupDoubleClickedEventArgs(itemProperty.Object);
      GroupDoubleClicked.Invoke(this, dblClickEvent);
    }

		/// <summary>
		/// PreviewMouseDown-Event of TreeViewItem for Nodes, starts dragging the node
		/// </summary>
    private void nodeItem_MouseDown(object sender, MouseButtonEventArgs e)
    {
      // A left press starts a drag whose data is the node's DTObject, keyed by its type, so drop
      // targets can ask for it with typeof(DTObject).
      if (e.LeftButton == MouseButtonState.Pressed)
      {
        TreeViewItem item = sender as TreeViewItem;
        if (item == null) return;

        NodeItemProperty itemProperty = item.Tag as NodeItemProperty;
        if (itemProperty == null) return;

        DTObject tItem = itemProperty.Object;
				DataObject dragData = new DataObject(typeof(DTObject), tItem);

				// DoDragDrop returns only when the drag operation has ended.
				DragDrop.DoDragDrop(item, dragData, DragDropEffects.Copy);

      }
      else if (e.RightButton == MouseButtonState.Pressed)
      {
        // A right press selects the node, so the context menu commands act on it.
        TreeViewItem item = sender as TreeViewItem;
        if (item != null) item.IsSelected = true;
      }
    }

    /// <summary>
    /// EventHandler for Loaded-Event of Led
    /// </summary>
    private void SeverityLED_Loaded(object sender, RoutedEventArgs e)
    {
      // The LED sits in the item template, so its TemplatedParent is the TreeViewItem it belongs
      // to.
      Led led = sender as Led;
      TreeViewItem item = led.TemplatedParent as TreeViewItem;

      // check if this is a group
      GroupItemProperty groupIP = item.Tag as GroupItemProperty;
      // Group items never show an LED.
      if (groupIP != null)
      {
        led.Visibility = Visibility.Collapsed;
        return;
      }

      // if not we have a node
      NodeItemProperty nodeIP = item.Tag as NodeItemProperty;
      // Node items show their status colour. Any other Tag leaves the LED's visibility unchanged.
      if (nodeIP != null)
      {
        setItemSeverity(led, nodeIP.Status);
        led.Visibility = Visibility.Visible;
        return;
      }
    }

    #region events
    /// <summary>
    /// Expanded-Event of expander
    /// </summary>
    private void _exFilter_Expanded(object sender, RoutedEventArgs e)
    {
      // The header is "Filter" while the expander is open and a prompt while it is closed.
      Expander exp = sender as Expander;
      if (exp.IsExpanded)
        exp.Header = "Filter";
    }

    /// <summary>
    /// Collapsed-Event of expander
    /// </summary>
    private void _exFilter_Collapsed(object sender, RoutedEventArgs e)
    {
	    Expander exp = sender as Expander;
			if ( !exp.IsExpanded )
				exp.Header = "Click to chose a filter...";
    }

		/// <summary>
		/// event listener for user resize event for the filter control
		/// </summary>
		private void _exFilter_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// get height of grid
			double gridHeight = _gridNodeTree.ActualHeight;
			double exNewHeight = e.NewSize.Height;
			// An expander taller than the grid is ignored, since the tree's height would become
			// negative; otherwise the tree gets exactly the remaining height.
			if (gridHeight < exNewHeight) 
				return;

			// set max height, to ensure that treeview isnt greater than grid
			_tvNodeTree.MaxHeight = gridHeight - exNewHeight;
			_tvNodeTree.Height = gridHeight - exNewHeight;
		}
    #endregion

		/// <summary>
		/// Event listener for left mouse down event on the show button.
		/// </summary>
		private void _showButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Shows the filter dialog created in the constructor, which is reused rather than
			// recreated.
			_oFilterDialog.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// Event listener for left mouse down event on the severity indicator leds.
		/// </summary>
		/// <param name="sender">LED</param>
		/// <remarks>unused e parameter</remarks>
		private void _led_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// The LED is toggled first, so its Tag below already holds the new state.
			Led led = sender as Led;
			toggleSevLED(led);

			// Names not listed leave the filter untouched and, because of the return, skip the
			// update below.
			int sev = Severity.NORMAL;
			switch(led.Name)
			{
				case "_ledNormal":
					sev = Severity.NORMAL;
					break;
				case "_ledHarmless":
					sev = Severity.HARMLESS;
					break;
				case "_ledWarning":
					sev = Severity.WARNING;
					break;
				case "_ledMinor":
					sev = Severity.MINOR;
					break;
				case "_ledCritical":
					sev = Severity.CRITICAL;
					break;
				case "_ledFatal":
					sev = Severity.FATAL;
					break;
				case "_ledNone":
					sev = Severity.NONE;
					break;
				default:
					return;
			}

			// An LED now "on" means that severity is shown again and leaves the filtered list; an
			// LED now "out" adds it, with no duplicates. Empty group and severity lists then send
			// the filter-off event; otherwise the filter-on event is sent. Finally every node's
			// visibility is recomputed.
			if ((led.Tag as string) == "on")
			{
				// led now on, remove severity from list of filtered severities
				if (_alFilterSeverityIDs.Contains(sev))
					_alFilterSeverityIDs.Remove(sev);
			}
			else
			{
				// led now out, add severity to list of filtered severities
				if (!_alFilterSeverityIDs.Contains(sev))
					_alFilterSeverityIDs.Add(sev);
			}

			// disable complete filter, if filter is empty
			if (_alFilterGroupIDs.Count == 0 && _alFilterSeverityIDs.Count == 0)
				_nodeTreeFilterEvents.sendFilterOffEvent();
			else
				_nodeTreeFilterEvents.sendFilterOnEvent();

			// update tree items
			updateTreeNodeItemsVisibility(_tvNodeTree.Items);
		}

		/// <summary>
		/// Event listener for chosen-filter event.
		/// </summary>
		/// <param name="sender">NodeTreeFilterEvents</param>
		/// <param name="e">ChooseFilterEventArgs</param>
		private void _nodeTreeFilterEvents_Chosen(object sender, ChooseFilterEventArgs e)
		{
			// The group list is replaced and applied first. setSevLEDs runs before the severity
			// list is replaced, then node visibility is recomputed against the new list.
			_alFilterGroupIDs = e.ChosenGroupFilter;
			updateTreeGroupItemsVisibility(_tvNodeTree.Items);
			// The LEDs are set from the chosen list so they match the filter.
			setSevLEDs(e.ChosenSeverityFilter);
			_alFilterSeverityIDs = e.ChosenSeverityFilter;

			// then set visibility of node items
			updateTreeNodeItemsVisibility(_tvNodeTree.Items);

			// disable complete filter, if filter is empty
			if (_alFilterGroupIDs.Count == 0 && _alFilterSeverityIDs.Count == 0)
				_nodeTreeFilterEvents.sendFilterOffEvent();
			else
				_nodeTreeFilterEvents.sendFilterOnEvent();
		}

		/// <summary>
		/// Toggles the tag of the specified led and changes its opacity.
		/// </summary>
		/// <param name="led">Led to change values</param>
		private void toggleSevLED(Led led)
		{
			// Switches the Tag between "on" and "out", dims or restores the LED, and tells the
			// filter dialog the LED's new state, so both views agree.
			if (led.Tag.Equals("on"))
			{
				led.Tag = "out";
				led.LedBackground.Opacity = 0.1;
				led.LedForeground.Opacity = 0.2;
				_oFilterDialog.ChangeSeverityStatus(led.Name, false);
			}
			else
			{
				led.Tag = "on";
				led.LedBackground.Opacity = 1.0;
				led.LedForeground.Opacity = 1.0;
				_oFilterDialog.ChangeSeverityStatus(led.Name, true);
			}
		}

		/// <summary>
		/// Sets the severity leds according to the given arraylist.
		/// </summary>
		/// <param name="al">ArrayList with filtered severities</param>
		private void setSevLEDs(ArrayList al)
		{
			// Each LED is set to the opposite of the target state and then toggled, which also
			// updates opacity and the dialog. Example: with NORMAL in the list, Tag becomes "on",
			// the toggle turns it "out" and dims it, so the filtered severity shows as off.
			if (al.Contains(Severity.NORMAL))
				_ledNormal.Tag = "on";
			else
				_ledNormal.Tag = "out";
			toggleSevLED(_ledNormal);

			if (al.Contains(Severity.HARMLESS))
				_ledHarmless.Tag = "on";
			else
				_ledHarmless.Tag = "out";
			toggleSevLED(_ledHarmless);

			if (al.Contains(Severity.WARNING))
				_ledWarning.Tag = "on";
			else
				_ledWarning.Tag = "out";
			toggleSevLED(_ledWarning);

			if (al.Contains(Severity.MINOR))
				_ledMinor.Tag = "on";
			else
				_ledMinor.Tag = "out";
			toggleSevLED(_ledMinor);

			if (al.Contains(Severity.CRITICAL))
				_ledCritical.Tag = "on";
			else
				_ledCritical.Tag = "out";
			toggleSevLED(_ledCritical);

			if (al.Contains(Severity.FATAL))
				_ledFatal.Tag = "on";
			else
				_ledFatal.Tag = "out";
			toggleSevLED(_ledFatal);

			if (al.Contains(Severity.NONE))
				_ledNone.Tag = "on";
			else
				_ledNone.Tag = "out";
			toggleSevLED(_ledNone);
		}

		/// <summary>
		/// Updates visibility of tree groups according to the current filters.
		/// </summary>
		/// <param name="items">TreeViewItems</param>
		private void updateTreeGroupItemsVisibility(ItemCollection items)
		{
      // Null entries, which are the placeholder children, are skipped by the null check.
      foreach (TreeViewItem titem in items)
			{
		    // Only group items change visibility here; nodes are handled by
		    // updateTreeNodeItemsVisibility.
		    if(titem != null)
		    {
					GroupItemProperty ip = titem.Tag as GroupItemProperty;
					if (ip != null)
					{
						if (_alFilterGroupIDs.Contains(ip.Id))
							titem.Visibility = Visibility.Collapsed;
						else
							titem.Visibility = Visibility.Visible;
					}
					// The recursion covers the whole loaded tree, including children of collapsed
					// items.
					updateTreeGroupItemsVisibility(titem.Items);
		    }
			}
		}

		/// <summary>
		/// Updates visibility of tree nodes according to the current filters.
		/// </summary>
		/// <param name="items">TreeViewItems</param>
		private void updateTreeNodeItemsVisibility(ItemCollection items)
		{
      // Mirror of updateTreeGroupItemsVisibility for nodes, matching each node's Status against
      // _alFilterSeverityIDs.
      foreach (TreeViewItem titem in items)
			{
				if(titem != null)
				{
					NodeItemProperty ip = titem.Tag as NodeItemProperty;
					if (ip != null)
					{
						if (_alFilterSeverityIDs.Contains(ip.Status))
							titem.Visibility = Visibility.Collapsed;
						else
							titem.Visibility = Visibility.Visible;
					}
					// Descends through every loaded item so nodes at any depth are reached.
					updateTreeNodeItemsVisibility(titem.Items);
				}
			}
		}

		/// <summary>
		/// EventListener for Click-Event on := disable complete filter.
		/// </summary>
		/// <param name="sender">CheckBox</param>
		private void _cbDisableAllFilter_Click(object sender, RoutedEventArgs e)
		{
			// re-enable filter if checkbox isn't checked
			if (_cbDisableAllFilter.IsChecked != true)
			{
				// IsChecked is a nullable bool, so both unchecked and indeterminate re-enable the
				// filter, and the visibility of every group and node is recomputed.
				_bFilterDisabled = false;
				updateTreeGroupItemsVisibility(_tvNodeTree.Items);
				updateTreeNodeItemsVisibility(_tvNodeTree.Items);
			}
			else 
			{
				// While disabled, all items are shown and new items ignore the filter lists.
				_bFilterDisabled = true;
				showAllItems(_tvNodeTree.Items);
			}
		}

	// private methods
    /// <summary>
    /// Gets an item by a given query
    /// </summary>
    /// <param name="items">ItemCollection to search</param>
    /// <param name="query">ObjectQuery to search for</param>
    private TreeViewItem getItem(ItemCollection items, ObjectQuery query)
    {
      // Returns the group item that owns the given query as its subgroup or node query.
      if (items == null) return null;

      foreach (TreeViewItem item in items)
      {
        if (item != null && item.Tag != null)
        {
          GroupItemProperty iPG = item.Tag as GroupItemProperty;
          if (iPG != null)
          {
            // A match on either the group query or the node query returns the item.
            if (iPG.GroupQuery != null && iPG.GroupQuery.QueryId == query.QueryId)
            {
              return item;
            }
            if (iPG.NodeQuery != null && iPG.NodeQuery.QueryId == query.QueryId)
            {
              return item;
            }
            getItem(item.Items, query);
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Returns the position in items of the node child with the given node query index, or
    /// items.Count if there is none.
    /// </summary>
    private int nodeChildPosition(ItemCollection items, int nodeIndex)
    {
      // Counts only children tagged with NodeItemProperty. Example: with Items [G, N0, N1] and
      // nodeIndex 1, G is skipped, N0 is count 0 and N1 matches at position 2. If nodeIndex is
      // past the last node, Items.Count is returned, which callers treat as append.
      int count = 0;
      for (int i = 0; i < items.Count; i++)
      {
        TreeViewItem child = items[i] as TreeViewItem;
        if (child != null && child.Tag is NodeItemProperty)
        {
          if (count == nodeIndex) return i;
          count++;
        }
      }
      return items.Count;
    }

    /// <summary>
    /// Removes an item from a given ItemCollection
    /// </summary>
    /// <param name="items">ItemCollection from which item should be removed</param>
    /// <param name="obj">DTObject to be removed</param>
    private void removeItem(ItemCollection items, DTObject obj)
    {
      // Searches the tree depth-first for a group or node item whose Id matches the object.
      if (items == null) return;

      // The loop must stop right after items.Remove, because changing the collection would break
      // the running foreach; the return ends only this level, so outer levels go on searching
      // their later items.
      foreach (TreeViewItem item in items)
      {
        if (item != null && item.Tag != null)
        {
          GroupItemProperty groupIP = item.Tag as GroupItemProperty;
          if (groupIP != null && groupIP.Id == obj.Id)
          {
            // Unselecting before removal keeps the removed item from staying selected.
            item.IsSelected = false;
            items.Remove(item);
            return;
          }
          NodeItemProperty nodeIP = item.Tag as NodeItemProperty;
          if (nodeIP != null && nodeIP.Id == obj.Id)
          {
            item.IsSelected = false;
            items.Remove(item);
            return;
          }
          // Every non-matching item's children are searched, so the object is found at any depth.
          removeItem(item.Items, obj);
        }
      }
    }

    /// <summary>
    /// Adds each expanded item below the given collection in depth-first order; subtrees under
    /// collapsed items are not visited.
    /// </summary>
    private void getExpandedItems(ItemCollection items, ArrayList al)
    {
      foreach (TreeViewItem item in items)
      {
        if (item.IsExpanded)
        {
          al.Add(item);
          getExpandedItems(item.Items, al);
        }
      }
    }

    /// <summary>
    /// Clears IsSelected throughout the tree, but does not descend into an item whose only child is
    /// the placeholder.
    /// </summary>
    private void unselectAllItems(ItemCollection items)
    {
      foreach (TreeViewItem item in items)
      {
        if (item != null && item.IsSelected)
        {
          item.IsSelected = false;
        }
        if (item.Items.Count == 1)
        {
          if (item.Items[0] != _myDummyNode) unselectAllItems(item.Items);
        }
        else
        {
          unselectAllItems(item.Items);
        }
      }
    }

    /// <summary>
    /// Gives the tree the grid's height minus the filter expander's height; when the expander is
    /// taller, nothing is changed, so no negative height is set.
    /// </summary>
    private void resizeTree()
    {
      // get height of grid
      double gridHeight = _gridNodeTree.ActualHeight;
      double exHeight = _exFilter.ActualHeight;
      if (gridHeight < exHeight) return;

      // set max height, to ensure that treeview isnt greater than grid
      _tvNodeTree.MaxHeight = gridHeight - exHeight;
      _tvNodeTree.Height = gridHeight - exHeight;
    }

		/// <summary>
		/// Shows all items.
		/// </summary>
		private void showAllItems(ItemCollection items)
		{
      // Sets every loaded item visible at every depth, skipping null placeholder entries.
      foreach (TreeViewItem item in items)
      {
				if (item != null)
				{
					item.Visibility = Visibility.Visible;
					showAllItems(item.Items);
				}
      }
		}

		/// <summary>
		/// Sets severity color for given led and severity
		/// </summary>
		/// <param name="led">Led to change</param>
		/// <param name="severity">Severity</param>
    private void setItemSeverity(Led led, int severity)
    {
      // The gradient stops are looked up by name in the LED's name scope, and both stops get the
      // same colour.
      object objB = led.FindName("SeverityBack");
      GradientStop gradStopBack = objB as GradientStop;
      object objF = led.FindName("SeverityFront");
      GradientStop gradStopFront = objF as GradientStop;

      // A status that matches no severity constant leaves the LED's colours as they are.
      switch (severity)
      {
        case Severity.NORMAL:
          gradStopFront.Color = Severity.ColorNormal.Color;
          gradStopBack.Color = Severity.ColorNormal.Color;
          break;
        case Severity.HARMLESS:
		      gradStopFront.Color = Severity.ColorHarmless.Color;
		      gradStopBack.Color = Severity.ColorHarmless.Color;
          break;
        case Severity.WARNING:
		      gradStopFront.Color = Severity.ColorWarning.Color;
		      gradStopBack.Color = Severity.ColorWarning.Color;
          break;
        case Severity.MINOR:
		      gradStopFront.Color = Severity.ColorMinor.Color;
		      gradStopBack.Color = Severity.ColorMinor.Color;
          break;
        case Severity.CRITICAL:
		      gradStopFront.Color = Severity.ColorCritical.Color;
		      gradStopBack.Color = Severity.ColorCritical.Color;
          break;
        case Severity.FATAL:
		      gradStopFront.Color = Severity.ColorFatal.Color;
		      gradStopBack.Color = Severity.ColorFatal.Color;
          break;
        case Severity.NONE:
          gradStopFront.Color = Severity.ColorNone.Color;
          gradStopBack.Color = Severity.ColorNone.Color;
          break;
      }
    }

		/// <summary>
		/// Checks if NetworkManager version 6.4 is registered in the registry.
		/// </summary>
		/// <returns>true, if version exists in the registry otherwise false.</returns>
		private bool IsNetworkManager64Installed
		{
			// The registry is read on every access. The value must read exactly "6.4"; the
			// standard key path is checked first and then the same path under Wow6432Node, where
			// 32-bit programs' entries appear on 64-bit Windows.
			get
			{
				RegistryKey rkLocalMachine = Registry.LocalMachine;
				RegistryKey rkSub = rkLocalMachine.OpenSubKey(@"SOFTWARE\ZALVAREX\theGuard!\NetworkManager\CurrentVersion", false);
				if (rkSub != null)
				{
					if (rkSub.GetValue("NetworkManagerVersion") != null && rkSub.GetValue("NetworkManagerVersion").ToString() == "6.4")
					{
						return true;
					}
				}

				// Reached when the first key is missing or holds another version.
				rkSub = rkLocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\ZALVAREX\theGuard!\NetworkManager\CurrentVersion", false);
				if (rkSub != null)
				{
					if (rkSub.GetValue("NetworkManagerVersion") != null && rkSub.GetValue("NetworkManagerVersion").ToString() == "6.4")
					{
						return true;
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Access to NetworkManager´s installation dir by checking the registry for its entries.
		/// </summary>
		/// <returns>Bin-Path where NetworkManager is installed. Empty string, it the path could not be retrieved..</returns>
		private string NetworkManagerInstallDir
		{
			// Appends the bin folder to the InstallDir value. If the first key exists but has no
			// InstallDir, the result is empty and the Wow6432Node key is not consulted.
			get
			{
				RegistryKey rkLocalMachine = Registry.LocalMachine;
				RegistryKey rkSub = rkLocalMachine.OpenSubKey(@"SOFTWARE\ZALVAREX\theGuard!\Setup", false);
				if (rkSub != null)
				{
					if (rkSub.GetValue("InstallDir") != null)
						return Path.Combine(rkSub.GetValue("InstallDir").ToString(), "theGuard!\\bin");
					// Empty string signals that no path is known; SendMessage then does nothing.
					return "";
				}
				else
				{
					// The Wow6432Node key is consulted only when the first key is missing.
					rkSub = rkLocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\ZALVAREX\theGuard!\Setup", false);
					if (rkSub != null)
					{
						if (rkSub.GetValue("InstallDir") != null)
							return Path.Combine(rkSub.GetValue("InstallDir").ToString(), "theGuard!\\bin");
						return "";
					}

					return "";
				}
			}
		}

		/// <summary>
		/// Each value is passed as the /m argument to the external program and picks the kind of
		/// locate request.
		/// </summary>
		private enum MessageSendParameter { LOCATE_IN_NODEMGR = 5031, LOCATE_IN_CURRENT_LOG = 5032, LOCATE_IN_HISTORY_LOG = 5033, LOCATE_IN_MAP = 5034 };
		/// <summary>
		/// Executable started from the install directory by SendMessage.
		/// </summary>
		private const string PROC_MESSAGE_SEND = "MsgSendB.exe";

		/// <summary>
		/// Executes a message send process.
		/// </summary>
		private void SendMessage(MessageSendParameter parameter, int nodeId)
		{
			// Nothing is started unless the version check passes and an install directory is
			// found.
			if (!IsNetworkManager64Installed)
				return;

			// Trim means a directory made only of blanks also counts as empty.
			string programPath = NetworkManagerInstallDir.Trim();
			if (programPath == "")
				return;

			try
			{
				// UseShellExecute false runs the file directly, so FileName must be a full path to
				// an executable. The process is started and not waited on.
				Process process = new Process();
				process.StartInfo.UseShellExecute = false;
				process.StartInfo.FileName = Path.Combine(programPath, PROC_MESSAGE_SEND);
				// Example: LOCATE_IN_MAP with node Id 42 gives the arguments "/m 5034 /i 42".
				process.StartInfo.Arguments = String.Format("/m {0} /i {1}", ((int)parameter).ToString(), nodeId.ToString());

				Logger.Instance.Information(Priority.Medium, String.Format("Starting {0} {1} ...", process.StartInfo.FileName, process.StartInfo.Arguments));
				// Any failure to start the process is caught and logged, never passed on to the
				// command handler.
				process.Start();
			}
			catch (Exception e)
			{
				Logger.Instance.Exception(e);
			}
		}

		/// <summary>
		/// Event handler for executed event for command LocateNodeInNodeManager.
		/// </summary>
		private void LocateNodeInNodeManager_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			// Assumes the selected item is a node; the context menu carrying these commands is
			// attached only to nodes, and a right press selects the node first.
			TreeViewItem selectedItem = _tvNodeTree.SelectedItem as TreeViewItem;
			NodeItemProperty nodeItemProperty = selectedItem.Tag as NodeItemProperty;

			SendMessage(MessageSendParameter.LOCATE_IN_NODEMGR, nodeItemProperty.Id);

			e.Handled = true;
		}

		/// <summary>
		/// Event handler for can execute event for command LocateNodeInNodeManager.
		/// </summary>
		private void LocateNodeInNodeManager_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// CanExecute is always true; the version and path checks happen later, inside
			// SendMessage.
			e.CanExecute = true;
		}

		/// <summary>
		/// Event handler for executed event for command LocateNodeInCurrentLog.
		/// </summary>
		private void LocateNodeInCurrentLog_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			TreeViewItem selectedItem = _tvNodeTree.SelectedItem as TreeViewItem;
			NodeItemProperty nodeItemProperty = selectedItem.Tag as NodeItemProperty;

			SendMessage(MessageSendParameter.LOCATE_IN_CURRENT_LOG, nodeItemProperty.Id);

			e.Handled = true;
		}

		/// <summary>
		/// Event handler for can execute event for command LocateNodeInCurrentLog.
		/// </summary>
		private void LocateNodeInCurrentLog_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		/// <summary>
		/// Event handler for executed event for command LocateNodeInHistoryLog.
		/// </summary>
		private void LocateNodeInHistoryLog_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			TreeViewItem selectedItem = _tvNodeTree.SelectedItem as TreeViewItem;
			NodeItemProperty nodeItemProperty = selectedItem.Tag as NodeItemProperty;

			SendMessage(MessageSendParameter.LOCATE_IN_HISTORY_LOG, nodeItemProperty.Id);

			e.Handled = true;
		}

		/// <summary>
		/// Event handler for can execute event for command LocateNodeInHistoryLog.
		/// </summary>
		private void LocateNodeInHistoryLog_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		/// <summary>
		/// Event handler for executed event for command LocateNodeInMap.
		/// </summary>
		private void LocateNodeInMap_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			TreeViewItem selectedItem = _tvNodeTree.SelectedItem as TreeViewItem;
			NodeItemProperty nodeItemProperty = selectedItem.Tag as NodeItemProperty;

			SendMessage(MessageSendParameter.LOCATE_IN_MAP, nodeItemProperty.Id);

			e.Handled = true;
		}

		/// <summary>
		/// Event handler for can execute event for command LocateNodeInMap.
		/// </summary>
		private void LocateNodeInMap_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}
  }
}
