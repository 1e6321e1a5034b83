/*
 * Shows the selected node in two panes kept current by two live ObjectQuery subscriptions: a list
 * of poll-definition counters and a property grid of node attributes. NodeSelectionChanged, or
 * either public Get method, unsubscribes and resubscribes a query with a filter on the node id.
 * The queries then push rows through CollectionChanged, where positional Values are unpacked into
 * PollDefinition entries or grid item values. Both queries share the session and problem handlers,
 * so a new session or a non-warning error on either one clears the list and blanks the grid. Rows
 * in the list can be dragged out as PollDefinition data.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Markup;
using QuaneniaSoftware.Windows.Controls.PropertyGrid;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;
using Zalvarex.ControlCenter.Client.Model;
using Zalvarex.ControlCenter.Client.Utility;
using Severity = Zalvarex.ControlCenter.Client.Utility.Severity;
using Zalvarex.ControlCenter.Services.Logger;
using System.Collections.Generic;

namespace Zalvarex.ControlCenter.Client.NavigationBar
{
    /// <summary>
    /// Interaction logic for NodePropertyView.xaml
    /// </summary>
    public partial class NodePropertyView : UserControl
    {
        #region member variales

        #region queries
        
        /// <summary>
        /// Live query for the poll definitions of the current node; its rows arrive through
        /// pollDefinitionsByNodeQuery_CollectionChanged.
        /// </summary>
        private ObjectQuery _pollDefinitionsByNodeQuery;
        /// <summary>
        /// Guards the subscription changes. NodeSelectionChanged takes it and then calls the two
        /// Get methods, which take it again; a C# lock can be re-entered by the same thread, so
        /// this nesting does not deadlock.
        /// </summary>
        private object _sync = new object();
        /// <summary>
        /// Matches the signature of MouseEventArgs.GetPosition, so the hit-test helpers can measure
        /// the pointer relative to each candidate item.
        /// </summary>
        private delegate Point GetPositionDelegate(IInputElement element);
        /// <summary>
        /// Flattened list shown in _pollList, with one entry per counter, so several entries can
        /// share one poll definition id and name.
        /// </summary>
        private ObservableCollection<PollDefinition> _polldefinitions;
        /// <summary>
        /// Second live query; it delivers the node row whose values are copied into _nodeProperties
        /// and then into the grid items.
        /// </summary>
        private ObjectQuery _nodePropertiesQuery;
        /// <summary>
        /// Holds the decoded node attributes between the query row and the grid items; the same
        /// instance is overwritten on each update.
        /// </summary>
        private NodeProperties _nodeProperties;
        #endregion

        #endregion

        #region constructor & initialization
        public NodePropertyView()
        {
            InitializeComponent();

            //Poll Definitions by Node
            _pollDefinitionsByNodeQuery = new ObjectQuery(this);
            // The list is bound once here; later updates change this collection in place, so the
            // binding never has to be reset.
            _polldefinitions = new ObservableCollection<PollDefinition>();
            _pollList.ItemsSource = _polldefinitions;

            _pollDefinitionsByNodeQuery.CollectionChanged += new NotifyCollectionChangedEventHandler(pollDefinitionsByNodeQuery_CollectionChanged);
            _pollDefinitionsByNodeQuery.ProblemOccured += new EventHandler<ObjectQueryProblemEventArgs>(pollDefinitionsByNodeQuery_ProblemOccured);
            _pollDefinitionsByNodeQuery.SessionCreated += new EventHandler<SessionCreatedEventArgs>(pollDefinitionsByNodeQuery_SessionCreated);

            //Node Properties
            _nodeProperties = new NodeProperties();
            _nodePropertiesQuery = new ObjectQuery(this);

            _nodePropertiesQuery.CollectionChanged += new NotifyCollectionChangedEventHandler(nodePropertiesQuery_CollectionChanged);
            // The node-properties query reuses the poll query's problem and session handlers, so
            // its errors or new sessions also empty the poll list.
            _nodePropertiesQuery.ProblemOccured += new EventHandler<ObjectQueryProblemEventArgs>(pollDefinitionsByNodeQuery_ProblemOccured);
            _nodePropertiesQuery.SessionCreated += new EventHandler<SessionCreatedEventArgs>(pollDefinitionsByNodeQuery_SessionCreated);

            // Fixes the label column at 90 units and removes any sort descriptions, so the grid
            // rows are not re-sorted.
            _propGrid.Columns[0].Width = new GridLength(90);
            _propGrid.SortDescriptions.Clear();
            
            //normal,harmless,warning,minor,critical,fatal

            var normalObj = FindResource("NormalColors");
            // Each of the six resources must be an ObjectDataProvider whose ObjectInstance is a
            // Severity, and each instance is given one fixed level from NORMAL up to FATAL.
            // FindResource throws if a key is missing.
            System.Windows.Data.ObjectDataProvider normalSevObj = normalObj as System.Windows.Data.ObjectDataProvider;
            Severity normalSev = normalSevObj.ObjectInstance as Severity;
            normalSev.CurrentSeverity = Severity.NORMAL;
            
            var harmlessObj = FindResource("HarmlessColors");
            System.Windows.Data.ObjectDataProvider harmlessSevObj = harmlessObj as System.Windows.Data.ObjectDataProvider;
            Severity harmlessSev = harmlessSevObj.ObjectInstance as Severity;
            harmlessSev.CurrentSeverity = Severity.HARMLESS;

            var warningObj = FindResource("WarningColors");
            System.Windows.Data.ObjectDataProvider warningSevObj = warningObj as System.Windows.Data.ObjectDataProvider;
            Severity warningSev = warningSevObj.ObjectInstance as Severity;
            warningSev.CurrentSeverity = Severity.WARNING;

            var minorObj = FindResource("MinorColors");
            System.Windows.Data.ObjectDataProvider minorSevObj = minorObj as System.Windows.Data.ObjectDataProvider;
            Severity minorSev = minorSevObj.ObjectInstance as Severity;
            minorSev.CurrentSeverity = Severity.MINOR;

            var criticalObj = FindResource("CriticalColors");
            System.Windows.Data.ObjectDataProvider criticalSevObj = criticalObj as System.Windows.Data.ObjectDataProvider;
            Severity criticalSev = criticalSevObj.ObjectInstance as Severity;
            criticalSev.CurrentSeverity = Severity.CRITICAL;

            var fatalObj = FindResource("FatalColors");
            System.Windows.Data.ObjectDataProvider fatalSevObj = fatalObj as System.Windows.Data.ObjectDataProvider;
            Severity fatalSev = fatalSevObj.ObjectInstance as Severity;
            fatalSev.CurrentSeverity = Severity.FATAL;
        }


        #endregion

        #region event handler
        /// <summary>
        /// Runs when either query opens a new session. It empties the poll list and blanks all
        /// eight grid values, so nothing from the previously selected node stays visible while new
        /// rows load.
        /// </summary>
        private void pollDefinitionsByNodeQuery_SessionCreated(object sender, SessionCreatedEventArgs e)
        {
            _polldefinitions.Clear();
            _propGridNameItem.Value = "";
            _propGridAliasItem.Value = "";
            _propGridDescrItem.Value = "";
            _propGridClassItem.Value = "";
            _propGridSiteItem.Value = "";
            _propGridStatusItem.Value = "";
            _propGridPSeverityItem.Value = "";
            _propGridSSeverityItem.Value = "";
        }

        /// <summary>
        /// Warnings are only logged at low priority and leave the display untouched. Any other
        /// problem is logged as an error and clears the list and grid, the same way a new session
        /// does.
        /// </summary>
        private void pollDefinitionsByNodeQuery_ProblemOccured(object sender, ObjectQueryProblemEventArgs e)
        {
            if (e.Problem.IsWarning)
            {
                Logger.Instance.Warning(Priority.Low, e.Problem.Message);
            }
            else
            {
                Logger.Instance.Error(e.Problem.Message);
                _polldefinitions.Clear();
                _propGridNameItem.Value = "";
                _propGridAliasItem.Value = "";
                _propGridDescrItem.Value = "";
                _propGridClassItem.Value = "";
                _propGridSiteItem.Value = "";
                _propGridStatusItem.Value = "";
                _propGridPSeverityItem.Value = "";
                _propGridSSeverityItem.Value = "";
            }
        }

        /// <summary>
        /// Keeps _polldefinitions in step with the query's rows. Each row expands into several
        /// PollDefinition entries, so indexes cannot be mirrored; entries are matched by id and
        /// name on removal instead.
        /// </summary>
        private void pollDefinitionsByNodeQuery_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (var newItem in e.NewItems)
                    {
                        // Values are positional and follow the order of the Props projection in
                        // GetPollDefinitionsbyNodeId: 0 id, 1 name, 5 parameter list, 7 response
                        // flag, 8 node id, 9 node name, 10 sub type name, 11 node title.
                        var itemContentList = newItem as Model.ObjectQueryServiceReference.DTObject;

                        var pollDefinitionId = (int)(itemContentList.Values[0]);
                        var pollDefinitionName = (string)(itemContentList.Values[1]);
                        var nodeId = (int)itemContentList.Values[8];
                        var nodeName = (string)itemContentList.Values[9];
                        var nodeTitle = (string)itemContentList.Values[11];
                        var subTypeName = (string)itemContentList.Values[10];
                        // Index 5 must hold a List<object> of DTObject parameters. Each parameter
                        // yields its own entry, using Values[3] as counter id, Values[1] as
                        // counter name and Values[6] as counter type.
                        var parameterList = itemContentList.Values[5] as List<object>;

                        foreach (Model.ObjectQueryServiceReference.DTObject parameter in parameterList)
                        {
                            // Parameters whose counter id is 1573 are left out. Example: three
                            // parameters, one of them 1573, plus a set response flag give 2 + 1 =
                            // 3 entries, all with the same Id and Name.
                            if ((int)parameter.Values[3] == 1573)
                            {
                                continue;
                            }
                            else
                            {
                                var counterId = (int)parameter.Values[3];
                                var counterName = (string)parameter.Values[1];
                                var counterType = (string)parameter.Values[6];
                                
                                _polldefinitions.Add(new PollDefinition()
                                                         {
                                                             Id = pollDefinitionId,
                                                             Name = pollDefinitionName,
                                                             CounterId = counterId,
                                                             CounterName = counterName,
                                                             CounterType = counterType,
                                                             NodeId = nodeId,
                                                             NodeName = nodeName,
                                                             SubTypeName = subTypeName,
                                                             NodeTitle = nodeTitle
                                                         });
                            }
                        }
                        #region Response Sensor
                        // When the flag at index 7 is true, one more entry is appended after the
                        // parameters, with the fixed counter id 1597, name Response Time and type
                        // Time. 1597 is the same id the projection requests at index 7.
                        if ((bool)itemContentList.Values[7] == true)
                        {
                            var counterId = 1597;
                            var counterName = "Response Time";
                            var counterType = "Time";

                            _polldefinitions.Add(new PollDefinition()
                                                     {
                                                         Id = pollDefinitionId,
                                                         Name = pollDefinitionName,
                                                         CounterId = counterId,
                                                         CounterName = counterName,
                                                         NodeId = nodeId,
                                                         NodeName = nodeName,
                                                         CounterType = counterType,
                                                         SubTypeName = subTypeName,
                                                         NodeTitle = nodeTitle
                                                     });
                        }
                        #endregion
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    foreach (var oldItem in e.OldItems)
                    {
                        // Only positions 0 and 1 are read, because entries are matched by poll
                        // definition id and name alone.
                        var item = oldItem as Model.ObjectQueryServiceReference.DTObject;
                        var pollDefinitionId = (int)(item.Values[0]);
                        var pollDefinitionName = (string)(item.Values[1]);

                        // One definition can produce several entries with the same id and name,
                        // so every matching entry is removed.
                        foreach (var match in _polldefinitions.Where(o => (o.Id == pollDefinitionId) && (o.Name == pollDefinitionName)).ToList())
                            _polldefinitions.Remove(match);

                    }
                    break;

                case NotifyCollectionChangedAction.Reset:
                    //Tabelle bzw. Datengrid wurde komplett neu erzeugt und daher gelöscht
                    _polldefinitions.Clear();
                    break;

                case NotifyCollectionChangedAction.Replace:
                    // A replaced row is handled as a removal of the old rows followed by an
                    // addition of the new ones. All entries derived from the old row go, and a
                    // fresh set is appended at the end of the list rather than at the old
                    // position.
                    pollDefinitionsByNodeQuery_CollectionChanged(sender, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, e.OldItems));
                    pollDefinitionsByNodeQuery_CollectionChanged(sender, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, e.NewItems));
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Uses a single node row. Add and Replace both copy its eight values into _nodeProperties
        /// and the grid items, then hide every grid row whose value is null or empty.
        /// </summary>
        private void nodePropertiesQuery_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    //refresh PropertyGrid
                    var query = sender as ObjectQuery;
                    // Add events that arrive before the query reports a Progress of 100 are
                    // ignored, so the grid is filled only once loading has reached 100.
                    if (query.Progress < 100)
                        break;

                    // Reads the query's first row rather than e.NewItems, so if several rows are
                    // delivered the grid shows row 0.
                    var itemContentList = query[0];

                    // Positions follow the projection in GetNodeProperties: 0 name, 1 alias, 2
                    // description, 3 class, 4 to 6 the three severity ids, 7 site. The severity
                    // ids are unboxed with (int), so they must arrive as int.
                    _nodeProperties.Name = itemContentList.Values[0] as string;
                    _nodeProperties.Alias = itemContentList.Values[1] as string;
                    _nodeProperties.Description = itemContentList.Values[2] as string;
                    _nodeProperties.Class = itemContentList.Values[3] as string;
                    _nodeProperties.Site = itemContentList.Values[7] as string;
                    // Example: an id that matches none of Severity's constants becomes an empty
                    // string, and the loop below then hides the Status row.
                    _nodeProperties.Status = getSeverityNameFromID((int)itemContentList.Values[4]);
                    _nodeProperties.PSeverity = getSeverityNameFromID((int)itemContentList.Values[5]);
                    _nodeProperties.SSeverity = getSeverityNameFromID((int)itemContentList.Values[6]);

                    _propGridNameItem.Value = _nodeProperties.Name;
                    _propGridAliasItem.Value = _nodeProperties.Alias;
                    _propGridDescrItem.Value = _nodeProperties.Description;
                    _propGridClassItem.Value = _nodeProperties.Class;
                    _propGridSiteItem.Value = _nodeProperties.Site;
                    _propGridStatusItem.Value = _nodeProperties.Status;
                    _propGridPSeverityItem.Value = _nodeProperties.PSeverity;
                    _propGridSSeverityItem.Value = _nodeProperties.SSeverity;

                    // Rows with a null or empty value are set to Hidden, not Collapsed, so they
                    // keep their space in the grid layout.
                    foreach (IPropertyDataAccessor accessor in _propGrid.Properties)
                    {
                        var propertyItem = (PropertyGridPropertyItem)accessor;
                        if (propertyItem.Value == null || propertyItem.Value.ToString().Equals(""))
                            propertyItem.Visibility = Visibility.Hidden;
                        else
                            propertyItem.Visibility = Visibility.Visible;
                    }
                    break;

                case NotifyCollectionChangedAction.Replace:
                    // Replace takes the new row directly from e.NewItems[0] instead of query[0]
                    // and does not check Progress.
                    var itemContentList1 = e.NewItems[0] as Model.ObjectQueryServiceReference.DTObject;
                    _nodeProperties.Name = itemContentList1.Values[0] as string;
                    _nodeProperties.Alias = itemContentList1.Values[1] as string;
                    _nodeProperties.Description = itemContentList1.Values[2] as string;
                    _nodeProperties.Class = itemContentList1.Values[3] as string;
                    _nodeProperties.Site = itemContentList1.Values[7] as string;
                    _nodeProperties.Status = getSeverityNameFromID((int)itemContentList1.Values[4]);
                    _nodeProperties.PSeverity = getSeverityNameFromID((int)itemContentList1.Values[5]);
                    _nodeProperties.SSeverity = getSeverityNameFromID((int)itemContentList1.Values[6]);

                    _propGridNameItem.Value = _nodeProperties.Name;
                    _propGridAliasItem.Value = _nodeProperties.Alias;
                    _propGridDescrItem.Value = _nodeProperties.Description;
                    _propGridClassItem.Value = _nodeProperties.Class;
                    _propGridSiteItem.Value = _nodeProperties.Site;
                    _propGridStatusItem.Value = _nodeProperties.Status;
                    _propGridPSeverityItem.Value = _nodeProperties.PSeverity;
                    _propGridSSeverityItem.Value = _nodeProperties.SSeverity;

                    foreach (IPropertyDataAccessor accessor in _propGrid.Properties)
                    {
                        var propertyItem = (PropertyGridPropertyItem)accessor;
                        if (propertyItem.Value == null || propertyItem.Value.ToString().Equals(""))
                            propertyItem.Visibility = Visibility.Hidden;
                        else
                            propertyItem.Visibility = Visibility.Visible;
                    }
                    break;

                // Reset blanks the eight values but leaves each row's Visibility as the last Add
                // or Replace set it.
                case NotifyCollectionChangedAction.Reset:
                    _propGridNameItem.Value = "";
                    _propGridAliasItem.Value = "";
                    _propGridDescrItem.Value = "";
                    _propGridClassItem.Value = "";
                    _propGridSiteItem.Value = "";
                    _propGridStatusItem.Value = "";
                    _propGridPSeverityItem.Value = "";
                    _propGridSSeverityItem.Value = "";
                    break;

                default:
                    break;
            }
        }
        #endregion

        #region public 
        
        public void GetPollDefinitionsbyNodeId(int nodeid)
        {
            lock (_sync)
            {
                // The filter pairs a Predicate naming property 1536, which the projection below
                // labels node id, with a Predicate_eq that carries nodeid.
                var parameters = new List<Model.ObjectQueryServiceReference.CFStmt>
                                         {
                                             new Model.ObjectQueryServiceReference.CFStmt
                                                 {
                                                     Method = Model.ObjectQueryServiceReference.CFMethod.Predicate,
                                                     Params = new List<object> { 1536 }
                                                 },
                                             new Model.ObjectQueryServiceReference.CFStmt
                                                 {
                                                     Method = Model.ObjectQueryServiceReference.CFMethod.Predicate_eq,
                                                     Params = new List<object> { nodeid }
                                                 }
                                         };

                // The position of each id in Params becomes its index in a row's Values, so
                // reordering or inserting here shifts every index the Add case reads.
                // AddToSortlist sorts on 1330, which is labelled poll definition name.
                var projectionlist = new List<Model.ObjectQueryServiceReference.GFStmt> 
                {
                    new Model.ObjectQueryServiceReference.GFStmt
                                                             {
                                                                 Method = Model.ObjectQueryServiceReference.GFMethod.Props,
                                                                 Params = new List<object>
                                                                              {
                                                                                1,                  //0    poll definition id
                                                                                1330,               //1    poll definition name
                                                                                12343,              //2
                                                                                261,                //3
                                                                                37222,              //4
                                                                                12336,              //5    sensor parameter list
                                                                                1613,               //6
                                                                                1597,               //7    UseResponseSensor
                                                                                1536,               //8    node id
                                                                                36968,              //9    node name
                                                                                36969,              //10   sub type name
                                                                                37120               //11   node title
                                                                              }
                                                             },
                    new Model.ObjectQueryServiceReference.GFStmt
                                                             {
                                                                 Method = Model.ObjectQueryServiceReference.GFMethod.AddToSortlist,
                                                                 Params = new List<object> { 1330, 1 }
                                                             }
                };

                // The old subscription is dropped before the new one is opened, so rows for the
                // previously selected node stop arriving. The same ObjectQuery instance and its
                // handlers are reused.
                _pollDefinitionsByNodeQuery.Unsubscribe();
                _pollDefinitionsByNodeQuery.Subscribe("SharedBufferServerPoll", projectionlist, parameters);
            }
        }

        /// <summary>
        /// Same unsubscribe-and-resubscribe pattern as GetPollDefinitionsbyNodeId, against
        /// SharedBufferServerNode. It filters on property 1 equal to nodeid and projects the eight
        /// values the node-properties handler reads by position.
        /// </summary>
        public void GetNodeProperties(int nodeid)
        {
            lock (_sync)
            {
                var parameters = new List<Model.ObjectQueryServiceReference.CFStmt>
                                         {
                                             new Model.ObjectQueryServiceReference.CFStmt
                                                 {
                                                     Method = Model.ObjectQueryServiceReference.CFMethod.Predicate,
                                                     Params = new List<object> { 1 }
                                                 },
                                             new Model.ObjectQueryServiceReference.CFStmt
                                                 {
                                                     Method = Model.ObjectQueryServiceReference.CFMethod.Predicate_eq,
                                                     Params = new List<object> { nodeid }
                                                 }
                                         };

                var projectionlist = new List<Model.ObjectQueryServiceReference.GFStmt> 
                {
                    new Model.ObjectQueryServiceReference.GFStmt
                                                             {
                                                                 Method = Model.ObjectQueryServiceReference.GFMethod.Props,
                                                                 Params = new List<object>
                                                                              {
                                                                                  16,     //name  //0
                                                                                  1329,   //alias  //1
                                                                                  17,     //description  //2
                                                                                  36869,  //3
                                                                                  1541,   //ServerStateID  //4
                                                                                  16416,  //PrimaryServerityID  //5
                                                                                  16400,  //SecondaryServerityID  //6
                                                                                  37058   //7
                                                                              }
                                                             },
                    new Model.ObjectQueryServiceReference.GFStmt
                                                             {
                                                                 Method = Model.ObjectQueryServiceReference.GFMethod.AddToSortlist,
                                                                 Params = new List<object> { 1, 1 }
                                                             }
                };

                _nodePropertiesQuery.Unsubscribe();
                _nodePropertiesQuery.Subscribe("SharedBufferServerNode", projectionlist, parameters);
            }
        }

        #endregion

        #region private
        /// <summary>
        /// Returns null while the list is still generating its item containers, and also for
        /// indexes that have no container.
        /// </summary>
        private ListViewItem GetListViewItem(int index)
        {
            if (_pollList.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                return null;

            return _pollList.ItemContainerGenerator.ContainerFromIndex(index) as ListViewItem;
        }

        /// <summary>
        /// Walks every item in order and returns the first container whose bounds contain the
        /// pointer, or null when the pointer is over none.
        /// </summary>
        private ListViewItem GetListViewItem(GetPositionDelegate getPosition)
        {
            for (int index = 0; index < _pollList.Items.Count; ++index)
            {
                var item = GetListViewItem(index);
                if ((item != null) && IsMouseOverTarget(item, getPosition))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// The bounds are in the target's own coordinates, and getPosition is asked for the pointer
        /// relative to that same target, so both values share one coordinate space.
        /// </summary>
        private bool IsMouseOverTarget(System.Windows.Media.Visual target, GetPositionDelegate getPosition)
        {
            Rect bounds = VisualTreeHelper.GetDescendantBounds(target);
            Point mousePos = getPosition((IInputElement)target);
            return bounds.Contains(mousePos);
        }

        /// <summary>
        /// Turns a Severity constant into the lowercase label shown in the grid. Any other id gives
        /// an empty string, which the visibility loop then hides.
        /// </summary>
        private string getSeverityNameFromID(int sevID)
        {
            switch (sevID)
            {
                case Severity.NORMAL:
                    return "normal";
                case Severity.HARMLESS:
                    return "harmless";
                case Severity.WARNING:
                    return "warning";
                case Severity.MINOR:
                    return "minor";
                case Severity.CRITICAL:
                    return "critical";
                case Severity.FATAL:
                    return "fatal";
                case Severity.NONE:
                    return "none";
                default:
                    return "";
            }
        }

        #endregion

        /// <summary>
        /// A null node drops both subscriptions and blanks the grid, but does not clear the poll
        /// list. Otherwise both queries are resubscribed for node.Id, poll definitions first.
        /// </summary>
        public void NodeSelectionChanged(Model.ObjectQueryServiceReference.DTObject node)
        {
            lock (_sync)
            {
                if (node == null)
                {
                    _pollDefinitionsByNodeQuery.Unsubscribe();
                    _nodePropertiesQuery.Unsubscribe();

                    _propGridNameItem.Value = "";
                    _propGridAliasItem.Value = "";
                    _propGridDescrItem.Value = "";
                    _propGridClassItem.Value = "";
                    _propGridSiteItem.Value = "";
                    _propGridStatusItem.Value = "";
                    _propGridPSeverityItem.Value = "";
                    _propGridSSeverityItem.Value = "";

                    return;
                }

                GetPollDefinitionsbyNodeId(node.Id);
                GetNodeProperties(node.Id);
            }
        }

        /// <summary>
        /// While the left button is held, a mouse move over a row starts a copy drag of that row's
        /// PollDefinition, keyed by its type. DoDragDrop does not return until the drag ends, and
        /// the event is marked handled so later handlers of the routed event skip it.
        /// </summary>
        private void pollList_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                var item = GetListViewItem(new GetPositionDelegate(e.GetPosition));
                // A move outside every row, or before the containers exist, starts no drag.
                if (item == null)
                    return;

                var draggedPollDefinition = item.Content as PollDefinition;
                var data = new DataObject(typeof(PollDefinition), draggedPollDefinition);
                DragDrop.DoDragDrop(item, data, DragDropEffects.Copy);

                e.Handled = true;
            }
        }

    }
}
