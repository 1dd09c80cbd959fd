namespace WELRINIX.Clients.Office.Common.Proxies {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataSeriesRequest", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.DataSeries")]
    public class DataSeriesRequest : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private DataSeriesRequest.Request[] requestsField;
        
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
        public DataSeriesRequest.Request[] requests {
            get {
                return this.requestsField;
            }
            set {
                if ((object.ReferenceEquals(this.requestsField, value) != true)) {
                    this.requestsField = value;
                    this.RaisePropertyChanged("requests");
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
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.SerializableAttribute()]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Runtime.Serialization.DataContractAttribute(Name="DataSeriesRequest.Request", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.DataSeries")]
        public class Request : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
            [System.NonSerializedAttribute()]
            private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string beginPeriodField;

            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string endPeriodField;

            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string entityIdField;

            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string fieldIdentifierField;

            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string keyCurrencyField;

            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string tertiaryField;
            
            public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
                get {
                    return this.extensionDataField;
                }
                set {
                    this.extensionDataField = value;
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string beginPeriod {
                get {
                    return this.beginPeriodField;
                }
                set {
                    if ((object.ReferenceEquals(this.beginPeriodField, value) != true)) {
                        this.beginPeriodField = value;
                        this.RaisePropertyChanged("beginPeriod");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string endPeriod {
                get {
                    return this.endPeriodField;
                }
                set {
                    if ((object.ReferenceEquals(this.endPeriodField, value) != true)) {
                        this.endPeriodField = value;
                        this.RaisePropertyChanged("endPeriod");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string entityId {
                get {
                    return this.entityIdField;
                }
                set {
                    if ((object.ReferenceEquals(this.entityIdField, value) != true)) {
                        this.entityIdField = value;
                        this.RaisePropertyChanged("entityId");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string fieldIdentifier {
                get {
                    return this.fieldIdentifierField;
                }
                set {
                    if ((object.ReferenceEquals(this.fieldIdentifierField, value) != true)) {
                        this.fieldIdentifierField = value;
                        this.RaisePropertyChanged("fieldIdentifier");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string keyCurrency {
                get {
                    return this.keyCurrencyField;
                }
                set {
                    if ((object.ReferenceEquals(this.keyCurrencyField, value) != true)) {
                        this.keyCurrencyField = value;
                        this.RaisePropertyChanged("keyCurrency");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string tertiary {
                get {
                    return this.tertiaryField;
                }
                set {
                    if ((object.ReferenceEquals(this.tertiaryField, value) != true)) {
                        this.tertiaryField = value;
                        this.RaisePropertyChanged("tertiary");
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
}
