/*
 * Event data for ObjectQuery's ProblemOccured, ExecuteFinished and ProgressChanged events, each
 * carrying the query id plus one payload. Setters are internal, so only this assembly fills them,
 * which ObjectQuery does through object initializers.
 */
using System;
using System.Collections.Generic;
using Zalvarex.ControlCenter.Client.Model.ObjectQueryServiceReference;
using Zalvarex.ControlCenter.SharedData;


namespace Zalvarex.ControlCenter.Client.Model
{
  public class ObjectQueryProblemEventArgs : EventArgs
  {
    #region properties
    private Guid _queryId;
    private Problem _problem;

    public Guid QueryId
    {
      get { return _queryId; }
      internal set { _queryId = value; }
    }

    public Problem Problem
    {
      get { return _problem; }
      internal set { _problem = value; }
    } 
    #endregion
  }

  public class ObjectQueryExecuteResultEventArgs : EventArgs
  {
    #region properties
    private Guid _queryId;
    private List<DTObject> _result;

    public Guid QueryId
    {
      get { return _queryId; }
      internal set { _queryId = value; }
    }

    /// <summary>
    /// Holds the very batch list ObjectQuery received, not a copy, so handlers that change it
    /// change that batch.
    /// </summary>
    public List<DTObject> Result
    {
      get { return _result; }
      internal set { _result = value; }
    } 
    #endregion
  }

  public class ObjectQueryProgressChangedEventArgs : EventArgs
  {
    #region properties
    private Guid _queryId;
    private int _progress;

    public Guid QueryId
    {
      get { return _queryId; }
      internal set { _queryId = value; }
    }

    public int Progress
    {
      get { return _progress; }
      internal set { _progress = value; }
    }
    #endregion
  }

}
