using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ServiceModel;
using Zalvarex.ControlCenter.SharedData;

namespace Zalvarex.ControlCenter.Client.Model.ObjectQueryServiceReference
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(ConfigurationName = "ObjectQueryServiceReference.IObjectQueryService", CallbackContract = typeof(IObjectQueryServiceCallback), SessionMode = SessionMode.Required)]
    public interface IObjectQueryService
    {
        [FaultContract(typeof(Problem), Action = "http://tempuri.org/IObjectQueryService/SetSessionIdProblemFault", Name = "Problem", Namespace = "http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.SharedData")]
        [OperationContract(Action = "http://tempuri.org/IObjectQueryService/SetSessionId", ReplyAction = "http://tempuri.org/IObjectQueryService/SetSessionIdResponse")]
        void SetSessionId(string mainServiceSid);

        [OperationContract(IsInitiating = false, Action = "http://tempuri.org/IObjectQueryService/Subscribe", ReplyAction = "http://tempuri.org/IObjectQueryService/SubscribeResponse")]
        [FaultContract(typeof(Problem), Action = "http://tempuri.org/IObjectQueryService/SubscribeProblemFault", Name = "Problem", Namespace = "http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.SharedData")]
        void Subscribe(Guid newQueryId, string sharedBufferName, List<GFStmt> getFilter, List<CFStmt> cndFilter);

        [OperationContract(IsInitiating = false, Action = "http://tempuri.org/IObjectQueryService/Unsubscribe", ReplyAction = "http://tempuri.org/IObjectQueryService/UnsubscribeResponse")]
        [FaultContract(typeof(Problem), Action = "http://tempuri.org/IObjectQueryService/UnsubscribeProblemFault", Name = "Problem", Namespace = "http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.SharedData")]
        void Unsubscribe(Guid subscribedQueryId);

        [FaultContract(typeof(Problem), Action = "http://tempuri.org/IObjectQueryService/ChangeConditionProblemFault", Name = "Problem", Namespace = "http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.SharedData")]
        [OperationContract(IsInitiating = false, Action = "http://tempuri.org/IObjectQueryService/ChangeCondition", ReplyAction = "http://tempuri.org/IObjectQueryService/ChangeConditionResponse")]
        void ChangeCondition(Guid subscribedQueryId, List<CFStmt> newCndFilter);

        [OperationContract(IsInitiating = false, Action = "http://tempuri.org/IObjectQueryService/ExecuteQuery", ReplyAction = "http://tempuri.org/IObjectQueryService/ExecuteQueryResponse")]
        [FaultContract(typeof(Problem), Action = "http://tempuri.org/IObjectQueryService/ExecuteQueryProblemFault", Name = "Problem", Namespace = "http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.SharedData")]
        void ExecuteQuery(Guid newQueryId, string sharedBufferName, List<GFStmt> getFilter, List<CFStmt> cndFilter);
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public interface IObjectQueryServiceCallback
    {
        [OperationContract(IsOneWay = true, Action = "http://tempuri.org/IObjectQueryService/CollectionChanged")]
        void CollectionChanged(Guid queryId, int progress, ChangeAction action, List<DTObject> changedItems);

        [OperationContract(IsOneWay = true, Action = "http://tempuri.org/IObjectQueryService/ProblemOccurred")]
        void ProblemOccurred(Guid queryId, Problem problem);
    }
}
