namespace WELRINIX.Clients.Office.Common.Proxies {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="QueryField", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.ProductQuery")]
    public class QueryField : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string displayNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string displayTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string displayUnitsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string exportFieldKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string fieldKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> foreignPerspectiveField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private QueryField originalRequestFieldField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private JoinHint[] secondaryKeysField;
        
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
        public string displayName {
            get {
                return this.displayNameField;
            }
            set {
                if ((object.ReferenceEquals(this.displayNameField, value) != true)) {
                    this.displayNameField = value;
                    this.RaisePropertyChanged("displayName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string displayType {
            get {
                return this.displayTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.displayTypeField, value) != true)) {
                    this.displayTypeField = value;
                    this.RaisePropertyChanged("displayType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string displayUnits {
            get {
                return this.displayUnitsField;
            }
            set {
                if ((object.ReferenceEquals(this.displayUnitsField, value) != true)) {
                    this.displayUnitsField = value;
                    this.RaisePropertyChanged("displayUnits");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string exportFieldKey {
            get {
                return this.exportFieldKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.exportFieldKeyField, value) != true)) {
                    this.exportFieldKeyField = value;
                    this.RaisePropertyChanged("exportFieldKey");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string fieldKey {
            get {
                return this.fieldKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.fieldKeyField, value) != true)) {
                    this.fieldKeyField = value;
                    this.RaisePropertyChanged("fieldKey");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> foreignPerspective {
            get {
                return this.foreignPerspectiveField;
            }
            set {
                if ((this.foreignPerspectiveField.Equals(value) != true)) {
                    this.foreignPerspectiveField = value;
                    this.RaisePropertyChanged("foreignPerspective");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public QueryField originalRequestField {
            get {
                return this.originalRequestFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.originalRequestFieldField, value) != true)) {
                    this.originalRequestFieldField = value;
                    this.RaisePropertyChanged("originalRequestField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JoinHint[] secondaryKeys {
            get {
                return this.secondaryKeysField;
            }
            set {
                if ((object.ReferenceEquals(this.secondaryKeysField, value) != true)) {
                    this.secondaryKeysField = value;
                    this.RaisePropertyChanged("secondaryKeys");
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
