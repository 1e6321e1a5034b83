// The client and data contracts of the generated ObjectQueryService reference.
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvarex.ControlCenter.Client.Model.ObjectQueryServiceReference
{
    /// <summary>
    /// One object of a query result: Keys holds the fetched property ids and Values their values,
    /// in the order of the get filter; a value may itself be a list of DTObjects.
    /// </summary>
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "DTObject", Namespace = "http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.Server.ObjectQuery")]
    [KnownType(typeof(List<object>))]
    [KnownType(typeof(DTObject))]
    public partial class DTObject : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public int Id { get; set; }
        [DataMember] public int Index { get; set; }
        [DataMember] public List<int> Keys { get; set; }
        [DataMember] public List<object> Values { get; set; }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "CFStmt", Namespace = "http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.Server.ObjectQuery")]
    public partial class CFStmt : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public CFMethod Method { get; set; }
        [DataMember] public List<object> Params { get; set; }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "GFStmt", Namespace = "http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.Server.ObjectQuery")]
    public partial class GFStmt : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public GFMethod Method { get; set; }
        [DataMember] public List<object> Params { get; set; }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class ObjectQueryServiceClient : DuplexClientBase<IObjectQueryService>, IObjectQueryService
    {
        public ObjectQueryServiceClient(InstanceContext callbackInstance, string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(callbackInstance, endpointConfigurationName, remoteAddress)
        {
        }

        public void SetSessionId(string mainServiceSid)
        {
            base.Channel.SetSessionId(mainServiceSid);
        }

        public void Subscribe(Guid newQueryId, string sharedBufferName, List<GFStmt> getFilter, List<CFStmt> cndFilter)
        {
            base.Channel.Subscribe(newQueryId, sharedBufferName, getFilter, cndFilter);
        }

        public void Unsubscribe(Guid subscribedQueryId)
        {
            base.Channel.Unsubscribe(subscribedQueryId);
        }

        public void ChangeCondition(Guid subscribedQueryId, List<CFStmt> newCndFilter)
        {
            base.Channel.ChangeCondition(subscribedQueryId, newCndFilter);
        }

        public void ExecuteQuery(Guid newQueryId, string sharedBufferName, List<GFStmt> getFilter, List<CFStmt> cndFilter)
        {
            base.Channel.ExecuteQuery(newQueryId, sharedBufferName, getFilter, cndFilter);
        }
    }
}
