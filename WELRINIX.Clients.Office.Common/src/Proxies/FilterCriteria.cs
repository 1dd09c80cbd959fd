namespace WELRINIX.Clients.Office.Common.Proxies {
    
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FilterCriteria", Namespace="http://schemas.datacontract.org/2004/07/WELRINIXQueryBuilder.Perspectives")]
    public class FilterCriteria : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CaptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ColumnField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ColumnFormOrderField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CriteriaIdNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private FilterCriteriaItem[] CriteriaItemListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DateDefaultTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FilterGroupIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FilterGroupIdReplaceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int FormOrderField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int GroupTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MaximumVersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MinimumVersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool OnlineServicesEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int OptionTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool RequiredField;
        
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
        public string Caption {
            get {
                return this.CaptionField;
            }
            set {
                if ((object.ReferenceEquals(this.CaptionField, value) != true)) {
                    this.CaptionField = value;
                    this.RaisePropertyChanged("Caption");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Column {
            get {
                return this.ColumnField;
            }
            set {
                if ((this.ColumnField.Equals(value) != true)) {
                    this.ColumnField = value;
                    this.RaisePropertyChanged("Column");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ColumnFormOrder {
            get {
                return this.ColumnFormOrderField;
            }
            set {
                if ((this.ColumnFormOrderField.Equals(value) != true)) {
                    this.ColumnFormOrderField = value;
                    this.RaisePropertyChanged("ColumnFormOrder");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CriteriaIdName {
            get {
                return this.CriteriaIdNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CriteriaIdNameField, value) != true)) {
                    this.CriteriaIdNameField = value;
                    this.RaisePropertyChanged("CriteriaIdName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FilterCriteriaItem[] CriteriaItemList {
            get {
                return this.CriteriaItemListField;
            }
            set {
                if ((object.ReferenceEquals(this.CriteriaItemListField, value) != true)) {
                    this.CriteriaItemListField = value;
                    this.RaisePropertyChanged("CriteriaItemList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DateDefaultType {
            get {
                return this.DateDefaultTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.DateDefaultTypeField, value) != true)) {
                    this.DateDefaultTypeField = value;
                    this.RaisePropertyChanged("DateDefaultType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FilterGroupId {
            get {
                return this.FilterGroupIdField;
            }
            set {
                if ((object.ReferenceEquals(this.FilterGroupIdField, value) != true)) {
                    this.FilterGroupIdField = value;
                    this.RaisePropertyChanged("FilterGroupId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FilterGroupIdReplace {
            get {
                return this.FilterGroupIdReplaceField;
            }
            set {
                if ((object.ReferenceEquals(this.FilterGroupIdReplaceField, value) != true)) {
                    this.FilterGroupIdReplaceField = value;
                    this.RaisePropertyChanged("FilterGroupIdReplace");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FormOrder {
            get {
                return this.FormOrderField;
            }
            set {
                if ((this.FormOrderField.Equals(value) != true)) {
                    this.FormOrderField = value;
                    this.RaisePropertyChanged("FormOrder");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int GroupType {
            get {
                return this.GroupTypeField;
            }
            set {
                if ((this.GroupTypeField.Equals(value) != true)) {
                    this.GroupTypeField = value;
                    this.RaisePropertyChanged("GroupType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MaximumVersion {
            get {
                return this.MaximumVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.MaximumVersionField, value) != true)) {
                    this.MaximumVersionField = value;
                    this.RaisePropertyChanged("MaximumVersion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MinimumVersion {
            get {
                return this.MinimumVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.MinimumVersionField, value) != true)) {
                    this.MinimumVersionField = value;
                    this.RaisePropertyChanged("MinimumVersion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool OnlineServicesEnabled {
            get {
                return this.OnlineServicesEnabledField;
            }
            set {
                if ((this.OnlineServicesEnabledField.Equals(value) != true)) {
                    this.OnlineServicesEnabledField = value;
                    this.RaisePropertyChanged("OnlineServicesEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int OptionType {
            get {
                return this.OptionTypeField;
            }
            set {
                if ((this.OptionTypeField.Equals(value) != true)) {
                    this.OptionTypeField = value;
                    this.RaisePropertyChanged("OptionType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Required {
            get {
                return this.RequiredField;
            }
            set {
                if ((this.RequiredField.Equals(value) != true)) {
                    this.RequiredField = value;
                    this.RaisePropertyChanged("Required");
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
