/*
 * Keeps a UI-bindable collection of DTObject rows in step with a server-side query that the shared
 * ObjectQueryService singleton runs under this instance's Guid. The constructor registers an
 * observer with the service, and the service feeds change batches and problems back through that
 * observer into NotifyCollectionChanged and NotifyProblemOccured, which insert, remove, move,
 * update or clear rows and report progress. Subscribe, ChangeCondition and ExecuteQuery need a
 * logged-in user and otherwise raise a warning through ProblemOccured, while IsSubscribed gates
 * repeat subscriptions and unsubscribes. A Progress of 100 marks an idle or finished query and 0 a
 * freshly started subscription. Destroy undoes the constructor's registrations.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using Zalvarex.ControlCenter.Client.Model.ObjectQueryServiceReference;
using Zalvarex.ControlCenter.SharedData;
using Zalvarex.ControlCenter.Services.Logger;

namespace Zalvarex.ControlCenter.Client.Model
{
  public class ObjectQuery : ObservableCollection<DTObject>
  {
    #region events

    public event EventHandler<SessionCreatedEventArgs> SessionCreated;
    public event EventHandler<SessionClosedEventArgs> SessionClosed;
    public event EventHandler<ObjectQueryProblemEventArgs> ProblemOccured;
    public event EventHandler<ObjectQueryExecuteResultEventArgs> ExecuteFinished;
    public event EventHandler<ObjectQueryProgressChangedEventArgs> ProgressChanged;

    #endregion

    #region privates

    /// <summary>
    /// Identity under which the service routes callbacks to this query; it is fixed for the
    /// object's lifetime.
    /// </summary>
    private Guid _queryId;
    private Dispatcher _dispatcher;
    private IObjectQueryServiceObserver _observer;
    /// <summary>
    /// Remembers the arguments of the last Subscribe call, even one refused for lack of a login, so
    /// the parameterless Subscribe can replay it.
    /// </summary>
    private SubscriptionParameter _lastSubscriptionParam;

    /// <summary>
    /// Starts at 100, so a query that has never subscribed reads as complete.
    /// </summary>
    private int _progress = 100;
    private bool _isSubscribed;

    #endregion

    #region properties

    public Guid QueryId
    {
      get { return _queryId; }
    }

    public int Progress
    {
      get { return _progress; }
      // The value is stored first, then ProgressChanged is raised synchronously on the UI
      // dispatcher, so the setter blocks until the handlers have finished.
      internal set 
      {
        _progress = value;
        _dispatcher.Invoke(new Action(() =>
                                        {
                                          if (ProgressChanged != null)
                                          {
                                            ProgressChanged(this,
                                                            new ObjectQueryProgressChangedEventArgs()
                                                              {QueryId = _queryId, Progress = _progress});
                                          }
                                        }));
      }
    }

    public bool IsSubscribed
    {
      get { return _isSubscribed; }
      private set { _isSubscribed = value; }
    }

    #endregion

    #region contructors

    /// <summary>
    /// Takes the dispatcher from any WPF object so events and Clear calls can be marshalled to that
    /// object's thread. The observer is created before attach because the service keeps it under
    /// the new id.
    /// </summary>
    public ObjectQuery(DispatcherObject dispatcherObject)
    {
      _dispatcher = dispatcherObject.Dispatcher;
      _queryId = Guid.NewGuid();

      _observer = new ObjectQueryServiceObserver(this);

      Logger.Instance.Information(Priority.Low, string.Format("Query {0} created.", _queryId.ToString()));

      ObjectQueryService.Instance.attach(_queryId, _observer);
      ObjectQueryService.Instance.SessionCreated += ObjectQueryService_SessionCreated;
      ObjectQueryService.Instance.SessionClosed += ObjectQueryService_SessionClosed;

    }

    /// <summary>
    /// Runs the same teardown as Destroy when the object is collected.
    /// </summary>
    ~ObjectQuery()
    {
      Destroy();
    } 
    #endregion

    #region public members
    
    /// <summary>
    /// Parameters are saved before the login check so a refused attempt can be retried with
    /// Subscribe(). IsSubscribed and Progress 0 are set and the rows are cleared on the dispatcher
    /// before the service request goes out, so rows from an earlier subscription are gone before
    /// new ones arrive.
    /// </summary>
    public void Subscribe(string sharedBufferName, List<GFStmt> getFilter, List<CFStmt> cndFilter)
    {
      if (IsSubscribed) 
        return;
      _lastSubscriptionParam = new SubscriptionParameter() { SharedBufferName = sharedBufferName, GetFilter = getFilter, CndFilter = cndFilter };

      if (!MainService.Instance.IsLoggedIn)
      {
        Logger.Instance.Warning(Priority.Low, string.Format("The subscription for query {0} can not be executed, because no user is currently logged on to the server.", _queryId));
        NotifyProblemOccured(_queryId, new Problem() { IsWarning = true, Message = "The subscription can not be executed, because no user is currently logged on to the server." });
        return;
      }

      IsSubscribed = true;
      Progress = 0;

      _dispatcher.Invoke(new Action(() => Clear()));

      Logger.Instance.Information(Priority.Low, string.Format("Subscribe query {0}.", _queryId.ToString()));

      ObjectQueryService.Instance.Subscribe(_queryId, sharedBufferName, getFilter, cndFilter);
    }

    /// <summary>
    /// Replays the stored parameters through the overload above, which repeats the subscribed and
    /// login checks; with nothing stored it only warns.
    /// </summary>
    public void Subscribe()
    {
      if (IsSubscribed) 
        return;

      if (!MainService.Instance.IsLoggedIn)
      {
        Logger.Instance.Warning(Priority.Low, string.Format("The subscription for query {0} can not be executed, because no user is currently logged on to the server.", _queryId));
        NotifyProblemOccured(_queryId, new Problem() { IsWarning = true, Message = "The subscription can not be executed, because no user is currently logged on to the server." });
        return;
      }

      Logger.Instance.Information(Priority.Low, string.Format("Subscribe query {0}.", _queryId.ToString()));

      if (_lastSubscriptionParam != null)
      {
        Subscribe(_lastSubscriptionParam.SharedBufferName, _lastSubscriptionParam.GetFilter,
                  _lastSubscriptionParam.CndFilter);
      }
      else
      {
        Logger.Instance.Warning(Priority.Low, string.Format("No subscription paramter set for query {0}.", _queryId.ToString()));
        NotifyProblemOccured(_queryId, new Problem() { IsWarning = true, Message = "No subscription paramter set."});
      }
    }

    /// <summary>
    /// Returns quietly when no user is logged in or nothing is subscribed, leaving IsSubscribed
    /// unchanged; otherwise it tells the service, resets Progress to 100 and clears the rows on the
    /// dispatcher.
    /// </summary>
    public void Unsubscribe()
    {
      if (!MainService.Instance.IsLoggedIn) return;
      if (!IsSubscribed) return;

      Logger.Instance.Information(Priority.Low, string.Format("Unsubscribe query {0}.", _queryId.ToString()));

      ObjectQueryService.Instance.Unsubscribe(_queryId);
      IsSubscribed = false;
      Progress = 100;

      _dispatcher.Invoke(new Action(() => Clear()));
    }

    /// <summary>
    /// Sends only the new condition filter to the service; the stored subscription parameters keep
    /// the previous condition list, so a later parameterless Subscribe replays the old one. The
    /// login check comes first, so a logged-out caller gets a warning even when nothing is
    /// subscribed.
    /// </summary>
    public void ChangeCondition(List<CFStmt> newCndFilter)
    {
      if (!MainService.Instance.IsLoggedIn)
      {
        Logger.Instance.Warning(Priority.Low, string.Format("The conditions for query {0} can not be changed, because no user is currently logged on to the server.", _queryId));
        NotifyProblemOccured(_queryId, new Problem() { IsWarning = true, Message = "The conditions can not be changed, because no user is currently logged on to the server." });
        return;
      }

      if (!IsSubscribed) 
        return;

      Logger.Instance.Information(Priority.Low,
        string.Format("Change filter conditions of query {0}.", _queryId.ToString()));

      ObjectQueryService.Instance.ChangeCondition(_queryId, newCndFilter);
    }

    /// <summary>
    /// Unlike Subscribe, it neither checks nor changes IsSubscribed, Progress or the rows.
    /// </summary>
    public void ExecuteQuery(string sharedBufferName, List<GFStmt> getFilter, List<CFStmt> cndFilter)
    {
      if (!MainService.Instance.IsLoggedIn)
      {
        Logger.Instance.Warning(Priority.Low,
                                string.Format("Can not execute query {0}: No user is logged on.", _queryId));
        NotifyProblemOccured(_queryId,
                             new Problem()
                               {
                                 IsWarning = true,
                                 Message = "The query can not be executed, because no user is currently logged on to the server."
                               });
        return;
      }

      Logger.Instance.Information(Priority.Low, string.Format("Execute query {0}.", _queryId.ToString()));

      ObjectQueryService.Instance.ExecuteQuery(_queryId, sharedBufferName, getFilter, cndFilter);
    }

    /// <summary>
    /// Unsubscribe does nothing when no user is logged in, so in that case only the detach and the
    /// unhooking of events take effect.
    /// </summary>
    public void Destroy()
    {
      Unsubscribe();
      ObjectQueryService.Instance.detach(_queryId);
      ObjectQueryService.Instance.SessionCreated -= ObjectQueryService_SessionCreated;
      ObjectQueryService.Instance.SessionClosed -= ObjectQueryService_SessionClosed;
    }

    #endregion

    #region observer Handlers

    /// <summary>
    /// The sender passed to SessionClosed handlers is the query id, not this object. The
    /// subscription flag and progress are reset locally, without a call to the service.
    /// </summary>
    private void ObjectQueryService_SessionClosed(object sender, SessionClosedEventArgs e)
    {
      Logger.Instance.Information(Priority.Low, string.Format("Query {0} Session {1} closed.", _queryId.ToString(), e.SessionId));

      _dispatcher.Invoke(new Action(() =>
                                      {
                                        if (SessionClosed != null)
                                        {
                                          SessionClosed(_queryId, e);
                                        }
                                      }));
      IsSubscribed = false;
      Progress = 100;

    }

    /// <summary>
    /// Only forwards the notification on the dispatcher; it does not resubscribe.
    /// </summary>
    private void ObjectQueryService_SessionCreated(object sender, SessionCreatedEventArgs e)
    {
      Logger.Instance.Information(Priority.Low, string.Format("Query {0} Session {1} created.", _queryId.ToString(), e.SessionId));

      _dispatcher.Invoke(new Action(() =>
                                      {
                                        if (SessionCreated != null)
                                        {
                                          SessionCreated(_queryId, e);
                                        }
                                      }));
    }

    #endregion

    #region internal functions

    /// <summary>
    /// Lets the observer expose this query's dispatcher.
    /// </summary>
    internal Dispatcher Dispatcher
    {
      get { return _dispatcher; }
    }

    #endregion

    #region internal notification members

    /// <summary>
    /// Applies one batch from the service to the rows. Progress takes the batch value when the last
    /// item in the list is handled, or at once when the batch is empty; for example, a batch of 3
    /// with progress 60 leaves Progress unchanged until its third item. Each item runs in its own
    /// try block, so an item that throws is logged and the rest still run.
    /// </summary>
    internal void NotifyCollectionChanged(Guid queryId, int progress, ChangeAction action, List<DTObject> items)
    {
      DTObject lastItem = null;
      if (items.Count > 0)
      {
        lastItem = items[items.Count - 1];
      }
      else
      {
        Progress = progress;
      }

      switch (action)
      {
        #region Added

        // When anyone listens to ExecuteFinished, the whole batch goes to those handlers, raised
        // directly rather than through the dispatcher, and the rows are left untouched.
        case ChangeAction.Added:
          if (ExecuteFinished != null)
          {
            ExecuteFinished(this, new ObjectQueryExecuteResultEventArgs() {QueryId = queryId, Result = items});
          }
          else
          {
            // Items are inserted in ascending Index order so each index refers to the list as
            // built so far; with rows 0..2 and items at 1 and 0, the item for 0 goes in first and
            // the item for 1 lands right after it. Progress is still tied to the last item of the
            // unsorted batch.
            List<DTObject> insert = new List<DTObject>(from p in items orderby p.Index select p);
            foreach (DTObject item in insert)
            {
              try
              {
                // A negative index ends the loop. Because negatives sort first, one negative index
                // skips the whole batch and Progress keeps its old value, but the renumbering
                // below still runs.
                if (item.Index < 0)
                {
                  Logger.Instance.Warning(Priority.Low,
                                          string.Format("Query: {0} ChangeAction: {1} ObjectId: {2} Invalid index: {3}",
                                                        queryId, action.ToString(), item.Id.ToString(),
                                                        item.Index.ToString()));
                  break;
                }
                else
                {
                  // Progress is tied to the batch's last item in its original order, which after
                  // sorting may come early or late in this loop.
                  if (item == lastItem) Progress = progress;
                  // An index past the last position appends; for example with Count 3, index 2
                  // goes in before the last item, and index 3 or index 7 append at the end.
                  if (item.Index < Count)
                  {
                    Logger.Instance.Information(Priority.Low,
                                                string.Format("Query: {0} Action: {1} ObjectId: {2} InsertAt({3})",
                                                              queryId, action.ToString(), item.Id.ToString(),
                                                              item.Index.ToString()));
                    base.Insert(item.Index, item);
                  }
                  else
                  {
                    Logger.Instance.Information(Priority.Low,
                                                string.Format("Query: {0} Action: {1} ObjectId: {2} Count: {3} Add()",
                                                              queryId, action.ToString(), item.Id.ToString(),
                                                              Count.ToString()));
                    Add(item);
                  }
                }
              }
              catch (Exception ex)
              {
                Logger.Instance.Exception(ex);
              }
            }
            // Renumbers every row to its position so Index again equals the list position; with
            // rows A0 B1 and an insert at 0, the result is X0 A1 B2.
            for (int i = 0; i < Count; i++)
            {
              this[i].Index = i;
            }
          }
          break;

        #endregion

        #region Removed

        // Rows are found by Id, not by reference; Single throws when none or more than one match,
        // which is logged and skips only that item.
        case ChangeAction.Removed:
          foreach (DTObject item in items)
          {
            try
            {
              if (item == lastItem) Progress = progress;

              DTObject remove = this.Single(o => o.Id == item.Id);
              Logger.Instance.Information(Priority.Low,
                                          string.Format("Query: {0} Action: {1} ObjectId: {2} RemoveAt({3})", queryId,
                                                        action.ToString(), remove.Id.ToString(),
                                                        remove.Index.ToString()));
              Remove(remove);
            }
            catch (Exception ex)
            {
              Logger.Instance.Exception(ex);
            }
          }
          break;

        #endregion

        #region Changed

        case ChangeAction.Changed:
          foreach (DTObject item in items)
          {
            try
            {
              if (item == lastItem) Progress = progress;

              DTObject change = this.Single(o => o.Id == item.Id);
              // Moves the row to the reported position and records its new Index; the Index values
              // of the other rows are not renumbered here.
              if (change.Index != item.Index)
              {
                Logger.Instance.Information(Priority.Low,
                                            string.Format("Query: {0} Action: {1} ObjectId: {2} Move({3}, {4})", queryId,
                                                          action.ToString(), change.Id.ToString(), change.Index.ToString(),
                                                          item.Index.ToString()));
                MoveItem(change.Index, item.Index);
                change.Index = item.Index;
              }
              // Merges values by position, with null meaning unchanged: old [a, b, c] and incoming
              // [null, x, null] give [a, x, c].
              int index = 0;
              foreach (object v in item.Values)
              {
                if (v != null)
                {
                  change.Values[index] = v;
                }
                index++;
              }
              Logger.Instance.Information(Priority.Low,
                                          string.Format("Query: {0} Action: {1} ObjectId: {2} SetItem({3})", queryId,
                                                        action.ToString(), change.Id.ToString(), change.Index.ToString()));
              // Writing the same row back at its index raises a replace notification, so bound
              // views refresh the changed values.
              SetItem(change.Index, change);
            }
            catch (Exception ex)
            {
              Logger.Instance.Exception(ex);
            }
          }
          break;

        #endregion

        #region Cleared

        // Cleared always updates Progress, whatever the item list holds.
        case ChangeAction.Cleared:
          try
          {
            Progress = progress;
            Logger.Instance.Information(Priority.Low, string.Format("Query: {0} Action: {1}", queryId, action.ToString()));
            Clear();
          }
          catch (Exception ex)
          {
            Logger.Instance.Exception(ex);
          }
          break;

          #endregion
      }
    }

    /// <summary>
    /// Errors reset Progress to 100; warnings leave it as it is. The event is raised on the calling
    /// thread, not through the dispatcher.
    /// </summary>
    internal void NotifyProblemOccured(Guid queryId, Problem problem)
    {
      if (problem.IsWarning)
      {
        Logger.Instance.Warning(Priority.Low, string.Format("Query {0} Warning: {1}", queryId.ToString(), problem.Message));
      }
      else
      {
        Progress = 100;
        Logger.Instance.Error(string.Format("Query {0} Error: {1}", queryId.ToString(), problem.Message));
      }

      if (ProblemOccured != null)
      {
        ProblemOccured(this, new ObjectQueryProblemEventArgs() { Problem = problem, QueryId = queryId });
      }
    }

    #endregion
  }
}
