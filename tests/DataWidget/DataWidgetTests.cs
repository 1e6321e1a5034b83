/*
 * Checks the DataWidget's helpers without a service. The tests cover the unit and divisor chosen
 * for counter values, and how a title pattern narrows the list of macros and is filled from an
 * element's basics. They also cover which control types can show a set of elements and the save
 * and load of an element's basics as XML. The rest check the filter statements built for the
 * object query and how a poll definition row becomes one entry per counter. Each test builds its
 * input by hand and calls the helper directly.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using NMDB;
using Xunit;
using Zalvarex.ControlCenter.Client.Model.ObjectQueryServiceReference;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Constants;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.DataResultStrategy.DataResults;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Types;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.Utilities;

namespace ControlCenter.Tests.DataWidget
{
    public class DataWidgetTests
    {
        [Fact]
        public void CapacityCountersStepUpBy1024AndStopAtGigabytes()
        {
            string unit;
            // Capacity counters scale by powers of 1024: 1023 stays in bytes with divisor 1, 5.5 ×
            // 1024² = 5767168 reaches megabytes, and 3e15, about 2.8 million gigabytes, still gets
            // the gigabyte divisor.
            Assert.Equal(1, StatisticalValuesDataResult.GetUnitDivisor(1023, "Disk/CAPACITY/Used", out unit));
            Assert.Equal("B", unit);
            Assert.Equal(1024 * 1024, StatisticalValuesDataResult.GetUnitDivisor(5.5 * 1024 * 1024, "Disk/CAPACITY/Used", out unit));
            Assert.Equal("MB", unit);
            Assert.Equal(1024 * 1024 * 1024, StatisticalValuesDataResult.GetUnitDivisor(3e15, "Disk/CAPACITY/Used", out unit));
            Assert.Equal("GB", unit);
        }

        [Fact]
        public void PercentAndTimeCountersKeepTheirValues()
        {
            string unit;
            // Percent and time counters keep divisor 1 whatever the value, with the units % and
            // ms; a counter type outside these cases gives an empty unit.
            Assert.Equal(1, StatisticalValuesDataResult.GetUnitDivisor(5000, "%", out unit));
            Assert.Equal("%", unit);
            Assert.Equal(1, StatisticalValuesDataResult.GetUnitDivisor(5000, "Time", out unit));
            Assert.Equal("ms", unit);
            Assert.Equal(1, StatisticalValuesDataResult.GetUnitDivisor(5000, "Count", out unit));
            Assert.Equal("", unit);
        }

        [Fact]
        public void TitleMacrosFollowTheActivePatternAndFillFromTheElement()
        {
            // The builder is given a copy because setting a pattern rewrites the list it holds:
            // after the next assignment the list keeps only the macros used, in the order of the
            // supported list rather than of the pattern.
            var macros = new List<string>(Const.SupportedTitleMacros);
            var builder = new TitleBuilder(macros);
            Assert.Equal("$NodeTitle$ - $ElementName$ - $Property$", builder.ActiveTitlePattern);

            builder.ActiveTitlePattern = "$Property$ on $NodeTitle$";
            Assert.Equal(new[] { "$NodeTitle$", "$Property$" }, macros);
            Assert.False(builder.IsDefaultTitleActive());
            // Reducing the default pattern to the one kept macro leaves just that macro, with none
            // of the separators.
            Assert.Equal("$NodeTitle$", TitleBuilder.BuildPattern(new List<string> { "$NodeTitle$" }, "$NodeTitle$ - $ElementName$ - $Property$"));

            // As the two patterns below show, $NodeTitle$ is filled from NodeTitle, $ElementName$
            // from PollDefinitionTitle and $Property$ from CounterName.
            var basics = new PollDefinitionElementBasics { NodeTitle = "Server 01", PollDefinitionTitle = "SQL instance", CounterName = "CPU" };
            Assert.Equal("CPU on Server 01", basics.BuildElementName(builder.ActiveTitlePattern));
            Assert.Equal("Server 01 - SQL instance - CPU", basics.BuildElementName(PollDefinitionElementBasics.DefaultElementNamePattern));
        }

        [Fact]
        public void AlternativeViewsAreThoseThatShowEveryElement()
        {
            // A single poll definition can be shown by these seven control types, in this order.
            List<AnalyseControlType> single = Const.GetAlternativeAnalyseControlTypes(new List<ElementType> { ElementType.PollDefinition });
            Assert.Equal(new List<AnalyseControlType> { AnalyseControlType.LineChart, AnalyseControlType.BarChart, AnalyseControlType.LinearGaugeHorizontal,
                AnalyseControlType.Bullet, AnalyseControlType.CircularGauge, AnalyseControlType.DigitalGauge, AnalyseControlType.LinearGaugeVertical }, single);

            // A node supplies no data type, so no control can show both; counts must not carry over
            // from one control type to the next.
            Assert.Empty(Const.GetAlternativeAnalyseControlTypes(new List<ElementType> { ElementType.PollDefinition, ElementType.Node }));
            // Listing the same element type twice gives the same list as listing it once.
            Assert.Equal(single, Const.GetAlternativeAnalyseControlTypes(new List<ElementType> { ElementType.PollDefinition, ElementType.PollDefinition }));
        }

        [Fact]
        public void ElementIsSavedAndLoadedAsOneElementNode()
        {
            var doc = new XmlDocument();
            XmlNode data = doc.AppendChild(doc.CreateElement("Data"));
            var basics = new PollDefinitionElementBasics
            {
                InitialPollDefinitionId = 12, InitialCounterId = 261, InitialNodeId = 3, CounterName = "CPU", CounterType = "%",
                SubTypeName = "MSSQL", PollDefinitionTitle = "SQL instance", NodeName = "srv01", NodeTitle = "Server 01"
            };

            // GetXml builds an Element node in the given node's document but leaves it unattached,
            // so the caller must append it; the element kind is written to its ElementType
            // attribute.
            XmlNode element = basics.GetXml(data);
            Assert.Null(element.ParentNode);
            Assert.Equal("Element", element.Name);
            Assert.Equal("PollDefinition", element.Attributes["ElementType"].Value);

            var loaded = new PollDefinitionElementBasics();
            loaded.LoadFromXml(element);
            // The key joins the poll definition id and the counter id with an underscore: 12 and
            // 261 give 12_261.
            Assert.Equal("12_261", loaded.BuildBasicsKey());
            Assert.Equal(3, loaded.InitialNodeId);
            Assert.Equal(new[] { "CPU", "%", "MSSQL", "SQL instance", "srv01", "Server 01" },
                new[] { loaded.CounterName, loaded.CounterType, loaded.SubTypeName, loaded.PollDefinitionTitle, loaded.NodeName, loaded.NodeTitle });
        }

        [Fact]
        public void QueriesSelectByPropertyAndFetchSorted()
        {
            var info = new PollDefinitionElementInfo(null, new PollDefinitionElementBasics { SubTypeName = "MSSQL" });
            // Each predicate on a property is followed by an equality test: property 1536 equal to
            // the id passed in (3), then property 36969 equal to the subtype name.
            List<CFStmt> detection = QueryHelper.BuildConditionFilterElementDetection(3, info);
            Assert.Equal(new List<CFMethod> { CFMethod.Predicate, CFMethod.Predicate_eq, CFMethod.Predicate, CFMethod.Predicate_eq }, detection.ConvertAll(c => c.Method));
            Assert.Equal(new object[] { 1536, 3, 36969, "MSSQL" }, detection.ConvertAll(c => c.Params[0]));

            // The get filter first names the keys to fetch, then adds 1330 with 0 to the sort list
            // for TITLE in ascending order.
            List<GFStmt> get = QueryHelper.BuildGetFilter(new List<int> { 1, 1330 }, GetElementsParameters.TITLE, SORT.ASC);
            Assert.Equal(new object[] { 1, 1330 }, get[0].Params);
            Assert.Equal(GFMethod.AddToSortlist, get[1].Method);
            Assert.Equal(new object[] { 1330, 0 }, get[1].Params);
        }

        /// <summary>
        /// Builds a counter row of twelve cells with only the name (cell 1), id (cell 3) and type
        /// (cell 6) filled; the other cells stay null.
        /// </summary>
        private static DTObject Counter(int id, string name, string type)
        {
            var values = new List<object>(new object[12]);
            values[3] = id;
            values[1] = name;
            values[6] = type;
            return new DTObject { Values = values };
        }

        [Fact]
        public void PollDefinitionGivesOneEntryPerPolledCounterAndOneForResponseTime()
        {
            // Columns in the order of QueryHelper.GETFILTER_PARAMS_COUNTER_QUERY.
            var node = new DTObject { Values = new List<object> { 12, "SQL instance", 3, 0, 0,
                new List<object> { Counter(261, "CPU", "%"), Counter(1573, "C_NONE", ""), Counter(300, "Used", "Disk/CAPACITY/") },
                "", true, "MSSQL", 3, "srv01", "Server 01" } };

            ObservableCollection<PollDefinitionElementInfo> entries = QueryHelper.ProcessPollDefinitionElementInfoCollection(new List<DTObject> { node }, null);

            // The C_NONE counter 1573 gets no entry, the other two keep their order, and a
            // response time entry, counter 1597, is added after them.
            Assert.Equal(new[] { 261, 300, 1597 }, new[] { entries[0].CounterId, entries[1].CounterId, entries[2].CounterId });
            var responseTime = (PollDefinitionElementBasics)entries[2].Basics;
            Assert.Equal("Response Time", responseTime.CounterName);
            Assert.Equal("Time", responseTime.CounterType);
            var cpu = (PollDefinitionElementBasics)entries[0].Basics;
            Assert.Equal(new object[] { "CPU", "%", "MSSQL", "Server 01", 12 }, new object[] { cpu.CounterName, cpu.CounterType, cpu.SubTypeName, cpu.NodeTitle, entries[0].PollDefinitionId });
        }
    }
}
