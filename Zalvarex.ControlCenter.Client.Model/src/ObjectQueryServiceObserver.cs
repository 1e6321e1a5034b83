/*
 * Per-query adapter that the ObjectQueryService holds under a query id: it passes each change
 * batch and problem to the ObjectQuery that created it and exposes that query's dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using Zalvarex.ControlCenter.Client.Model.ObjectQueryServiceReference;
using Zalvarex.ControlCenter.SharedData;

namespace Zalvarex.ControlCenter.Client.Model
{
  class ObjectQueryServiceObserver : IObjectQueryServiceObserver
  {
    #region privates

    private ObjectQuery _query;

    #endregion

    #region constructor

    public ObjectQueryServiceObserver(ObjectQuery query)
    {
      _query = query;
    }

    #endregion

    #region IObjectQueryServiceObserver Members

    public void CollectionChanged(Guid queryId, int progress, ChangeAction action, List<DTObject> changedItems)
    {
      _query.NotifyCollectionChanged(queryId, progress, action, changedItems);
    }

    public void ProblemOccured(Guid queryId, Problem problem)
    {
      _query.NotifyProblemOccured(queryId, problem);
    } 

    #endregion

    #region properties

    /// <summary>
    /// Reads through to the query, so it returns the dispatcher taken from the object passed to the
    /// ObjectQuery constructor.
    /// </summary>
    public Dispatcher Dispatcher
    {
      get { return _query.Dispatcher; }
    }
    #endregion
  }
}
