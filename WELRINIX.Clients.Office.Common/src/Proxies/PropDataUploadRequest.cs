namespace WELRINIX.Clients.Office.Common.Proxies {
    
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PropDataUploadRequest", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.PropData")]
    public class PropDataUploadRequest : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Services.Common.Client.DataContract.ConversionInformation conversionInfoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string keyPerspectiveField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PropDataValue[] propDataValuesField;
        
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
        public WELRINIX.Services.Common.Client.DataContract.ConversionInformation conversionInfo {
            get {
                return this.conversionInfoField;
            }
            set {
                if ((object.ReferenceEquals(this.conversionInfoField, value) != true)) {
                    this.conversionInfoField = value;
                    this.RaisePropertyChanged("conversionInfo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string keyPerspective {
            get {
                return this.keyPerspectiveField;
            }
            set {
                if ((object.ReferenceEquals(this.keyPerspectiveField, value) != true)) {
                    this.keyPerspectiveField = value;
                    this.RaisePropertyChanged("keyPerspective");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PropDataValue[] propDataValues {
            get {
                return this.propDataValuesField;
            }
            set {
                if ((object.ReferenceEquals(this.propDataValuesField, value) != true)) {
                    this.propDataValuesField = value;
                    this.RaisePropertyChanged("propDataValues");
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
