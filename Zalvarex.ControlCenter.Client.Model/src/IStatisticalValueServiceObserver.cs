/*
 * Declares what a receiver of statistical value results provides: a Dispatcher, callbacks for
 * plain and grouped result lists that each carry a progress value, and one for a reported Problem.
 */
using System.Collections.Generic;
using System.Windows.Threading;
using Zalvarex.ControlCenter.Client.Model.StatisticalValueServiceReference;
using Zalvarex.ControlCenter.SharedData;
using Zalvarex.ControlCenter.Services.Logger;

namespace Zalvarex.ControlCenter.Client.Model
{
    public interface IStatisticalValueServiceObserver
    {
        Dispatcher Dispatcher { get; }

        void StatValResultsAdded(int progress, List<StatisticalValueResult> results);

        void StatValGroupedResultsAdded(int progress, List<StatisticalValueGroupedResult> results);

        void ProblemOccurred(Problem problem);
    }
}
