/*
 * Shows a window where the user picks which tree nodes and which severity levels to filter out. On
 * first load a root ObjectQuery subscribes to "SharedBufferServerGroupTree". Each batch of its
 * rows becomes checkable TreeViewItems, and every new item starts its own child query filtered by
 * that item's Id, so the tree fills level by level. Progress events from all child queries feed
 * one shared in-progress set that shows a wait cursor until they finish. Apply gathers the Ids of
 * unchecked nodes and the unchecked severities and hands both to the shared filter events object.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Collections;
using System.Collections.ObjectModel;
using QuaneniaSoftware.Windows.Controls.Docking;
using System.Collections.Specialized;
using QuaneniaSoftware.Windows.Media;
using Zalvarex.ControlCenter.Client.Model;
using Zalvarex.ControlCenter.Client.Model.ObjectQueryServiceReference;
using Zalvarex.ControlCenter.SharedData.Main;
using Zalvarex.ControlCenter.Client.Utility;
using Zalvarex.ControlCenter.Services.Logger;
using System.Resources;
using static Zalvarex.ControlCenter.Client.Utility.Severity;

namespace Zalvarex.ControlCenter.Client.NodeTree
{
	/// <summary>
	/// Interaction logic for FilterDialog.xaml
	/// </summary>
	public partial class FilterDialog : Window
	{
		/// <summary>
		/// Ids of child queries that reported progress below 100 and have not yet reached 100; when
		/// it empties, the tree counts as loaded and the cursor goes back to an arrow.
		/// </summary>
		private Collection<Guid> _queriesInProgress = new Collection<Guid>();
		/// <summary>
		/// Maps each child query's Id to the TreeViewItem whose children it fills. The root query
		/// is never added, so objectQuery_ProgressChanged ignores the root query's own progress.
		/// </summary>
		private Dictionary<Guid, TreeViewItem> _queryDictionary = new Dictionary<Guid, TreeViewItem>();
		private NodeTreeFilterEvents _nodeTreeFilterEvents;

		/// <summary>
		/// Stays non-null after the first load, which together with _bTreeInitialized keeps
		/// Window_Loaded from creating and subscribing a second root query.
		/// </summary>
		private ObjectQuery _filterRootQuery;

		bool _bTreeInitialized;
		/// <summary>
		/// Re-entrancy guard: setting child or parent checkboxes from code can raise Checked again,
		/// and while this is true those nested calls do nothing, so only the outer call propagates.
		/// </summary>
		bool _bCheckEventHandled;
		/// <summary>
		/// Same guard as _bCheckEventHandled, for Unchecked.
		/// </summary>
		bool _bUnCheckEventHandled;
		/// <summary>
		/// Set once every outstanding child query reaches 100; until then resizing of the tree view
		/// is skipped.
		/// </summary>
		bool _bTreeIsLoaded;
		/// <summary>
		/// Set by the first panel resize after loading; showItems_Checked then uses the panel
		/// height instead of the fixed 450.
		/// </summary>
		bool _bFirstHeightChange;
		
		#region

		public FilterDialog(DependencyObject parent)
		{
			InitializeComponent();

			// Owner is set only when the parent has an ancestor Window; otherwise the dialog has
			// no owner.
			Window parentWindow = VisualTreeHelperExtended.GetAncestor(parent, typeof(Window)) as Window;
			if (parentWindow != null)
				this.Owner = parentWindow;

			 
			_bTreeInitialized = false;
			_bTreeIsLoaded = false;
			_bFirstHeightChange = false;
			_bCheckEventHandled = false;
			_bUnCheckEventHandled = false;

			 this._nodeTreeFilterEvents = NodeTreeFilterEventController.FilterEvents;

			// Defaults: all items checked, all expanded, and the show-all view chosen.
			_cbCheckAllBox.IsChecked = true;
			_cbToggleItems.IsChecked = true;
			_rbShowAll.IsChecked = true;

			
			// Each severity LED gets both its back and front colour from the matching Severity
			// colour.
			_ledNormalBack.Color = Zalvarex.ControlCenter.Client.Utility.Severity.ColorNormal.Color;
			_ledNormalFront.Color = Zalvarex.ControlCenter.Client.Utility.Severity.ColorNormal.Color;
			_ledHarmlessBack.Color = Zalvarex.ControlCenter.Client.Utility.Severity.ColorHarmless.Color;
			_ledHarmlessFront.Color = Zalvarex.ControlCenter.Client.Utility.Severity.ColorHarmless.Color;
			_ledWarningBack.Color = Zalvarex.ControlCenter.Client.Utility.Severity.ColorWarning.Color;
			_ledWarningFront.Color = Zalvarex.ControlCenter.Client.Utility.Severity.ColorWarning.Color;
			_ledMinorBack.Color = Zalvarex.ControlCenter.Client.Utility.Severity.ColorMinor.Color;
			_ledMinorFront.Color = Zalvarex.ControlCenter.Client.Utility.Severity.ColorMinor.Color;
			_ledCriticalBack.Color = Zalvarex.ControlCenter.Client.Utility.Severity.ColorCritical.Color;
			_ledCriticalFront.Color = Zalvarex.ControlCenter.Client.Utility.Severity.ColorCritical.Color;
			_ledFatalBack.Color = Zalvarex.ControlCenter.Client.Utility.Severity.ColorFatal.Color;
			_ledFatalFront.Color = Zalvarex.ControlCenter.Client.Utility.Severity.ColorFatal.Color;
			_ledNoneBack.Color = Zalvarex.ControlCenter.Client.Utility.Severity.ColorNone.Color;
			_ledNoneFront.Color = Zalvarex.ControlCenter.Client.Utility.Severity.ColorNone.Color;
		}

		#endregion

		#region Init

		/// <summary>
		/// Closing is cancelled and the window only hidden, so the same instance keeps its loaded
		/// tree, check states and subscribed queries when shown again.
		/// </summary>
		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.Visibility = Visibility.Hidden;
			e.Cancel = true;
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			if (_bTreeInitialized)
			{
				return;
			}

			if (_filterRootQuery != null)
				return;

			_filterRootQuery = new ObjectQuery(this);
			_filterRootQuery.ProblemOccured += new EventHandler<ObjectQueryProblemEventArgs>(objectQuery_ProblemOccured);
			_filterRootQuery.SessionCreated += new EventHandler<SessionCreatedEventArgs>(objectQuery_SessionCreated);
			_filterRootQuery.SessionClosed += new EventHandler<SessionClosedEventArgs>(objectQuery_SessionClosed);
			_filterRootQuery.CollectionChanged += new NotifyCollectionChangedEventHandler(filterRootQuery_CollectionChanged);
			_filterRootQuery.ProgressChanged += new EventHandler<ObjectQueryProgressChangedEventArgs>(objectQuery_ProgressChanged);

			// The root filter compares the predicate with 0. startChildQuery uses the same
			// statements with a parent item's Id in place of 0.
			List<CFStmt> CF_Filter = new List<CFStmt>{
				new CFStmt{
					Method = CFMethod.Predicate, 
					Params = new List<object>{1589}},
				new CFStmt{
					Method = CFMethod.Predicate_eq,
					Params = new List<object>{0}}
			};

			// Rows from this query are read later as Values[0] string header, Values[1] int and
			// Values[2] string image key.
			List<GFStmt> GF_TYPE = new List<GFStmt>{
				new GFStmt{
					Method = GFMethod.Props,
					Params = new List<object>{16, 1589, 1538}
				},
				new GFStmt{
					Method = GFMethod.AddToSortlist,
					Params = new List<object>{16, 1}
				}
			};

			_filterRootQuery.Subscribe("SharedBufferServerGroupTree", GF_TYPE, CF_Filter);

			_bTreeInitialized = true;
		}

		/// <summary>
		/// Once the tree is loaded, the tree view follows the panel height minus 150; for example,
		/// a 600 high panel gives a 450 high tree. Resizes before loading are ignored.
		/// </summary>
		private void StackPanel_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			if (_bTreeIsLoaded)
			{
				StackPanel _mp = sender as StackPanel;
				double dHeight = _mp.ActualHeight;
				_tvFilterObjects.MaxHeight = dHeight - 150;
				_tvFilterObjects.Height = dHeight - 150;
				_bFirstHeightChange = true;
			}
		}

		#region query

		/// <summary>
		/// Trace: children A and B report 50, so the set becomes {A,B} with a wait cursor. A
		/// reaches 100, leaving {B}. B reaches 100, the set is empty, and the tree is marked
		/// loaded. A query that jumps straight to 100 without a lower report was never added, so it
		/// changes nothing.
		/// </summary>
		private void objectQuery_ProgressChanged(object sender, ObjectQueryProgressChangedEventArgs e)
		{
			ObjectQuery query = sender as ObjectQuery;
			if (_queryDictionary.ContainsKey(query.QueryId))
			{
				if (e.Progress >= 100)
				{
					if (_queriesInProgress.Contains(e.QueryId))
					{
						_queriesInProgress.Remove(e.QueryId);

						if (_queriesInProgress.Count == 0)
						{
							_tvFilterObjects.Cursor = Cursors.Arrow;
							_bTreeIsLoaded = true;
						}
					}
				}
				else if (!_queriesInProgress.Contains(e.QueryId))
				{
					_queriesInProgress.Add(e.QueryId);
					_tvFilterObjects.Cursor = Cursors.Wait;
				}
			}
		}

		private void objectQuery_SessionClosed(object sender, SessionClosedEventArgs e)
		{
		}

		/// <summary>
		/// Shared by the root and child queries, but it only resubscribes the root query, and only
		/// when that query is not subscribed.
		/// </summary>
		private void objectQuery_SessionCreated(object sender, SessionCreatedEventArgs e)
		{
			if (_filterRootQuery != null && !_filterRootQuery.IsSubscribed)
				_filterRootQuery.Subscribe();
		}

		/// <summary>
		/// Problems are only logged: warnings at low priority, everything else as an error.
		/// </summary>
		private void objectQuery_ProblemOccured(object sender, ObjectQueryProblemEventArgs e)
		{
			if (e.Problem.IsWarning)
				Logger.Instance.Warning(Priority.Low, e.Problem.Message);
			else
				Logger.Instance.Error(e.Problem.Message);
		}

		private void filterRootQuery_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			ObjectQuery query = sender as ObjectQuery;

			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Reset:
					// Removes all nodes depend of the root element
					if (_tvFilterObjects == null || _tvFilterObjects.Items == null)
						break;

					// Selection is cleared before the items are removed from the tree.
					unselectAllItems(_tvFilterObjects.Items);
					_tvFilterObjects.Items.Clear();
					break;
				case NotifyCollectionChangedAction.Add:
					// Checks if Query is ready
					if (_filterRootQuery.Progress < 100)
						break;


					ArrayList childQueryList = new ArrayList();

					foreach (DTObject dataObject in _filterRootQuery)
					{
						// Only the root level is checked for an item with the same Id, so repeated
						// Add events do not duplicate top-level items.
						if (containsItem(_tvFilterObjects.Items, dataObject))
							continue;

						TreeViewItem ti = new TreeViewItem();
						ti.Header = dataObject.Values[0];

						
						// The tag keeps the row's Id, header, int value, image key, the owning
						// query, the item and the row itself; new items start checked.
						FilterTreeItemProperty filterItemProp = new FilterTreeItemProperty(dataObject.Id, (string)dataObject.Values[0], (int)dataObject.Values[1],
														(string)dataObject.Values[2], query, ti, dataObject);
						filterItemProp.CheckState = true;

						ti.Tag = filterItemProp;                        
						ti.IsExpanded = true;

						// Items whose image key is null or empty get no image in their
						// DataContext.
						if ((string)dataObject.Values[2] != null && !dataObject.Values[2].Equals(""))
						    ti.DataContext = Zalvarex.ControlCenter.Client.Model.MainService.Instance.GetImage(new ImageKey((string)dataObject.Values[2], 16));

						childQueryList.Add(ti);
						_tvFilterObjects.Items.Add(ti);
                        
					}


					// Child queries are started only after every new item of this batch is in the
					// tree.
					foreach (TreeViewItem ti in childQueryList)
						startChildQuery(ti);

					break;
				case NotifyCollectionChangedAction.Remove:
					IList tempListOld = e.OldItems;
					// Only the first old item is handled, and it is searched for across the whole
					// tree from the root.
					DTObject dataObjectOld = tempListOld[0] as DTObject;
					removeItem(_tvFilterObjects.Items, dataObjectOld);
					break;
			}
		}

		/// <summary>
		/// Works like filterRootQuery_CollectionChanged, except that new rows become children of
		/// the item mapped to the sending query in _queryDictionary.
		/// </summary>
		private void childQuery_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			ObjectQuery query = sender as ObjectQuery;
			TreeViewItem tviTempItem = null;

			_queryDictionary.TryGetValue(query.QueryId, out tviTempItem);

			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Reset:
					// Removes all nodes depend of the root element
					if (tviTempItem == null || tviTempItem.Items == null)
						break;

					// Selection is cleared across the whole tree, but only this item's children
					// are removed.
					unselectAllItems(_tvFilterObjects.Items);
					tviTempItem.Items.Clear();
					break;
				case NotifyCollectionChangedAction.Add:
					// Checks if Query is ready
					if (query.Progress < 100)
						break;


					ArrayList childQueryList = new ArrayList();

					foreach (DTObject dataObject in query)
					{
						if (containsItem(tviTempItem.Items, dataObject))
							continue;

						TreeViewItem ti = new TreeViewItem();
						ti.Header = dataObject.Values[0];

						FilterTreeItemProperty filterItemProp = new FilterTreeItemProperty(dataObject.Id, (string)dataObject.Values[0], (int)dataObject.Values[1],
														(string)dataObject.Values[2], query, ti, dataObject);
						filterItemProp.CheckState = true;
						ti.Tag = filterItemProp;

						ti.IsExpanded = true;

						if ((string)dataObject.Values[2] != null && !dataObject.Values[2].Equals(""))
						    ti.DataContext = Zalvarex.ControlCenter.Client.Model.MainService.Instance.GetImage(new ImageKey((string)dataObject.Values[2], 16));

						childQueryList.Add(ti);

						tviTempItem.Items.Add(ti);
					}


					foreach (TreeViewItem ti in childQueryList)
						startChildQuery(ti);

					break;
				case NotifyCollectionChangedAction.Remove:
					IList tempListOld = e.OldItems;
					DTObject dataObjectOld = tempListOld[0] as DTObject;
					removeItem(_tvFilterObjects.Items, dataObjectOld);
					break;
			}
		}
		#endregion

		#region InitQuery

		/// <summary>
		/// The query is registered in _queryDictionary before subscribing, so its progress and
		/// collection events can find the item. Each new child starts another query in turn, so
		/// loading recurses until a query returns no rows.
		/// </summary>
		private void startChildQuery(TreeViewItem item)
		{
			FilterTreeItemProperty filterTreeProp = item.Tag as FilterTreeItemProperty;

			ObjectQuery query = new ObjectQuery(this);
			_queryDictionary.Add(query.QueryId, item);

			query.ProblemOccured += new EventHandler<ObjectQueryProblemEventArgs>(objectQuery_ProblemOccured);
			query.SessionCreated += new EventHandler<SessionCreatedEventArgs>(objectQuery_SessionCreated);
			query.SessionClosed += new EventHandler<SessionClosedEventArgs>(objectQuery_SessionClosed);
			query.CollectionChanged += new NotifyCollectionChangedEventHandler(childQuery_CollectionChanged);
			query.ProgressChanged += new EventHandler<ObjectQueryProgressChangedEventArgs>(objectQuery_ProgressChanged);

			List<CFStmt> CF_Filter = new List<CFStmt>{
            
				new CFStmt{
					Method = CFMethod.Predicate,
					Params = new List<object>{1589}},
				new CFStmt{
					Method = CFMethod.Predicate_eq,
					Params = new List<object>{filterTreeProp.Id}}
			};

			List<GFStmt> GF_TYPE = new List<GFStmt>{
				new GFStmt{
					Method = GFMethod.Props,
					Params = new List<object>{16, 1589, 1538}
				},
				new GFStmt{
					Method = GFMethod.AddToSortlist,
					Params = new List<object>{16, 1}
				}
			};

			query.Subscribe("SharedBufferServerGroupTree", GF_TYPE, CF_Filter);

		}

		#endregion

		#endregion

		#region UserEvents

		private void Check_Checked(object sender, RoutedEventArgs e)
		{
			if (!_bCheckEventHandled)
			{
				_bCheckEventHandled = true;

				CheckBox cbSender = sender as CheckBox;
				// The checkbox sits in the TreeViewItem's template, so its TemplatedParent is the
				// item it belongs to; a checkbox outside an item is ignored.
				TreeViewItem tvi = cbSender.TemplatedParent as TreeViewItem;

				if (tvi == null)
				{
					_bCheckEventHandled = false;
					return;
				}

				FilterTreeItemProperty filterProp = tvi.Tag as FilterTreeItemProperty;
				filterProp.CheckState = true;
        

				// Checking marks the item, all its descendants and every ancestor as checked, then
				// reapplies the current view filter.
				changeCheckedTreeItemChilds(tvi, true);
				changeCheckedTreeItemParents(tvi, true);
				updateVisibleItems();
				_bCheckEventHandled = false;
			}

		}

		private void Check_Unchecked(object sender, RoutedEventArgs e)
		{
			if (!_bUnCheckEventHandled)
			{
				_bUnCheckEventHandled = true;

				CheckBox cbSender = sender as CheckBox;
				TreeViewItem tvi = cbSender.TemplatedParent as TreeViewItem;

				if (tvi == null)
				{
					_bUnCheckEventHandled = false;
					return;
				}

				FilterTreeItemProperty filterProp = tvi.Tag as FilterTreeItemProperty;
				filterProp.CheckState = false;


				// Unchecking clears only the item and its descendants. Ancestors keep their state,
				// so a parent can stay checked while some children are unchecked.
				changeCheckedTreeItemChilds(tvi, false);
				updateVisibleItems();
				_bUnCheckEventHandled = false;
			}
		}

		private void changeCheckedTreeItemChilds(TreeViewItem item, bool check)
		{
			foreach (TreeViewItem tvi in item.Items)
			{
				ControlTemplate ctemplate = tvi.Template;
				// Each item's checkbox is found by the name "Check" in that item's template.
				object o = ctemplate.FindName("Check", tvi);
				CheckBox cb = o as CheckBox;
				cb.IsChecked = check;

				FilterTreeItemProperty filterProp = tvi.Tag as FilterTreeItemProperty;
				filterProp.CheckState = check;

				changeCheckedTreeItemChilds(tvi, check);
			}
		}

		private void changeCheckedTreeItemParents(TreeViewItem item, bool check)
		{
			// Climbs through Parent until the parent is no longer a TreeViewItem, which happens at
			// the tree view itself.
			TreeViewItem tvi = item.Parent as TreeViewItem;

			if (tvi == null)
				return;

			ControlTemplate ctemplate = tvi.Template;
			object o = ctemplate.FindName("Check", tvi);
			CheckBox cb = o as CheckBox;
			cb.IsChecked = check;

			FilterTreeItemProperty filterProp = tvi.Tag as FilterTreeItemProperty;
			filterProp.CheckState = check;

			changeCheckedTreeItemParents(tvi, check);
		}

		private void btnApply_Click(object sender, RoutedEventArgs e)
		{
			// Both lists hold what is unchecked. For example, with Warning and Fatal unchecked,
			// alSeverities is [(int)Warning, (int)Fatal].
			ArrayList alIDs = new ArrayList();
			getIDs(_tvFilterObjects.Items, alIDs);

			ArrayList alSeverities = new ArrayList();
			getSeverities(alSeverities);

			_nodeTreeFilterEvents.sendChosenEvent(alIDs, alSeverities);

		}

		private void btnClose_Click(object sender, RoutedEventArgs e)
		{
			this.Visibility = Visibility.Hidden;
		}

		#region btnApply

		/// <summary>
		/// Pre-order walk over all levels: every unchecked item's Id is added, so an unchecked
		/// branch contributes its own Id and the Ids of its unchecked descendants.
		/// </summary>
		private void getIDs(ItemCollection items, ArrayList al)
		{

			foreach (TreeViewItem tvi in items)
			{

				ControlTemplate ctemplate = tvi.Template;
				object o = ctemplate.FindName("Check", tvi);
				CheckBox cb = o as CheckBox;
				if (cb.IsChecked == false)
				{
					FilterTreeItemProperty filterProp = tvi.Tag as FilterTreeItemProperty;
					al.Add(filterProp.Id);

				}
				getIDs(tvi.Items, al);
			}
		}

		private void getSeverities(ArrayList al)
		{
			// Cleared first, then filled in a fixed order from Normal to None. Only an explicit
			// false counts, so a null (indeterminate) checkbox is not added.
			al.Clear();

			if (_cbNormal.IsChecked == false)
			{
				al.Add((int)Severities.Normal);
			}
			if (_cbHarmless.IsChecked == false)
			{
				al.Add((int)Severities.Harmless);
			}
			if (_cbWarning.IsChecked == false)
			{
				al.Add((int)Severities.Warning);
			}
			if (_cbMinor.IsChecked == false)
			{
				al.Add((int)Severities.Minor);
			}
			if (_cbCritical.IsChecked == false)
			{
				al.Add((int)Severities.Critical);
			}
			if (_cbFatal.IsChecked == false)
			{
				al.Add((int)Severities.Fatal);
			}
			if (_cbNone.IsChecked == false)
			{
				al.Add((int)Severities.None);
			}

		}

		#endregion

		#region checkAndExpand

		/// <summary>
		/// Flips the caption and sets every top-level checkbox and, through
		/// changeCheckedTreeItemChilds, every descendant to the box's new state.
		/// </summary>
		private void checkAllBox_Checked(object sender, RoutedEventArgs e)
		{
			CheckBox chBox = sender as CheckBox;
			Boolean bChecked = false;

			if (chBox.IsChecked == true)
			{
				bChecked = true;
				chBox.Content = "Unselect all items";
			}
			else
				chBox.Content = "Select all items";

			foreach (TreeViewItem tvi in _tvFilterObjects.Items)
			{
				ControlTemplate ctemplate = tvi.Template;
				object o = ctemplate.FindName("Check", tvi);
				CheckBox cb = o as CheckBox;
				cb.IsChecked = bChecked;

				changeCheckedTreeItemChilds(tvi, bChecked);
			}
		}

		/// <summary>
		/// Expands or collapses every item at every level to match the toggle and updates its
		/// caption.
		/// </summary>
		private void expandAllItems_Checked(object sender, RoutedEventArgs e)
		{
			ToggleButton chBox = sender as ToggleButton;
			Boolean bChecked = false;

			if (chBox.IsChecked == true)
			{
				bChecked = true;
				_cbToggleItems.Content = "Collapse all items";
			}
			else
				_cbToggleItems.Content = "Expand all items";

			foreach (TreeViewItem tvi in _tvFilterObjects.Items)
			{
				tvi.IsExpanded = bChecked;
				expandChildItems(tvi, bChecked);
			}
		}

		private void expandChildItems(TreeViewItem item, Boolean expand)
		{
			foreach (TreeViewItem tvi in item.Items)
			{
				tvi.IsExpanded = expand;
				expandChildItems(tvi, expand);
			}
		}
		#endregion

		#region ShowItems
		private void showItems_Checked(object sender, RoutedEventArgs e)
		{
			RadioButton rb = sender as RadioButton;

			// Once loaded, the tree view height is panel height minus 150 after the first panel
			// resize, or a fixed 450 before it.
			if (_bTreeIsLoaded)
			{
				if (_bFirstHeightChange)
				{
					double dHeight = _mainPanel.ActualHeight;
					_tvFilterObjects.Height = dHeight - 150;
					_tvFilterObjects.MaxHeight = dHeight - 150;
				}
				else
				{
					_tvFilterObjects.Height = 450;
					_tvFilterObjects.MaxHeight = 450;
				}
			}

			// The other two radio buttons are cleared by name here, and the chosen view is then
			// applied to the whole tree.
			switch (rb.Name)
			{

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

		private void showAllTreeNodes(ItemCollection items)
		{
			foreach (TreeViewItem tvi in items)
			{

				tvi.Visibility = Visibility.Visible;
				showAllTreeNodes(tvi.Items);
			}
		}

		/// <summary>
		/// A collapsed item hides its whole subtree, so a checked child under an unchecked parent
		/// stays out of view.
		/// </summary>
		private void showSelectedTreeNodes(ItemCollection items)
		{
			foreach (TreeViewItem tvi in items)
			{
				ControlTemplate ctemplate = tvi.Template;
				object o = ctemplate.FindName("Check", tvi);
				CheckBox cb = o as CheckBox;
				if (cb.IsChecked == true)
				{
					tvi.Visibility = Visibility.Visible;
				}
				else
				{
					tvi.Visibility = Visibility.Collapsed;
				}

				showSelectedTreeNodes(tvi.Items);
			}
		}

		private void showUnSelectedTreeNodes(ItemCollection items)
		{
			foreach (TreeViewItem tvi in items)
			{
				ControlTemplate ctemplate = tvi.Template;
				object o = ctemplate.FindName("Check", tvi);
				CheckBox cb = o as CheckBox;
				if (cb.IsChecked == false)
				{
					tvi.Visibility = Visibility.Visible;
				}
				else
				{
					tvi.Visibility = Visibility.Collapsed;
				}

				showUnSelectedTreeNodes(tvi.Items);
			}
		}
		#endregion

		/// <summary>
		/// Walks every level and deselects any selected item.
		/// </summary>
		private void unselectAllItems(ItemCollection items)
		{


			foreach (TreeViewItem tvi in items)
			{
				if (tvi != null)
				{
					if (tvi.IsSelected)
						tvi.IsSelected = false;
				}

				unselectAllItems(tvi.Items);
			}


		}

		/// <summary>
		/// Looks only at the given level, not at deeper descendants, comparing tag Ids with the
		/// row's Id.
		/// </summary>
		private bool containsItem(ItemCollection items, DTObject obj)
		{
			foreach (TreeViewItem tvi in items)
			{
				FilterTreeItemProperty prop = tvi.Tag as FilterTreeItemProperty;
				if (prop != null && prop.Id == obj.Id)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Returns after removing a match at one level; otherwise it descends into each tagged
		/// item's children.
		/// </summary>
		private void removeItem(ItemCollection items, DTObject obj)
		{
			if (items == null)
				return;

			foreach (TreeViewItem tvi in items)
			{
				if (tvi != null && tvi.Tag != null)
				{
					GroupItemProperty gip = tvi.Tag as GroupItemProperty;

					if (gip != null && gip.Id == obj.Id)
					{
						items.Remove(tvi);
						return;
					}

					NodeItemProperty nip = tvi.Tag as NodeItemProperty;

					if (nip != null && nip.Id == obj.Id)
					{
						items.Remove(tvi);
						return;
					}

					removeItem(tvi.Items, obj);
				}
			}
		}

		/// <summary>
		/// Reapplies the selected or unselected view after a check change. Show-all needs no work,
		/// because check changes never hide items.
		/// </summary>
		private void updateVisibleItems()
		{
			if (_rbShowAll.IsChecked == false)
			{
				if (_rbShowSelected.IsChecked == true)
				{
					showSelectedTreeNodes(_tvFilterObjects.Items);
					return;
				}

				if (_rbShowUnSelected.IsChecked == true)
				{
					showUnSelectedTreeNodes(_tvFilterObjects.Items);
					return;
				}
			}
		}

		/// <summary>
		/// Maps an LED name to its severity checkbox; unknown names are ignored.
		/// </summary>
		public void ChangeSeverityStatus(string sev, Boolean state)
		{
			switch (sev)
			{
				case "_ledNormal":
					_cbNormal.IsChecked = state;
					break;
				case "_ledHarmless":
					_cbHarmless.IsChecked = state;
					break;
				case "_ledWarning":
					_cbWarning.IsChecked = state;
					break;
				case "_ledMinor":
					_cbMinor.IsChecked = state;
					break;
				case "_ledCritical":
					_cbCritical.IsChecked = state;
					break;
				case "_ledFatal":
					_cbFatal.IsChecked = state;
					break;
				case "_ledNone":
					_cbNone.IsChecked = state;
					break;
				default:
					break;

			}

		}

		#endregion

	}

}
