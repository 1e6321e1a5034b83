// The members of the statistical value data contracts that the data widget reads: each result's counter and its values.
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Zalvarex.ControlCenter.SharedData;

namespace Zalvarex.ControlCenter.Client.Model.StatisticalValueServiceReference
{
    public partial class StatisticalValueResult
    {
        [DataMember] public CounterKey CounterKey { get; set; }
        [DataMember] public List<StatisticalValue> Values { get; set; }
    }

    public partial class StatisticalValueGroupedResult
    {
        [DataMember] public CounterKey CounterKey { get; set; }
        [DataMember] public List<StatisticalValueGrouped> Values { get; set; }
    }

    /// <summary>
    /// One polled value of a counter at its time stamp; IsError marks a failed poll.
    /// </summary>
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "StatisticalValue", Namespace = "http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.Server.StatisticalValue")]
    public partial class StatisticalValue : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public DateTime TimeStamp { get; set; }
        [DataMember] public double Value { get; set; }
        [DataMember] public bool IsError { get; set; }
    }

    public partial class StatisticalValueGrouped
    {
        [DataMember] public double Value { get; set; }
        [DataMember] public bool IsError { get; set; }
    }
}
