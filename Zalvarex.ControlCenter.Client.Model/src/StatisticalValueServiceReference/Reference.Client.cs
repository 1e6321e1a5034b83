// The client and data contracts of the generated StatisticalValueService reference.
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using Zalvarex.ControlCenter.SharedData;

namespace Zalvarex.ControlCenter.Client.Model.StatisticalValueServiceReference
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "StatisticalValueResult", Namespace = "http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.Server.StatisticalValue")]
    public partial class StatisticalValueResult : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "StatisticalValueGroupedResult", Namespace = "http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.Server.StatisticalValue")]
    public partial class StatisticalValueGroupedResult : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// One grouped value: the interval it covers.
    /// </summary>
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "StatisticalValueGrouped", Namespace = "http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.Server.StatisticalValue")]
    public partial class StatisticalValueGrouped : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public DateTime StartInterval { get; set; }
        [DataMember] public DateTime EndInterval { get; set; }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class StatisticalValueServiceClient : DuplexClientBase<IStatisticalValueService>, IStatisticalValueService
    {
        public StatisticalValueServiceClient(InstanceContext callbackInstance, string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(callbackInstance, endpointConfigurationName, remoteAddress)
        {
        }

        public void SetSessionId(string sessionId)
        {
            base.Channel.SetSessionId(sessionId);
        }

        public void GetStatisticalValues(Guid requestId, string timeZoneInfoSerial, DateTime startTime, DateTime endTime, List<CounterKey> counterInfos, bool fullResults)
        {
            base.Channel.GetStatisticalValues(requestId, timeZoneInfoSerial, startTime, endTime, counterInfos, fullResults);
        }

        public void SubscribeStatValHistories(Guid newRequestId, string timeZoneInfoSerial, TimeSpan displayedTimeRange, List<CounterKey> counterInfos, bool fullResults)
        {
            base.Channel.SubscribeStatValHistories(newRequestId, timeZoneInfoSerial, displayedTimeRange, counterInfos, fullResults);
        }

        public void UnsubscribeStatValHistories(Guid existingRequestId)
        {
            base.Channel.UnsubscribeStatValHistories(existingRequestId);
        }

        public void GetStatisticalValuesGrouped(Guid requestId, string timeZoneInfoSerial, DateTime startTime, DateTime endTime, List<CounterKey> counterInfos, bool fullResults, GroupingInterval groupingInterval)
        {
            base.Channel.GetStatisticalValuesGrouped(requestId, timeZoneInfoSerial, startTime, endTime, counterInfos, fullResults, groupingInterval);
        }

        public void SubscribeStatValGroupedHistories(Guid newRequestId, string timeZoneInfoSerial, TimeSpan displayedTimeRange, List<CounterKey> counterInfos, bool fullResults, GroupingInterval groupingInterval)
        {
            base.Channel.SubscribeStatValGroupedHistories(newRequestId, timeZoneInfoSerial, displayedTimeRange, counterInfos, fullResults, groupingInterval);
        }

        public void UnsubscribeStatValGroupedHistories(Guid existingRequestId)
        {
            base.Channel.UnsubscribeStatValGroupedHistories(existingRequestId);
        }
    }
}
