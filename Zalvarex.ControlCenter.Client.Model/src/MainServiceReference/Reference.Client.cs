// The client and data contracts of the generated MainService reference.
namespace Zalvarex.ControlCenter.Client.Model.MainServiceReference {
    using System.Runtime.Serialization;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="SessionInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.Server.Main")]
    public partial class SessionInfo : IExtensibleDataObject {
        public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public string SessionId { get; set; }
        [DataMember] public System.Version ServerVersion { get; set; }
        [DataMember] public UserInfo CurrentUser { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="UserInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.Server.Main")]
    public partial class UserInfo : IExtensibleDataObject {
        public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public string UserName { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="Privilege", Namespace="http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.Server.Main")]
    public partial class Privilege : IExtensibleDataObject {
        public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public int Id { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string Description { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="License", Namespace="http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.Server.Main")]
    public partial class License : IExtensibleDataObject {
        public ExtensionDataObject ExtensionData { get; set; }
        [DataMember] public int Id { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string Key { get; set; }
        [DataMember] public uint LicenseCount { get; set; }
        [DataMember] public string Serial { get; set; }
        [DataMember] public string SysCode { get; set; }
        [DataMember] public string Version { get; set; }
        [DataMember] public System.DateTime ExpiryDate { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class MainServiceClient : DuplexClientBase<IMainService>, IMainService {
        
        public MainServiceClient(InstanceContext callbackInstance, string endpointConfigurationName, EndpointAddress remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public SessionInfo Login(string clientCultureInfoName) {
            return base.Channel.Login(clientCultureInfoName);
        }
        
        public System.Collections.Generic.Dictionary<Zalvarex.ControlCenter.SharedData.Main.ImageKey, byte[]> GetImages(System.Collections.Generic.List<Zalvarex.ControlCenter.SharedData.Main.ImageKey> requests) {
            return base.Channel.GetImages(requests);
        }
        
        public Zalvarex.ControlCenter.SharedData.Main.PersistObject LoadObject(Zalvarex.ControlCenter.SharedData.Main.PersistObjectType objectType, int objectId) {
            return base.Channel.LoadObject(objectType, objectId);
        }
        
        public int SaveObject(Zalvarex.ControlCenter.SharedData.Main.PersistObject persistObject) {
            return base.Channel.SaveObject(persistObject);
        }
        
        public void DeleteObject(Zalvarex.ControlCenter.SharedData.Main.PersistObjectType objectType, int objectId) {
            base.Channel.DeleteObject(objectType, objectId);
        }
        
        public bool ObjectNameExists(Zalvarex.ControlCenter.SharedData.Main.PersistObjectType objectType, string objectName) {
            return base.Channel.ObjectNameExists(objectType, objectName);
        }
        
        public byte[] GetServerLogfile() {
            return base.Channel.GetServerLogfile();
        }
    }
}
