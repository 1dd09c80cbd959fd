namespace WELRINIX.Clients.Office.Common.Proxies {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FilterCriteriaItem", Namespace="http://schemas.datacontract.org/2004/07/WELRINIXQueryBuilder.Perspectives")]
    public class FilterCriteriaItem : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CaptionField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private FilterCriteriaItem[] ChildCriteriaItemListField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ClientContextJsonField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> ComparisonOperationField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ComparisonValueField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DefinitionField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EnabledField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int FormOrderField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> IsDefaultField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KeyItemMaskOfFieldField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KeyOptionIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KeyOptionIdReplaceField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KeyProductQueryItemField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LargeMaskField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LowerBoundField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MaskField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MaskCriteriaOnlyField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MaskKeyField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MaximumVersionField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MinimumVersionField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] OnlineServicesField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] RelatedOptionIdsField;
        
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
        public FilterCriteriaItem[] ChildCriteriaItemList {
            get {
                return this.ChildCriteriaItemListField;
            }
            set {
                if ((object.ReferenceEquals(this.ChildCriteriaItemListField, value) != true)) {
                    this.ChildCriteriaItemListField = value;
                    this.RaisePropertyChanged("ChildCriteriaItemList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ClientContextJson {
            get {
                return this.ClientContextJsonField;
            }
            set {
                if ((object.ReferenceEquals(this.ClientContextJsonField, value) != true)) {
                    this.ClientContextJsonField = value;
                    this.RaisePropertyChanged("ClientContextJson");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> ComparisonOperation {
            get {
                return this.ComparisonOperationField;
            }
            set {
                if ((this.ComparisonOperationField.Equals(value) != true)) {
                    this.ComparisonOperationField = value;
                    this.RaisePropertyChanged("ComparisonOperation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ComparisonValue {
            get {
                return this.ComparisonValueField;
            }
            set {
                if ((object.ReferenceEquals(this.ComparisonValueField, value) != true)) {
                    this.ComparisonValueField = value;
                    this.RaisePropertyChanged("ComparisonValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Definition {
            get {
                return this.DefinitionField;
            }
            set {
                if ((object.ReferenceEquals(this.DefinitionField, value) != true)) {
                    this.DefinitionField = value;
                    this.RaisePropertyChanged("Definition");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Enabled {
            get {
                return this.EnabledField;
            }
            set {
                if ((this.EnabledField.Equals(value) != true)) {
                    this.EnabledField = value;
                    this.RaisePropertyChanged("Enabled");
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
        public System.Nullable<bool> IsDefault {
            get {
                return this.IsDefaultField;
            }
            set {
                if ((this.IsDefaultField.Equals(value) != true)) {
                    this.IsDefaultField = value;
                    this.RaisePropertyChanged("IsDefault");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string KeyItemMaskOfField {
            get {
                return this.KeyItemMaskOfFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.KeyItemMaskOfFieldField, value) != true)) {
                    this.KeyItemMaskOfFieldField = value;
                    this.RaisePropertyChanged("KeyItemMaskOfField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string KeyOptionId {
            get {
                return this.KeyOptionIdField;
            }
            set {
                if ((object.ReferenceEquals(this.KeyOptionIdField, value) != true)) {
                    this.KeyOptionIdField = value;
                    this.RaisePropertyChanged("KeyOptionId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string KeyOptionIdReplace {
            get {
                return this.KeyOptionIdReplaceField;
            }
            set {
                if ((object.ReferenceEquals(this.KeyOptionIdReplaceField, value) != true)) {
                    this.KeyOptionIdReplaceField = value;
                    this.RaisePropertyChanged("KeyOptionIdReplace");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string KeyProductQueryItem {
            get {
                return this.KeyProductQueryItemField;
            }
            set {
                if ((object.ReferenceEquals(this.KeyProductQueryItemField, value) != true)) {
                    this.KeyProductQueryItemField = value;
                    this.RaisePropertyChanged("KeyProductQueryItem");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LargeMask {
            get {
                return this.LargeMaskField;
            }
            set {
                if ((object.ReferenceEquals(this.LargeMaskField, value) != true)) {
                    this.LargeMaskField = value;
                    this.RaisePropertyChanged("LargeMask");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LowerBound {
            get {
                return this.LowerBoundField;
            }
            set {
                if ((object.ReferenceEquals(this.LowerBoundField, value) != true)) {
                    this.LowerBoundField = value;
                    this.RaisePropertyChanged("LowerBound");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Mask {
            get {
                return this.MaskField;
            }
            set {
                if ((object.ReferenceEquals(this.MaskField, value) != true)) {
                    this.MaskField = value;
                    this.RaisePropertyChanged("Mask");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MaskCriteriaOnly {
            get {
                return this.MaskCriteriaOnlyField;
            }
            set {
                if ((this.MaskCriteriaOnlyField.Equals(value) != true)) {
                    this.MaskCriteriaOnlyField = value;
                    this.RaisePropertyChanged("MaskCriteriaOnly");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MaskKey {
            get {
                return this.MaskKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.MaskKeyField, value) != true)) {
                    this.MaskKeyField = value;
                    this.RaisePropertyChanged("MaskKey");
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
        public int[] OnlineServices {
            get {
                return this.OnlineServicesField;
            }
            set {
                if ((object.ReferenceEquals(this.OnlineServicesField, value) != true)) {
                    this.OnlineServicesField = value;
                    this.RaisePropertyChanged("OnlineServices");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] RelatedOptionIds {
            get {
                return this.RelatedOptionIdsField;
            }
            set {
                if ((object.ReferenceEquals(this.RelatedOptionIdsField, value) != true)) {
                    this.RelatedOptionIdsField = value;
                    this.RaisePropertyChanged("RelatedOptionIds");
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
