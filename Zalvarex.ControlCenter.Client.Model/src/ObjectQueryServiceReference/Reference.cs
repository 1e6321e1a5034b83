namespace Zalvarex.ControlCenter.Client.Model.ObjectQueryServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CFMethod", Namespace="http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.Server.ObjectQuery" +
        "")]
    public enum CFMethod : int {
        
        /// <summary>Names the property to test (param: property id). Also meant by Is, Lit, AddClass, ADD_CLASS, CF_TYPEPROPERTYFILTER, WORD_FILTER.</summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Predicate = 0,
        
        /// <summary>The named property equals the value (param: value). Also meant by eR, Ref, Chld, AddFilter, SET_GROUP_TAG, CF_GROUPFILTER, AND_IS_EQUAL.</summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Predicate_eq = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Predicate_neq = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Predicate_ls = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Predicate_le = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Predicate_gt = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Predicate_ge = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Predicate_contains = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AND = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OR = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NOT = 10,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ChangeAction", Namespace="http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.Server.ObjectQuer" +
        "y")]
    public enum ChangeAction : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Added = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Changed = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Removed = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Cleared = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GFMethod", Namespace="http://schemas.datacontract.org/2004/07/Zalvarex.ControlCenter.Server.ObjectQuery" +
        "")]
    public enum GFMethod : int {
        
        /// <summary>The property ids to fetch, in Values order. Also meant by Cv, Ref, AddProjection, ADD_ATT, G_TYPE, PROPERTY_FETCH.</summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Props = 0,
        
        /// <summary>Sort by (property id, direction). Also meant by Ov, Sort, AddSortOrder, ADD_PSEU_ATT, G_FIELD, ORDER_BY.</summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AddToSortlist = 1,
    }
}
