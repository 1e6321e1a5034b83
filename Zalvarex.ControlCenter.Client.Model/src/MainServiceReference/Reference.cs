namespace Zalvarex.ControlCenter.Client.Model.MainServiceReference {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="MainServiceReference.IMainService", CallbackContract=typeof(Zalvarex.ControlCenter.Client.Model.MainServiceReference.IMainServiceCallback), SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IMainService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMainService/Login", ReplyAction="http://tempuri.org/IMainService/LoginResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Zalvarex.ControlCenter.SharedData.Problem), Action="http://tempuri.org/IMainService/LoginProblemFault", Name="Problem", Namespace="http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.SharedDat" +
            "a")]
        SessionInfo Login(string clientCultureInfoName);
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="http://tempuri.org/IMainService/GetImages", ReplyAction="http://tempuri.org/IMainService/GetImagesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Zalvarex.ControlCenter.SharedData.Problem), Action="http://tempuri.org/IMainService/GetImagesProblemFault", Name="Problem", Namespace="http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.SharedData" +
            "")]
        System.Collections.Generic.Dictionary<Zalvarex.ControlCenter.SharedData.Main.ImageKey, byte[]> GetImages(System.Collections.Generic.List<Zalvarex.ControlCenter.SharedData.Main.ImageKey> requests);
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="http://tempuri.org/IMainService/LoadObject", ReplyAction="http://tempuri.org/IMainService/LoadObjectResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Zalvarex.ControlCenter.SharedData.Problem), Action="http://tempuri.org/IMainService/LoadObjectProblemFault", Name="Problem", Namespace="http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.SharedData" +
            "")]
        Zalvarex.ControlCenter.SharedData.Main.PersistObject LoadObject(Zalvarex.ControlCenter.SharedData.Main.PersistObjectType objectType, int objectId);
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="http://tempuri.org/IMainService/SaveObject", ReplyAction="http://tempuri.org/IMainService/SaveObjectResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Zalvarex.ControlCenter.SharedData.Problem), Action="http://tempuri.org/IMainService/SaveObjectProblemFault", Name="Problem", Namespace="http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.SharedData" +
            "")]
        int SaveObject(Zalvarex.ControlCenter.SharedData.Main.PersistObject persistObject);
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="http://tempuri.org/IMainService/DeleteObject", ReplyAction="http://tempuri.org/IMainService/DeleteObjectResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Zalvarex.ControlCenter.SharedData.Problem), Action="http://tempuri.org/IMainService/DeleteObjectProblemFault", Name="Problem", Namespace="http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.SharedData" +
            "")]
        void DeleteObject(Zalvarex.ControlCenter.SharedData.Main.PersistObjectType objectType, int objectId);
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="http://tempuri.org/IMainService/ObjectNameExists", ReplyAction="http://tempuri.org/IMainService/ObjectNameExistsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Zalvarex.ControlCenter.SharedData.Problem), Action="http://tempuri.org/IMainService/ObjectNameExistsProblemFault", Name="Problem", Namespace="http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.SharedData" +
            "")]
        bool ObjectNameExists(Zalvarex.ControlCenter.SharedData.Main.PersistObjectType objectType, string objectName);
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="http://tempuri.org/IMainService/GetServerLogfile", ReplyAction="http://tempuri.org/IMainService/GetServerLogfileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Zalvarex.ControlCenter.SharedData.Problem), Action="http://tempuri.org/IMainService/GetServerLogfileProblemFault", Name="Problem", Namespace="http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.SharedData" +
            "")]
        byte[] GetServerLogfile();
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IMainServiceCallback {
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IMainService/ServerMessage")]
        void ServerMessage(Zalvarex.ControlCenter.Client.Model.MainServiceReference.MessageType messageType, string message);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IMainService/PrivilegesChanged")]
        void PrivilegesChanged(System.Collections.Generic.List<Privilege> privileges, Zalvarex.ControlCenter.Client.Model.MainServiceReference.PrivilegeChangeAction action);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IMainService/LicensesChanged")]
        void LicensesChanged(System.Collections.Generic.List<License> licenses, Zalvarex.ControlCenter.Client.Model.MainServiceReference.LicenseChangeAction action);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IMainService/UserDeleted")]
        void UserDeleted(int userId);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LicenseChangeAction", Namespace="http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.Server.Main")]
    public enum LicenseChangeAction : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Added = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Changed = 1,
        
        /// <summary>Also meant by Remove.</summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Removed = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MessageType", Namespace="http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.Server.Main")]
    public enum MessageType : int {
        
        /// <summary>Also meant by ForceToClose and Error: shown as a warning, then the session is closed.</summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SERVER_SHUTDOWN = 0,
        
        /// <summary>Also meant by Modal: shown as an information.</summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ADMIN_MESSAGE = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PrivilegeChangeAction", Namespace="http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.Server.Main")]
    public enum PrivilegeChangeAction : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Added = 0,
        
        /// <summary>Also meant by Remove.</summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Removed = 1,
    }
}
