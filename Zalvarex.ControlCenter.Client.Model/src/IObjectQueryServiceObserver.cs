/*
 * Declares what a receiver of object query results provides: a Dispatcher, a callback for
 * collection changes carrying an observer id, progress, change action and changed items, and one
 * for a reported Problem.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using Zalvarex.ControlCenter.Client.Model.ObjectQueryServiceReference;
using Zalvarex.ControlCenter.SharedData;
using Logger = Zalvarex.ControlCenter.Services.Logger.Logger;
using Priority = Zalvarex.ControlCenter.Services.Logger.Priority;

namespace Zalvarex.ControlCenter.Client.Model
{
    public interface IObjectQueryServiceObserver
    {
        Dispatcher Dispatcher { get; }

        void CollectionChanged(Guid observerId, int progress, ChangeAction action, List<DTObject> changedItems);

        void ProblemOccured(Guid observerId, Problem problem);
    }
}
