/*
 * WCF duplex callback that receives the server's change batches and problem reports and forwards
 * each, unchanged, to the ObjectQueryService it was created with.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Zalvarex.ControlCenter.Client.Model.ObjectQueryServiceReference;
using Zalvarex.ControlCenter.SharedData;

namespace Zalvarex.ControlCenter.Client.Model
{
  /// <summary>
  /// ConcurrencyMode.Multiple with UseSynchronizationContext false lets calls arrive concurrently
  /// on WCF worker threads instead of the UI thread, so the forwarded calls also run off the UI
  /// thread.
  /// </summary>
  [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
  class ObjectQueryServiceCallback : IObjectQueryServiceCallback
  {
    private ObjectQueryService _service;

    public ObjectQueryServiceCallback(ObjectQueryService service)
    {
      _service = service;
    }

    #region IObjectQueryServiceCallback Members

    public void CollectionChanged(Guid observerId, int progress, ChangeAction action, List<DTObject> changedItems)
    {
      _service.NotityCollectionChanged(observerId, progress, action, changedItems);
    }

    public void ProblemOccurred(Guid observerId, Problem problem)
    {
      _service.NotifyProblemOccured(observerId, problem);
    }

    #endregion
  }
}
