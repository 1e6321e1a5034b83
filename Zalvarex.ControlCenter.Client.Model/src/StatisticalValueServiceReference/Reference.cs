using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using Zalvarex.ControlCenter.SharedData;

namespace Zalvarex.ControlCenter.Client.Model.StatisticalValueServiceReference
{
    [DataContract(Name = "GroupingInterval", Namespace = "http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.Server.StatisticalValue")]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    public enum GroupingInterval : int
    {
        [EnumMember]
        Hour = 0,
        [EnumMember]
        Day = 1,
        [EnumMember]
        Week = 2,
        [EnumMember]
        Month = 3,
        [EnumMember]
        Quarter = 4,
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(ConfigurationName = "StatisticalValueServiceReference.IStatisticalValueService", CallbackContract = typeof(IStatisticalValueServiceCallback), SessionMode = SessionMode.Required)]
    public interface IStatisticalValueService
    {
        [OperationContract(Action = "http://tempuri.org/IStatisticalValueService/SetSessionId", ReplyAction = "http://tempuri.org/IStatisticalValueService/SetSessionIdResponse")]
        [FaultContract(typeof(Problem), Action = "http://tempuri.org/IStatisticalValueService/SetSessionIdProblemFault", Name = "Problem", Namespace = "http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.SharedData")]
        void SetSessionId(string sessionId);

        [FaultContract(typeof(Problem), Action = "http://tempuri.org/IStatisticalValueService/GetStatisticalValuesProblemFault", Name = "Problem", Namespace = "http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.SharedData")]
        [OperationContract(IsInitiating = false, Action = "http://tempuri.org/IStatisticalValueService/GetStatisticalValues", ReplyAction = "http://tempuri.org/IStatisticalValueService/GetStatisticalValuesResponse")]
        void GetStatisticalValues(Guid requestId, string timeZoneInfoSerial, DateTime startTime, DateTime endTime, List<CounterKey> counterInfos, bool fullResults);

        [OperationContract(IsInitiating = false, Action = "http://tempuri.org/IStatisticalValueService/SubscribeStatValHistories", ReplyAction = "http://tempuri.org/IStatisticalValueService/SubscribeStatValHistoriesResponse")]
        [FaultContract(typeof(Problem), Action = "http://tempuri.org/IStatisticalValueService/SubscribeStatValHistoriesProblemFault", Name = "Problem", Namespace = "http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.SharedData")]
        void SubscribeStatValHistories(Guid newRequestId, string timeZoneInfoSerial, TimeSpan displayedTimeRange, List<CounterKey> counterInfos, bool fullResults);

        [OperationContract(IsInitiating = false, Action = "http://tempuri.org/IStatisticalValueService/UnsubscribeStatValHistories", ReplyAction = "http://tempuri.org/IStatisticalValueService/UnsubscribeStatValHistoriesResponse")]
        [FaultContract(typeof(Problem), Action = "http://tempuri.org/IStatisticalValueService/UnsubscribeStatValHistoriesProblemFault", Name = "Problem", Namespace = "http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.SharedData")]
        void UnsubscribeStatValHistories(Guid existingRequestId);

        [OperationContract(IsInitiating = false, Action = "http://tempuri.org/IStatisticalValueService/GetStatisticalValuesGrouped", ReplyAction = "http://tempuri.org/IStatisticalValueService/GetStatisticalValuesGroupedResponse")]
        [FaultContract(typeof(Problem), Action = "http://tempuri.org/IStatisticalValueService/GetStatisticalValuesGroupedProblemFault", Name = "Problem", Namespace = "http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.SharedData")]
        void GetStatisticalValuesGrouped(Guid requestId, string timeZoneInfoSerial, DateTime startTime, DateTime endTime, List<CounterKey> counterInfos, bool fullResults, GroupingInterval groupingInterval);

        [FaultContract(typeof(Problem), Action = "http://tempuri.org/IStatisticalValueService/SubscribeStatValGroupedHistoriesProblemFault", Name = "Problem", Namespace = "http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.SharedData")]
        [OperationContract(IsInitiating = false, Action = "http://tempuri.org/IStatisticalValueService/SubscribeStatValGroupedHistories", ReplyAction = "http://tempuri.org/IStatisticalValueService/SubscribeStatValGroupedHistoriesResponse")]
        void SubscribeStatValGroupedHistories(Guid newRequestId, string timeZoneInfoSerial, TimeSpan displayedTimeRange, List<CounterKey> counterInfos, bool fullResults, GroupingInterval groupingInterval);

        [FaultContract(typeof(Problem), Action = "http://tempuri.org/IStatisticalValueService/UnsubscribeStatValGroupedHistoriesProblemFault", Name = "Problem", Namespace = "http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.SharedData")]
        [OperationContract(IsInitiating = false, Action = "http://tempuri.org/IStatisticalValueService/UnsubscribeStatValGroupedHistories", ReplyAction = "http://tempuri.org/IStatisticalValueService/UnsubscribeStatValGroupedHistoriesResponse")]
        void UnsubscribeStatValGroupedHistories(Guid existingRequestId);
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public interface IStatisticalValueServiceCallback
    {
        [OperationContract(IsOneWay = true, Action = "http://tempuri.org/IStatisticalValueService/StatValResultsAdded")]
        void StatValResultsAdded(Guid requestId, int progress, List<StatisticalValueResult> results);

        [OperationContract(IsOneWay = true, Action = "http://tempuri.org/IStatisticalValueService/StatValGroupedResultsAdded")]
        void StatValGroupedResultsAdded(Guid requestId, int progress, List<StatisticalValueGroupedResult> results);

        [OperationContract(IsOneWay = true, Action = "http://tempuri.org/IStatisticalValueService/ProblemOccurred")]
        void ProblemOccurred(Guid requestId, Problem problem);
    }
}
