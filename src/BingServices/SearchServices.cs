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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SearchRequest1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SearchRequest", Namespace="http://schemas.microsoft.com/LiveSearch/2008/03/Search", Order=0)]
        public TalnoRix.BingServices.SearchRequest parameters;
        
        public SearchRequest1() {
        }
        
        public SearchRequest1(TalnoRix.BingServices.SearchRequest parameters) {
            this.parameters = parameters;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SearchResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SearchResponse", Namespace="http://schemas.microsoft.com/LiveSearch/2008/03/Search", Order=0)]
        public TalnoRix.BingServices.SearchResponse parameters;
        
        public SearchResponse1() {
        }
        
        public SearchResponse1(TalnoRix.BingServices.SearchResponse parameters) {
            this.parameters = parameters;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SearchCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public SearchCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public TalnoRix.BingServices.SearchResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((TalnoRix.BingServices.SearchResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class BingPortTypeClient : System.ServiceModel.ClientBase<TalnoRix.BingServices.BingPortType>, TalnoRix.BingServices.BingPortType {
        
        private BeginOperationDelegate onBeginSearchDelegate;
        
        private EndOperationDelegate onEndSearchDelegate;
        
        private System.Threading.SendOrPostCallback onSearchCompletedDelegate;
        
        /// <summary>
        /// The endpoint is the one named in ServiceReferences.ClientConfig, shipped inside the application.
        /// </summary>
        public BingPortTypeClient() : 
                base(new System.ServiceModel.BasicHttpBinding() { MaxReceivedMessageSize = int.MaxValue }, new System.ServiceModel.EndpointAddress(GetClientConfigAddress())) {
        }
        
        public event System.EventHandler<SearchCompletedEventArgs> SearchCompleted;
        
        private static string GetClientConfigAddress() {
            using (System.IO.Stream config = typeof(BingPortTypeClient).Assembly.GetManifestResourceStream("ServiceReferences.ClientConfig")) {
                return System.Linq.Enumerable.First(System.Xml.Linq.XDocument.Load(config).Descendants("endpoint")).Attribute("address").Value;
            }
        }
        
        System.IAsyncResult TalnoRix.BingServices.BingPortType.BeginSearch(TalnoRix.BingServices.SearchRequest1 request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSearch(request, callback, asyncState);
        }
        
        TalnoRix.BingServices.SearchResponse1 TalnoRix.BingServices.BingPortType.EndSearch(System.IAsyncResult result) {
            return base.Channel.EndSearch(result);
        }
        
        private System.IAsyncResult OnBeginSearch(object[] inValues, System.AsyncCallback callback, object asyncState) {
            TalnoRix.BingServices.SearchRequest parameters = ((TalnoRix.BingServices.SearchRequest)(inValues[0]));
            return ((TalnoRix.BingServices.BingPortType)(this)).BeginSearch(new TalnoRix.BingServices.SearchRequest1(parameters), callback, asyncState);
        }
        
        private object[] OnEndSearch(System.IAsyncResult result) {
            TalnoRix.BingServices.SearchResponse retVal = ((TalnoRix.BingServices.BingPortType)(this)).EndSearch(result).parameters;
            return new object[] {
                    retVal};
        }
        
        private void OnSearchCompleted(object state) {
            if ((this.SearchCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SearchCompleted(this, new SearchCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SearchAsync(TalnoRix.BingServices.SearchRequest parameters, object userState) {
            if ((this.onBeginSearchDelegate == null)) {
                this.onBeginSearchDelegate = new BeginOperationDelegate(this.OnBeginSearch);
            }
            if ((this.onEndSearchDelegate == null)) {
                this.onEndSearchDelegate = new EndOperationDelegate(this.OnEndSearch);
            }
            if ((this.onSearchCompletedDelegate == null)) {
                this.onSearchCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSearchCompleted);
            }
            base.InvokeAsync(this.onBeginSearchDelegate, new object[] {
                        parameters}, this.onEndSearchDelegate, this.onSearchCompletedDelegate, userState);
        }
    }
}
