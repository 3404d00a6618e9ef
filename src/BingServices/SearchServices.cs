namespace TalnoRix.BingServices {
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/LiveSearch/2008/03/Search")]
    public enum WebSearchOption {
        
        DisableHostCollapsing,
        
        DisableQueryAlterations,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/LiveSearch/2008/03/Search")]
    public enum SearchOption {
        
        DisableLocationDetection,
        
        EnableHighlighting,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/LiveSearch/2008/03/Search")]
    public enum AdultOption {
        
        Off,
        
        Moderate,
        
        Strict,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/LiveSearch/2008/03/Search")]
    public enum VideoSortOption {
        
        Relevance,
        
        Date,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/LiveSearch/2008/03/Search")]
    public enum PhonebookSortOption {
        
        Default,
        
        Relevance,
        
        Distance,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/LiveSearch/2008/03/Search")]
    public enum MobileWebSearchOption {
        
        DisableHostCollapsing,
        
        DisableQueryAlterations,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/LiveSearch/2008/03/Search")]
    public enum NewsSortOption {
        
        Relevance,
        
        Date,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/LiveSearch/2008/03/Search")]
    public enum SourceType {
        
        Spell,
        
        Web,
        
        Image,
        
        RelatedSearch,
        
        Phonebook,
        
        Showtimes,
        
        Weather,
        
        Video,
        
        Ad,
        
        XRank,
        
        InstantAnswer,
        
        News,
        
        QueryLocation,
        
        MobileWeb,
        
        Translation,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://schemas.microsoft.com/LiveSearch/2008/03/Search", ConfigurationName="BingServices.BingPortType")]
    public interface BingPortType {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.microsoft.com/LiveSearch/2008/03/Search/Search", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginSearch(SearchRequest1 request, System.AsyncCallback callback, object asyncState);
        
        SearchResponse1 EndSearch(System.IAsyncResult result);
    }
}
