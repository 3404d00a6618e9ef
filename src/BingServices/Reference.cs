namespace TalnoRix.BingServices {
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/LiveSearch/2008/03/Search")]
    public class SearchRequest : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string versionField;
        
        private string marketField;
        
        private string uILanguageField;
        
        private string queryField;
        
        private string appIdField;
        
        private AdultOption adultField;
        
        private bool adultFieldSpecified;
        
        private double latitudeField;
        
        private bool latitudeFieldSpecified;
        
        private double longitudeField;
        
        private bool longitudeFieldSpecified;
        
        private double radiusField;
        
        private bool radiusFieldSpecified;
        
        private SearchOption[] optionsField;
        
        private SourceType[] sourcesField;
        
        private WebRequest webField;
        
        private ImageRequest imageField;
        
        private PhonebookRequest phonebookField;
        
        private VideoRequest videoField;
        
        private NewsRequest newsField;
        
        private MobileWebRequest mobileWebField;
        
        private TranslationRequest translationField;
        
        public SearchRequest() {
            this.versionField = "2.2";
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [System.ComponentModel.DefaultValueAttribute("2.2")]
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
                this.RaisePropertyChanged("Version");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Market {
            get {
                return this.marketField;
            }
            set {
                this.marketField = value;
                this.RaisePropertyChanged("Market");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string UILanguage {
            get {
                return this.uILanguageField;
            }
            set {
                this.uILanguageField = value;
                this.RaisePropertyChanged("UILanguage");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Query {
            get {
                return this.queryField;
            }
            set {
                this.queryField = value;
                this.RaisePropertyChanged("Query");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string AppId {
            get {
                return this.appIdField;
            }
            set {
                this.appIdField = value;
                this.RaisePropertyChanged("AppId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public AdultOption Adult {
            get {
                return this.adultField;
            }
            set {
                this.adultField = value;
                this.RaisePropertyChanged("Adult");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AdultSpecified {
            get {
                return this.adultFieldSpecified;
            }
            set {
                this.adultFieldSpecified = value;
                this.RaisePropertyChanged("AdultSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public double Latitude {
            get {
                return this.latitudeField;
            }
            set {
                this.latitudeField = value;
                this.RaisePropertyChanged("Latitude");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LatitudeSpecified {
            get {
                return this.latitudeFieldSpecified;
            }
            set {
                this.latitudeFieldSpecified = value;
                this.RaisePropertyChanged("LatitudeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public double Longitude {
            get {
                return this.longitudeField;
            }
            set {
                this.longitudeField = value;
                this.RaisePropertyChanged("Longitude");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LongitudeSpecified {
            get {
                return this.longitudeFieldSpecified;
            }
            set {
                this.longitudeFieldSpecified = value;
                this.RaisePropertyChanged("LongitudeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public double Radius {
            get {
                return this.radiusField;
            }
            set {
                this.radiusField = value;
                this.RaisePropertyChanged("Radius");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RadiusSpecified {
            get {
                return this.radiusFieldSpecified;
            }
            set {
                this.radiusFieldSpecified = value;
                this.RaisePropertyChanged("RadiusSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=9)]
        public SearchOption[] Options {
            get {
                return this.optionsField;
            }
            set {
                this.optionsField = value;
                this.RaisePropertyChanged("Options");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=10)]
        public SourceType[] Sources {
            get {
                return this.sourcesField;
            }
            set {
                this.sourcesField = value;
                this.RaisePropertyChanged("Sources");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public WebRequest Web {
            get {
                return this.webField;
            }
            set {
                this.webField = value;
                this.RaisePropertyChanged("Web");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public ImageRequest Image {
            get {
                return this.imageField;
            }
            set {
                this.imageField = value;
                this.RaisePropertyChanged("Image");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public PhonebookRequest Phonebook {
            get {
                return this.phonebookField;
            }
            set {
                this.phonebookField = value;
                this.RaisePropertyChanged("Phonebook");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public VideoRequest Video {
            get {
                return this.videoField;
            }
            set {
                this.videoField = value;
                this.RaisePropertyChanged("Video");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public NewsRequest News {
            get {
                return this.newsField;
            }
            set {
                this.newsField = value;
                this.RaisePropertyChanged("News");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public MobileWebRequest MobileWeb {
            get {
                return this.mobileWebField;
            }
            set {
                this.mobileWebField = value;
                this.RaisePropertyChanged("MobileWeb");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public TranslationRequest Translation {
            get {
                return this.translationField;
            }
            set {
                this.translationField = value;
                this.RaisePropertyChanged("Translation");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/LiveSearch/2008/03/Search")]
    public class WebRequest : object, System.ComponentModel.INotifyPropertyChanged {
        
        private uint offsetField;
        
        private bool offsetFieldSpecified;
        
        private uint countField;
        
        private bool countFieldSpecified;
        
        private string fileTypeField;
        
        private WebSearchOption[] optionsField;
        
        private string[] searchTagsField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public uint Offset {
            get {
                return this.offsetField;
            }
            set {
                this.offsetField = value;
                this.RaisePropertyChanged("Offset");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OffsetSpecified {
            get {
                return this.offsetFieldSpecified;
            }
            set {
                this.offsetFieldSpecified = value;
                this.RaisePropertyChanged("OffsetSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public uint Count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
                this.RaisePropertyChanged("Count");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CountSpecified {
            get {
                return this.countFieldSpecified;
            }
            set {
                this.countFieldSpecified = value;
                this.RaisePropertyChanged("CountSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string FileType {
            get {
                return this.fileTypeField;
            }
            set {
                this.fileTypeField = value;
                this.RaisePropertyChanged("FileType");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        public WebSearchOption[] Options {
            get {
                return this.optionsField;
            }
            set {
                this.optionsField = value;
                this.RaisePropertyChanged("Options");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=4)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public string[] SearchTags {
            get {
                return this.searchTagsField;
            }
            set {
                this.searchTagsField = value;
                this.RaisePropertyChanged("SearchTags");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/LiveSearch/2008/03/Search")]
    public class ImageRequest : object, System.ComponentModel.INotifyPropertyChanged {
        
        private uint offsetField;
        
        private bool offsetFieldSpecified;
        
        private uint countField;
        
        private bool countFieldSpecified;
        
        private string[] filtersField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public uint Offset {
            get {
                return this.offsetField;
            }
            set {
                this.offsetField = value;
                this.RaisePropertyChanged("Offset");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OffsetSpecified {
            get {
                return this.offsetFieldSpecified;
            }
            set {
                this.offsetFieldSpecified = value;
                this.RaisePropertyChanged("OffsetSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public uint Count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
                this.RaisePropertyChanged("Count");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CountSpecified {
            get {
                return this.countFieldSpecified;
            }
            set {
                this.countFieldSpecified = value;
                this.RaisePropertyChanged("CountSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public string[] Filters {
            get {
                return this.filtersField;
            }
            set {
                this.filtersField = value;
                this.RaisePropertyChanged("Filters");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/LiveSearch/2008/03/Search")]
    public class PhonebookRequest : object {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/LiveSearch/2008/03/Search")]
    public class VideoRequest : object {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/LiveSearch/2008/03/Search")]
    public class NewsRequest : object {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/LiveSearch/2008/03/Search")]
    public class MobileWebRequest : object {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/LiveSearch/2008/03/Search")]
    public class TranslationRequest : object {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/LiveSearch/2008/03/Search")]
    public class SearchResponse : object, System.ComponentModel.INotifyPropertyChanged {
        
        private ImageResponse imageField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ImageResponse Image {
            get {
                return this.imageField;
            }
            set {
                this.imageField = value;
                this.RaisePropertyChanged("Image");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/LiveSearch/2008/03/Search")]
    public class ImageResponse : object, System.ComponentModel.INotifyPropertyChanged {
        
        private ImageResult[] resultsField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public ImageResult[] Results {
            get {
                return this.resultsField;
            }
            set {
                this.resultsField = value;
                this.RaisePropertyChanged("Results");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/LiveSearch/2008/03/Search")]
    public class ImageResult : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string mediaUrlField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string MediaUrl {
            get {
                return this.mediaUrlField;
            }
            set {
                this.mediaUrlField = value;
                this.RaisePropertyChanged("MediaUrl");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
