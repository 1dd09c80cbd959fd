namespace WELRINIX.Clients.Office.Common.Proxies {
    /// <summary>
    /// This object represents a request to run a query against the Products SDI.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductQueryRequest", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.ProductQuery")]
    [System.SerializableAttribute()]
    public partial class ProductQueryRequest : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Services.Common.Client.DataContract.ClientContext clientContextField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool committedRefreshField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Services.Common.Client.DataContract.ConversionInformation conversionInformationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool enforceItemEntitlementsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string extensionPropertiesJsonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ProductQueryOperationRequest[] functionRequestsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int saveQueryTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sourceTimeZoneIDItemKeyField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WELRINIX.Services.Common.Client.DataContract.ClientContext clientContext {
            get {
                return this.clientContextField;
            }
            set {
                if ((object.ReferenceEquals(this.clientContextField, value) != true)) {
                    this.clientContextField = value;
                    this.RaisePropertyChanged("clientContext");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool committedRefresh {
            get {
                return this.committedRefreshField;
            }
            set {
                if ((this.committedRefreshField.Equals(value) != true)) {
                    this.committedRefreshField = value;
                    this.RaisePropertyChanged("committedRefresh");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WELRINIX.Services.Common.Client.DataContract.ConversionInformation conversionInformation {
            get {
                return this.conversionInformationField;
            }
            set {
                if ((object.ReferenceEquals(this.conversionInformationField, value) != true)) {
                    this.conversionInformationField = value;
                    this.RaisePropertyChanged("conversionInformation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool enforceItemEntitlements {
            get {
                return this.enforceItemEntitlementsField;
            }
            set {
                if ((this.enforceItemEntitlementsField.Equals(value) != true)) {
                    this.enforceItemEntitlementsField = value;
                    this.RaisePropertyChanged("enforceItemEntitlements");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string extensionPropertiesJson {
            get {
                return this.extensionPropertiesJsonField;
            }
            set {
                if ((object.ReferenceEquals(this.extensionPropertiesJsonField, value) != true)) {
                    this.extensionPropertiesJsonField = value;
                    this.RaisePropertyChanged("extensionPropertiesJson");
                }
            }
        }
        
        /// <summary>
        /// This object represents an single function call to be performed against the PD SDI.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ProductQueryOperationRequest[] functionRequests {
            get {
                return this.functionRequestsField;
            }
            set {
                if ((object.ReferenceEquals(this.functionRequestsField, value) != true)) {
                    this.functionRequestsField = value;
                    this.RaisePropertyChanged("functionRequests");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int saveQueryType {
            get {
                return this.saveQueryTypeField;
            }
            set {
                if ((this.saveQueryTypeField.Equals(value) != true)) {
                    this.saveQueryTypeField = value;
                    this.RaisePropertyChanged("saveQueryType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sourceTimeZoneIDItemKey {
            get {
                return this.sourceTimeZoneIDItemKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.sourceTimeZoneIDItemKeyField, value) != true)) {
                    this.sourceTimeZoneIDItemKeyField = value;
                    this.RaisePropertyChanged("sourceTimeZoneIDItemKey");
                }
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
