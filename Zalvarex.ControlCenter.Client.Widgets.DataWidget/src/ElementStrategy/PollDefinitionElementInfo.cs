/*
 * Tracks one poll-definition counter for a data widget. It first looks the counter up on a node,
 * then keeps a live query open that reports the counter's title, node and thresholds.
 * StartElementInfoDetection runs a one-shot detection query. Its finish handler matches results on
 * sub-type and counter name, stores the poll definition and counter ids in _counterKey, and calls
 * SubscribeToCounterInfoQuery. The info query's collection handler reads each value by its
 * position in _paramsGetFilterInfoQuery, rebuilds and sorts the threshold set, gives each item
 * Start and End bounds, and raises ElementInfoChanged. Query errors become WidgetMessages and
 * raise ElementInfoQueryProblemOccurred, and ScaledRanges scales the thresholds by the current
 * unit divisor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using NMDB;
using Zalvarex.ControlCenter.Client.Model;
using Zalvarex.ControlCenter.Client.Model.ObjectQueryServiceReference;
using Zalvarex.ControlCenter.Client.Utility;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy.Elements;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Utilities;
using Zalvarex.ControlCenter.Services.Logger;
using Zalvarex.ControlCenter.SharedData;
using SORT = NMDB.SORT;
using Range = Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy.Elements.Range;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy
{
   public class PollDefinitionElementInfo : INotifyPropertyChanged, IElementInfo
   {
      #region Private Attributes

      /// <summary>
      /// Empty means the name has not been built yet; ElementName fills it on first read and reuses
      /// it afterwards.
      /// </summary>
      private string _elementName = string.Empty;

      /// <summary>
      /// The live subscription created by SubscribeToCounterInfoQuery. Its message field is set by
      /// the problem handler and cleared after each successful update.
      /// </summary>
      private ObjectQuery _elementInfoQuery;
      private WidgetMessage _elementInfoQueryWidgetMessage;
      /// <summary>
      /// The one-shot lookup created by StartElementInfoDetection. Its message field is set when
      /// the lookup fails or finds nothing, and cleared once ElementInfoDetectionCompleted has been
      /// raised.
      /// </summary>
      private ObjectQuery _elementDetectionQuery;
      private WidgetMessage _elementDetectionQueryWidgetMessage;

      private List<WidgetMessage> _widgetMessages = new List<WidgetMessage>();

      private PollDefinitionElementBasics _pollDefintionElementBasics =
         new PollDefinitionElementBasics();

      /// <summary>
      /// The order of entries defines the column positions in every returned DTObject.Values. The
      /// handlers locate each column with IndexOf, so moving, inserting or removing an entry shifts
      /// the columns read. If a value appeared twice, IndexOf would always return its first
      /// position.
      /// </summary>
      private List<int> _paramsGetFilterInfoQuery = new List<int>();

      /// <summary>
      /// Set to Pending when detection starts, then to NotExist or Exist when the detection query
      /// finishes.
      /// </summary>
      private ElementInfoState _state = ElementInfoState.Exist;

      private DispatcherObject _dispatcherObject;

      private CounterKey _counterKey = new CounterKey();

      /// <summary>
      /// Unit divisor: 1024 for bytes, 1 for units other than bytes.
      /// </summary>
      private int _unitDivisor = 1;

      #endregion

      #region Private Methods
      private PollDefinitionElementInfo() { }

      /// <summary>
      /// Returns element name if filter exists.
      /// </summary>
      private string ElementName
      {
         get
         {
            // The name is built from Basics with the default pattern, so it reflects whatever
            // basics object is current at the first read.
            if (_elementName == string.Empty)
            {
               _elementName = Basics.BuildElementName( PollDefinitionElementBasics.DefaultElementNamePattern );
            }

            return _elementName;
         }
      }

      public List<WidgetMessage> WidgetMessages
      {
         get
         {
            // The list is cleared and refilled on every read, detection message first and then
            // info message. Any list assigned through the setter is the one that gets cleared and
            // refilled.
            _widgetMessages.Clear();

            if (_elementDetectionQueryWidgetMessage != null)
            {
               _widgetMessages.Add( _elementDetectionQueryWidgetMessage );
            }

            if (_elementInfoQueryWidgetMessage != null)
            {
               _widgetMessages.Add( _elementInfoQueryWidgetMessage );
            }

            return _widgetMessages;
         }

         set
         {
            _widgetMessages = value;
         }
      }

      #region PollDefinitionIElementInfo Members

      public IElementBasics Basics
      {
         get { return _pollDefintionElementBasics; }
         // The cast throws InvalidCastException if the value is any other IElementBasics
         // implementation.
         set { _pollDefintionElementBasics = (PollDefinitionElementBasics)value; }
      }

      /// <summary>
      /// Initial poll definition id. Read-only property.
      /// </summary>
      public int InitialPollDefinitionId
      {
         get
         {
            return _pollDefintionElementBasics.InitialPollDefinitionId;
         }
      }

      /// <summary>
      /// Initial counter id. Read-only property.
      /// </summary>
      public int InitialCounterId
      {
         get
         {
            return _pollDefintionElementBasics.InitialCounterId;
         }
      }

      /// <summary>
      /// Counter name. Read-only property.
      /// </summary>
      public string CounterName
      {
         get
         {
            return _pollDefintionElementBasics.CounterName;
         }
      }

      /// <summary>
      /// Current info query state of poll definition element.
      /// </summary>
      public ElementInfoState State
      {
         get
         {
            return _state;
         }

         set
         {
            _state = value;
         }
      }

      /// <summary>
      /// Scaled ranges of the poll definition element info.
      /// </summary>
      public List<Range> ScaledRanges
      {
         get
         {
            // A new list is computed on every read from the current threshold set and divisor, so
            // callers see changes only after reading again.
            return ElementInfo.ThresholdSet.ConvertValues( _thresholdSet, _unitDivisor );
         }
      }

      #endregion

      #endregion

      #region Public Properties

      public CounterKey CounterKey
      {
         get { return _counterKey; }
         set
         {
            _counterKey = value;
            OnPropertyChanged( "CounterKey" );
         }
      }

      public int PollDefinitionId
      {
         get { return _counterKey.PollDefinitionId; }
         set
         {
            _counterKey.PollDefinitionId = value;
            OnPropertyChanged( "PollDefinitionId" );
         }
      }

      public int CounterId
      {
         get { return _counterKey.CounterId; }
         set
         {
            _counterKey.CounterId = value;
            OnPropertyChanged( "CounterId" );
         }
      }

      public string PollDefinitionName
      {
         get { return _pollDefintionElementBasics.PollDefinitionTitle; }
         set
         {
            _pollDefintionElementBasics.PollDefinitionTitle = value;
            OnPropertyChanged( "PollDefinitionName" );
         }
      }
      private int _nodeId;
      public int NodeId
      {
         get { return _nodeId; }
         set { _nodeId = value; OnPropertyChanged( "NodeId" ); }
      }

      private ElementInfo.ThresholdSet _thresholdSet = new ElementInfo.ThresholdSet();
      public ElementInfo.ThresholdSet ThresholdSet
      {
         get
         {
            return _thresholdSet;
         }

         set
         {
            _thresholdSet = value;
            // Listeners watching DisplayRanges are told to re-read. UpdateUnitDependentProperties
            // raises the same name when the divisor changes, because the scaled ranges depend on
            // both the set and the divisor.
            OnPropertyChanged( "DisplayRanges" );
         }
      }

      #endregion

      #region Public Methods

      public PollDefinitionElementInfo(DispatcherObject dispatcherObject)
      {
         _dispatcherObject = dispatcherObject;

         // Both constructors run this once through the constructor chain, so the column list is
         // complete before any query is built from it.
         InitializeInfoQueryParams();
      }

      public PollDefinitionElementInfo(DispatcherObject dispatcherObject, PollDefinitionElementBasics pollDefinitionElementBasics)
         : this(dispatcherObject)
      {
         // These replace the defaults created by the field initializers. The counter key comes
         // from the supplied basics, so detection and the info query start from that key.
         _pollDefintionElementBasics = pollDefinitionElementBasics;
         _counterKey = pollDefinitionElementBasics.InitialCounterKey;
      }

      private void InitializeInfoQueryParams()
      {
         // Every entry takes a position, including the plain numeric ones, and those positions are
         // what the IndexOf lookups in OnElementInfoQueryCollectionChanged rely on.
         _paramsGetFilterInfoQuery.Add( GetElementsParameters.TITLE ); //_paramCounterTitle
         _paramsGetFilterInfoQuery.Add( 12343 );
         _paramsGetFilterInfoQuery.Add( GetElementsParameters.COUNTER_ID ); //_paramCounterID
         _paramsGetFilterInfoQuery.Add( 37222 );
         _paramsGetFilterInfoQuery.Add( GetElementsParameters.DEFINED_NODE_NAME ); //_paramNodeName
         _paramsGetFilterInfoQuery.Add( 12336 );
         _paramsGetFilterInfoQuery.Add( 1613 );
         _paramsGetFilterInfoQuery.Add( 1597 );
         _paramsGetFilterInfoQuery.Add( 1536 );
         _paramsGetFilterInfoQuery.Add( GetElementsParameters.THRESHOLDSET_LIST ); //_paramThresholdSetList
         _paramsGetFilterInfoQuery.Add( 12338 );
         _paramsGetFilterInfoQuery.Add( GetElementsParameters.THRESHOLDSET_OPERATOR );
         _paramsGetFilterInfoQuery.Add( GetElementsParameters.THRESHOLD_LIST ); //_paramThresholdList
         _paramsGetFilterInfoQuery.Add( GetElementsParameters.WARNING_SEVERITY );
         _paramsGetFilterInfoQuery.Add( GetElementsParameters.THRESHOLD_RESETVALUE );
         _paramsGetFilterInfoQuery.Add( GetElementsParameters.THRESHOLD_TRIGGERVALUE );
         _paramsGetFilterInfoQuery.Add( 36969 );

         _paramsGetFilterInfoQuery.Add( GetElementsParameters.DEFINED_NODE_TITLE );
         _paramsGetFilterInfoQuery.Add( GetElementsParameters.THRESHOLDSET_NAME );
      }

      public void Destroy()
      {
         // Only the info query is destroyed here, and the field is nulled so a later
         // UnsubscribeFromCounterInfoQuery does nothing.
         if (_elementInfoQuery != null)
         {
            _elementInfoQuery.Destroy();
         }

         _elementInfoQuery = null;
      }
      #endregion

      #region INotifyPropertyChanged Members

      public event PropertyChangedEventHandler PropertyChanged;

      protected void OnPropertyChanged(string propertyName)
      {
         if (PropertyChanged != null)
         {
            PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
         }
      }
      #endregion

      #region IElementInfo Members

      public event EventHandler<PollDefinitionInfoEventArgs> ElementInfoChanged;
      public event EventHandler<PollDefinitionInfoEventArgs> ElementInfoDetectionCompleted;
      public event EventHandler ElementInfoQueryProblemOccurred;

      private void RaiseQueryProblemOccurredEvent()
      {
         if (ElementInfoQueryProblemOccurred != null)
         {
            ElementInfoQueryProblemOccurred( this, null );
         }
      }

      private void OnElementInfoQueryCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
      {
         // Only Add and Replace carry NewItems. Remove, Move and Reset notifications are ignored
         // and raise no ElementInfoChanged.
         if (e.Action == NotifyCollectionChangedAction.Add | e.Action == NotifyCollectionChangedAction.Replace)
         {
            foreach (DTObject dtObj in e.NewItems)
            {
               // A null column leaves the value already held by the basics in place rather than
               // clearing it.
               if (dtObj.Values[_paramsGetFilterInfoQuery.IndexOf( GetElementsParameters.TITLE )] != null)
               {
                  _pollDefintionElementBasics.PollDefinitionTitle =
                      dtObj.Values[_paramsGetFilterInfoQuery.IndexOf( GetElementsParameters.TITLE )].ToString();
               }

               if (dtObj.Values[_paramsGetFilterInfoQuery.IndexOf( GetElementsParameters.DEFINED_NODE_NAME )] != null)
               {
                  _pollDefintionElementBasics.NodeName =
                      dtObj.Values[_paramsGetFilterInfoQuery.IndexOf( GetElementsParameters.DEFINED_NODE_NAME )].ToString();
               }

               if (
                  dtObj.Values[_paramsGetFilterInfoQuery.IndexOf( GetElementsParameters.DEFINED_NODE_TITLE )]
                   != null)
               {
                  _pollDefintionElementBasics.NodeTitle =
                      dtObj.Values[_paramsGetFilterInfoQuery.IndexOf( GetElementsParameters.DEFINED_NODE_TITLE )].ToString();
               }



               // When the row has no threshold-set list, ThresholdSet keeps its previous value and
               // no DisplayRanges notification is raised.
               if (dtObj.Values[_paramsGetFilterInfoQuery.IndexOf( GetElementsParameters.THRESHOLDSET_LIST )] != null)
               {
                  List<object> thresholdSetListValues =
                      dtObj.Values[_paramsGetFilterInfoQuery.IndexOf(
                          GetElementsParameters.THRESHOLDSET_LIST )] as List<object>;

                  ElementInfo.ThresholdSet activeThresholdSet = new ElementInfo.ThresholdSet();

                  // Nested threshold-set rows are read with the same IndexOf positions as the
                  // outer row. A set with no counter id is treated as counter 0 and is skipped
                  // unless the tracked counter id is also 0.
                  foreach (DTObject thresholdSetListValue in thresholdSetListValues)
                  {
                     int counterIDThresholdFilter = 0;
                     if (thresholdSetListValue.Values[_paramsGetFilterInfoQuery.IndexOf(
                             GetElementsParameters.COUNTER_ID )]
                         != null)
                     {
                        counterIDThresholdFilter =
                            (int)thresholdSetListValue.Values[_paramsGetFilterInfoQuery.IndexOf(
                                GetElementsParameters.COUNTER_ID )];
                     }

                     if (counterIDThresholdFilter == _counterKey.CounterId)
                     {
                        if (thresholdSetListValue.Values[_paramsGetFilterInfoQuery.IndexOf(
                                GetElementsParameters.THRESHOLDSET_NAME )]
                            != null)
                        {
                           activeThresholdSet.Name = (string)
                              thresholdSetListValue.Values[_paramsGetFilterInfoQuery.IndexOf(
                                  GetElementsParameters.THRESHOLDSET_NAME )];
                        }

                        if (thresholdSetListValue.Values[_paramsGetFilterInfoQuery.IndexOf(
                                GetElementsParameters.THRESHOLDSET_OPERATOR )]
                            != null)
                        {
                           // The operator is stored on the set currently exposed by ThresholdSet,
                           // and is copied into the new set only in the branch below, when a
                           // threshold list is present.
                           _thresholdSet.ThresholdSetOperator =
                              (OPERATOR)
                              thresholdSetListValue.Values[_paramsGetFilterInfoQuery.IndexOf(
                                  GetElementsParameters.THRESHOLDSET_OPERATOR )];
                        }

                        if (thresholdSetListValue.Values[_paramsGetFilterInfoQuery.IndexOf(
                                GetElementsParameters.THRESHOLD_LIST )]
                            != null)
                        {
                           activeThresholdSet.ThresholdSetOperator =
                               _thresholdSet.ThresholdSetOperator;
                           // Empties the items of the set currently exposed by ThresholdSet.
                           // Anyone holding that old set sees it emptied before the new set
                           // replaces it at the end.
                           _thresholdSet.Items.Clear();

                           List<object> thresholdListValues =
                               thresholdSetListValue.Values[_paramsGetFilterInfoQuery.IndexOf(
                                   GetElementsParameters.THRESHOLD_LIST )] as List<object>;

                           foreach (DTObject thresholdListValue in thresholdListValues)
                           {
                              ElementInfo.ThresholdSetItem item = new ElementInfo.ThresholdSetItem();
                              if (thresholdListValue.Values[_paramsGetFilterInfoQuery.IndexOf(
                                      GetElementsParameters.WARNING_SEVERITY )]
                                  != null)
                              {
                                 // The item's display name is taken from its severity, so an item
                                 // without a severity value keeps its default name.
                                 item.ItemSeverity.CurrentSeverity = (int)
                                    thresholdListValue.Values[_paramsGetFilterInfoQuery.IndexOf(
                                        GetElementsParameters.WARNING_SEVERITY )];
                                 item.Name = item.ItemSeverity.Name;
                              }

                              if (thresholdListValue.Values[_paramsGetFilterInfoQuery.IndexOf(
                                      GetElementsParameters.THRESHOLD_RESETVALUE )]
                                  != null)
                              {
                                 // The cast unboxes, so it throws InvalidCastException if the
                                 // stored value is not a double.
                                 item.ResetValue = (double)
                                    thresholdListValue.Values[_paramsGetFilterInfoQuery.IndexOf(
                                        GetElementsParameters.THRESHOLD_RESETVALUE )];
                              }


                              if (thresholdListValue.Values[_paramsGetFilterInfoQuery.IndexOf(
                                      GetElementsParameters.THRESHOLD_TRIGGERVALUE )]
                                  != null)
                              {
                                 item.TriggerValue = (double)
                                    thresholdListValue.Values[_paramsGetFilterInfoQuery.IndexOf(
                                        GetElementsParameters.THRESHOLD_TRIGGERVALUE )];
                              }

                              activeThresholdSet.Items.Add( item );
                           }
                        }
                     }
                  }

                  // Items are sorted ascending by trigger value before bounds are set. Triggers
                  // 90, 50, 70 become 50, 70, 90.
                  activeThresholdSet.Items.Sort( delegate(
                                                    ElementInfo.ThresholdSetItem item1,
                                                    ElementInfo.ThresholdSetItem item2)
                  {
                     return item1.TriggerValue.CompareTo( item2.TriggerValue );
                  } );

                  #region Calculate item start and end

                  // For GT and GE, each item runs from its own trigger to the next item's trigger,
                  // and the last item is open at the top. Triggers 50, 70, 90 give 50–70, 70–90
                  // and 90–double.MaxValue.
                  if ((activeThresholdSet.ThresholdSetOperator == OPERATOR.GT) ||
                      (activeThresholdSet.ThresholdSetOperator == OPERATOR.GE))
                  {
                     for (int i = 0; i < activeThresholdSet.Items.Count; i++)
                     {
                        if (i == activeThresholdSet.Items.Count - 1)
                        {
                           activeThresholdSet.Items[i].Start = activeThresholdSet.Items[i].TriggerValue;
                           activeThresholdSet.Items[i].End = Double.MaxValue;
                           break;
                        }

                        activeThresholdSet.Items[i].Start = activeThresholdSet.Items[i].TriggerValue;
                        activeThresholdSet.Items[i].End = activeThresholdSet.Items[i + 1].TriggerValue;
                     }
                  }
                  else if ((activeThresholdSet.ThresholdSetOperator == OPERATOR.LT) ||
                           (ThresholdSet.ThresholdSetOperator == OPERATOR.LE))
                  {
                     // For the less-than operators, the first item is open at the bottom, and each
                     // later item runs from the previous trigger to its own. Triggers 50, 70, 90
                     // give double.MinValue–50, 50–70 and 70–90. For any other operator, Start and
                     // End stay as ThresholdSetItem created them.
                     if (activeThresholdSet.Items.Count > 0)
                     {
                        activeThresholdSet.Items[0].Start = Double.MinValue;
                        activeThresholdSet.Items[0].End = activeThresholdSet.Items[0].TriggerValue;
                     }

                     for (int i = 0; i < activeThresholdSet.Items.Count; i++)
                     {
                        if (i == activeThresholdSet.Items.Count - 1)
                        {
                           break;
                        }

                        activeThresholdSet.Items[i + 1].Start = activeThresholdSet.Items[i].TriggerValue;
                        activeThresholdSet.Items[i + 1].End = activeThresholdSet.Items[i + 1].TriggerValue;
                     }
                  }

                  #endregion

                  // Assigning through the property rather than the field raises the DisplayRanges
                  // notification.
                  ThresholdSet = activeThresholdSet;
               }
            }

            // Raised once per notification batch, after every new row has been applied, and also
            // when no row carried a threshold list.
            if (ElementInfoChanged != null)
            {
               ElementInfoChanged( sender,
                   new PollDefinitionInfoEventArgs( _dispatcherObject )
                   {
                      PollDefinitionElementInfo = this
                   } );
            }

            // After a successful update, WidgetMessages no longer reports an earlier info-query
            // error.
            _elementInfoQueryWidgetMessage = null;
         }
      }

      private void OnElementInfoQueryProblemOccurred(object sender, ObjectQueryProblemEventArgs e)
      {
         // Warnings are only logged. Any other problem is stored as the info-query message and
         // reported through ElementInfoQueryProblemOccurred.
         if (e.Problem.IsWarning)
         {
            Logger.Instance.Warning( Priority.Medium, String.Format( "Counter info query {0} warning: {1}", e.QueryId.ToString(), e.Problem.ToString() ) );
         }
         else
         {
            StandardMessageType messageType = e.Problem.IsWarning ? StandardMessageType.Warning : StandardMessageType.Error;
            _elementInfoQueryWidgetMessage = new WidgetMessage( messageType, ElementName, "Query Element Info", e.Problem.Message );

            RaiseQueryProblemOccurredEvent();
         }
      }

      private void OnElementDetectionQueryExecuteFinished(object sender, ObjectQueryExecuteResultEventArgs e)
      {
         Logger.Instance.Information( Priority.Medium, "Processing counter by node query result for query: " + e.QueryId.ToString() );

         // The state stays NotExist unless at least one row matches below, including when the
         // result is null or empty.
         _state = ElementInfoState.NotExist;

         List<DTObject> objectList = e.Result;

         if (objectList == null)
         {
            Logger.Instance.Warning( Priority.Medium, String.Format( "Query result for query {0} is null.", e.QueryId.ToString() ) );
         }
         else if (objectList.Count == 0)
         {
            Logger.Instance.Warning( Priority.Medium, String.Format( "Query result for query {0} is empty.", e.QueryId.ToString() ) );
         }
         else
         {
            ObservableCollection<PollDefinitionElementInfo> pollDefinitionElementInfoCollection =
                QueryHelper.ProcessPollDefinitionElementInfoCollection( objectList, _dispatcherObject );

            foreach (PollDefinitionElementInfo pollDefinitionElementInfo in pollDefinitionElementInfoCollection)
            {
               // Rows are matched by sub-type name and counter name. If several rows match, each
               // one overwrites the stored ids and titles and resubscribes. Since
               // SubscribeToCounterInfoQuery destroys the previous info query, only the last match
               // keeps a live subscription.
               if (((PollDefinitionElementBasics)pollDefinitionElementInfo.Basics).SubTypeName ==
                   _pollDefintionElementBasics.SubTypeName
                   &&
                   ((PollDefinitionElementBasics)pollDefinitionElementInfo.Basics).CounterName ==
                   _pollDefintionElementBasics.CounterName)
               {
                  _counterKey.PollDefinitionId = pollDefinitionElementInfo.PollDefinitionId;
                  _pollDefintionElementBasics.PollDefinitionTitle =
                      pollDefinitionElementInfo.PollDefinitionName;
                  _pollDefintionElementBasics.NodeName =
                      ((PollDefinitionElementBasics)pollDefinitionElementInfo.Basics).NodeName;
                  _pollDefintionElementBasics.NodeTitle =
                      ((PollDefinitionElementBasics)pollDefinitionElementInfo.Basics).NodeTitle;


                  _counterKey.CounterId = pollDefinitionElementInfo.CounterId;
                  SubscribeToCounterInfoQuery( CounterKey );
                  _state = ElementInfoState.Exist;
               }
            }
         }

         StandardMessageType messageType;
         // Only a failed lookup sets a message. A successful lookup leaves the field as it was
         // until it is cleared below.
         if (_state == ElementInfoState.NotExist)
         {
            messageType = StandardMessageType.Warning;
            _elementDetectionQueryWidgetMessage = new WidgetMessage(
                messageType, ElementName, "Lookup Element in Service Tree",
                "Could not find the element " + ElementName );
         }

         if (ElementInfoDetectionCompleted != null)
         {
            ElementInfoDetectionCompleted( sender,
                new PollDefinitionInfoEventArgs( _dispatcherObject )
                {
                   PollDefinitionElementInfo = this
                } );
         }

         // The message is available through WidgetMessages only while
         // ElementInfoDetectionCompleted handlers run, and is cleared afterwards.
         _elementDetectionQueryWidgetMessage = null;
      }

      private void OnElementDetectionQueryProblemOccurred(object sender, ObjectQueryProblemEventArgs e)
      {
         if (e.Problem.IsWarning)
         {
            // As with the info query, warnings are only logged. Other problems become the
            // detection message and raise ElementInfoQueryProblemOccurred.
            Logger.Instance.Warning( Priority.Medium, String.Format( "Counter by node query {0} warning: {1}", e.QueryId.ToString(), e.Problem.ToString() ) );
         }
         else
         {
            StandardMessageType messageType = e.Problem.IsWarning ? StandardMessageType.Warning : StandardMessageType.Error;
            _elementDetectionQueryWidgetMessage = new WidgetMessage( messageType, ElementName, "Lookup Element in Service Tree", e.Problem.Message );

            RaiseQueryProblemOccurredEvent();
         }
      }

      /// <summary>
      /// Requests the creation of info query and subscribes to it.
      /// </summary>
      /// <param name="counterKey">Counter key of searched counter filter.</param>
      public void SubscribeToCounterInfoQuery(CounterKey counterKey)
      {
         // The key is replaced before the query is built, so CounterKey, PollDefinitionId and
         // CounterId report the subscribed counter from here on.
         _counterKey = counterKey;
         List<CFStmt> infoConditionFilters =
            QueryHelper.BuildConditionFilterPollDefinition( counterKey.PollDefinitionId );

         List<GFStmt> infoGetFilters = QueryHelper.BuildGetFilter( _paramsGetFilterInfoQuery );

         // The handlers are detached before the old query is destroyed, so notifications from it
         // can no longer reach this instance.
         if (_elementInfoQuery != null)
         {
            _elementInfoQuery.ProblemOccured -= OnElementInfoQueryProblemOccurred;
            _elementInfoQuery.CollectionChanged -= OnElementInfoQueryCollectionChanged;
            _elementInfoQuery.Destroy();
         }

         _elementInfoQuery = new ObjectQuery( _dispatcherObject );
         _elementInfoQuery.ProblemOccured += OnElementInfoQueryProblemOccurred;
         _elementInfoQuery.CollectionChanged += OnElementInfoQueryCollectionChanged;
         // Results arrive through CollectionChanged, and each Add or Replace batch updates the
         // basics and thresholds.
         _elementInfoQuery.Subscribe( "SharedBufferServerPoll", infoGetFilters, infoConditionFilters );
      }

      /// <summary>
      /// Unsubscribes from counter info query
      /// </summary>
      public void UnsubscribeFromCounterInfoQuery()
      {
         if (_elementInfoQuery != null)
         {
            // The query object is kept after unsubscribing. A later SubscribeToCounterInfoQuery
            // destroys it and creates a new one.
            _elementInfoQuery.Unsubscribe();
         }
      }

      #endregion

      public void StartElementInfoDetection(int nodeId)
      {
         // A negative node id returns at once, with the state unchanged and no completion event.
         if (nodeId < 0)
         {
            return;
         }

         // The state stays Pending until OnElementDetectionQueryExecuteFinished sets it to Exist
         // or NotExist.
         _state = ElementInfoState.Pending;

         List<CFStmt> queryConditions =
                QueryHelper.BuildConditionFilterElementDetection( nodeId, this );

         List<GFStmt> getFilters = QueryHelper.BuildGetFilter( QueryHelper.GETFILTER_PARAMS_COUNTER_QUERY, GetElementsParameters.TITLE,
                                                               SORT.ASC );

         // A new detection query is created on each call, and its outcome arrives once through
         // ExecuteFinished or ProblemOccured.
         _elementDetectionQuery = new ObjectQuery( _dispatcherObject );
         _elementDetectionQuery.ProblemOccured += OnElementDetectionQueryProblemOccurred;
         _elementDetectionQuery.ExecuteFinished += OnElementDetectionQueryExecuteFinished;
         _elementDetectionQuery.ExecuteQuery( "SharedBufferServerPoll", getFilters,
                                              queryConditions );
      }

      public string InfoKeyAsString()
      {
         // The string is built from the current counter key, so it changes once detection or a new
         // subscription replaces that key.
         return Utils.BuildCounterKey( _counterKey );
      }

      internal void UpdateUnitDependentProperties(int newUnitDivisor)
      {
         // The same divisor returns early, so no DisplayRanges notification is raised when nothing
         // would change.
         if (_unitDivisor == newUnitDivisor)
         {
            return;
         }

         _unitDivisor = newUnitDivisor;

         // Listeners re-read DisplayRanges, and ScaledRanges now divides by the new value. For
         // example, switching from 1 to 1024 turns a bound of 2048 into 2.
         OnPropertyChanged( "DisplayRanges" );
      }
   }
}
