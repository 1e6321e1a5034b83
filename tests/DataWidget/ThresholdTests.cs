using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;
using NMDB;
using Xunit;
using Zalvarex.ControlCenter.Client.Components.IF;
using Zalvarex.ControlCenter.Client.Model.ObjectQueryServiceReference;
using Zalvarex.ControlCenter.Client.Model.StatisticalValueServiceReference;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.DataResultStrategy;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.DataResultStrategy.DataResults;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy.ElementInfo;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy.Elements;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types;

namespace ControlCenter.Tests.DataWidget
{
    /// <summary>
    /// The info query's rows reach the element info through the ObjectQuery's CollectionChanged,
    /// which needs the WCF service; the tests raise that handler with rows in the query's column
    /// order, as the query would.
    /// </summary>
    public class ThresholdTests
    {
        // Positions of the info query's columns (PollDefinitionElementInfo.InitializeInfoQueryParams).
        private const int Columns = 19, Title = 0, CounterId = 2, NodeName = 4, SetList = 9, Operator = 11,
            ThresholdList = 12, Severity = 13, ResetValue = 14, TriggerValue = 15, NodeTitle = 17, SetName = 18;

        /// <summary>
        /// Feeds hand-made info rows to a poll definition element, then checks the threshold set it
        /// builds and the severity it gives a data result. Row makes a row of Columns cells from
        /// alternating column index and value arguments, leaving every other cell null. Threshold
        /// and InfoRow nest such rows as the info query returns them, and Deliver hands the top row
        /// to the element's info. Result makes a complete data result; once it is assigned to the
        /// element, the severity can be read from the band its valid values fall in.
        /// </summary>
        private static DTObject Row(params object[] cells)
        {
            var values = new List<object>(new object[Columns]);
            for (int i = 0; i < cells.Length; i += 2)
                values[(int)cells[i]] = cells[i + 1];
            return new DTObject { Values = values };
        }

        private static DTObject Threshold(int severity, double trigger)
        {
            // The reset value sits one below the trigger; only the trigger and the severity are
            // checked in these tests.
            return Row(Severity, severity, ResetValue, trigger - 1, TriggerValue, trigger);
        }

        private static DTObject InfoRow(int counterId, OPERATOR op, params DTObject[] thresholds)
        {
            // The set for the counter comes second in the set list, after a set for the next
            // counter id, so the info has to choose the set by counter id rather than by position.
            DTObject set = Row(CounterId, counterId, SetName, "CPU load", Operator, op, ThresholdList, new List<object>(thresholds));
            DTObject other = Row(CounterId, counterId + 1, SetName, "other counter", Operator, OPERATOR.LT, ThresholdList, new List<object> { Threshold(1, 5) });
            return Row(Title, "SQL instance", NodeName, "srv01", NodeTitle, "Server 01", SetList, new List<object> { other, set });
        }

        private static PollDefinitionElement NewElement()
        {
            var basics = new PollDefinitionElementBasics { InitialPollDefinitionId = 12, InitialCounterId = 261, CounterName = "CPU", CounterType = "%" };
            return new PollDefinitionElement(null, basics);
        }

        private static void Deliver(PollDefinitionElementInfo info, DTObject row)
        {
            // The handler is private, so it is found by reflection and called with a null sender
            // and an Add of the single row, as the query's collection change would raise it.
            MethodInfo handler = typeof(PollDefinitionElementInfo).GetMethod("OnElementInfoQueryCollectionChanged", BindingFlags.Instance | BindingFlags.NonPublic);
            handler.Invoke(info, new object[] { null, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, new List<DTObject> { row }) });
        }

        private static StatisticalValuesDataResult Result(params double[] values)
        {
            var result = new StatisticalValuesDataResult(false, true, InteractionMode.View, null);
            var list = new List<StatisticalValue>();
            foreach (double value in values)
                list.Add(new StatisticalValue { TimeStamp = new DateTime(2026, 1, 1), Value = value, IsError = double.IsNaN(value) });
            result.AddValues(list);
            result.State = DataResultState.Complete;
            return result;
        }

        [Fact]
        public void InfoRowGivesTheCountersBandsAndTheAverageItsSeverity()
        {
            PollDefinitionElement element = NewElement();
            var info = (PollDefinitionElementInfo)element.ElementInfo;
            bool changed = false;
            element.ElementInfoChanged += (s, e) => changed = true;

            // The thresholds arrive out of order, 95, 50 and 80; under GT each band starts at its
            // trigger and ends at the next higher one, and the top band runs to double.MaxValue.
            Deliver(info, InfoRow(261, OPERATOR.GT, Threshold(2, 95), Threshold(4, 50), Threshold(3, 80)));

            ThresholdSet set = info.ThresholdSet;
            Assert.True(changed);
            Assert.Equal("CPU load", set.Name);
            Assert.Equal(OPERATOR.GT, set.ThresholdSetOperator);
            Assert.Equal(new[] { 50d, 80d, 95d }, set.Items.ConvertAll(i => i.Start));
            Assert.Equal(new[] { 80d, 95d, double.MaxValue }, set.Items.ConvertAll(i => i.End));
            Assert.Equal("Server 01", ((PollDefinitionElementBasics)info.Basics).NodeTitle);

            // 82 and 88 both lie in the 80 to 95 band of severity 3; the NaN is only reported as
            // one error value, and the percent unit is not scaled.
            element.DataResult = Result(82, 88, double.NaN);
            Assert.Equal(3, element.Severity.CurrentSeverity);
            Assert.Equal("Result contains 1 error values.", element.DataResult.WidgetMessage.MessageText);
            Assert.Equal("%", element.DataResult.ScaledUnit);

            // 97 is above the highest trigger, in the band of severity 2.
            element.DataResult = Result(97);
            Assert.Equal(2, element.Severity.CurrentSeverity);
        }

        [Fact]
        public void LessThanSetsRunUpToEachTriggerFromTheOpenBottom()
        {
            PollDefinitionElement element = NewElement();
            var info = (PollDefinitionElementInfo)element.ElementInfo;

            // Under LE the bands run the other way: the lowest starts at double.MinValue and each
            // ends at its trigger, so 4 falls below 10, into severity 6.
            Deliver(info, InfoRow(261, OPERATOR.LE, Threshold(5, 20), Threshold(6, 10)));

            Assert.Equal(new[] { double.MinValue, 10d }, info.ThresholdSet.Items.ConvertAll(i => i.Start));
            Assert.Equal(new[] { 10d, 20d }, info.ThresholdSet.Items.ConvertAll(i => i.End));
            element.DataResult = Result(4);
            Assert.Equal(6, element.Severity.CurrentSeverity);
        }

        [Fact]
        public void ResultWithoutValidValuesHasNoSeverity()
        {
            var basics = new PollDefinitionElementBasics { InitialCounterId = 7, CounterType = "Disk/CAPACITY/" };
            var element = new PollDefinitionElement(null, basics);
            var info = (PollDefinitionElementInfo)element.ElementInfo;
            // The element's counter id 7 matches the set that InfoRow builds for counter 7.
            Deliver(info, InfoRow(7, OPERATOR.GT, Threshold(3, 2048)));

            // With its only value an error, the result has no valid value, so the severity falls
            // to 0 even though a threshold set is present.
            element.DataResult = Result(double.NaN);

            Assert.Equal(0, element.Severity.CurrentSeverity);
            Assert.Equal("Result does not have any value.", element.DataResult.WidgetMessage.MessageText);
        }
    }
}
