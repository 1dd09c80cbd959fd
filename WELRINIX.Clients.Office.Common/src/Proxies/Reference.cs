#pragma warning disable 1591

namespace WELRINIX.Clients.Office.Common.Proxies {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductQueryOperationRequest", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.ProductQuery" +
        "")]
    [System.SerializableAttribute()]
    public class ProductQueryOperationRequest : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Services.Common.Client.DataContract.ConversionInformation conversionInfoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] displayConstituentKeysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool enableSourceTaggingField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool enforceItemEntitlementsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Services.Common.Client.DataContract.FieldKey[] fieldsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long functionIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string groupByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Services.Common.Client.DataContract.FieldKey groupByField1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ignoreCacheField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] keysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Clients.Office.Common.Proxies.OperationType operationTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Clients.Office.Common.Proxies.PagingInformation pagingInfoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string perspectiveField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Clients.Office.Common.Proxies.PropDataUserContext propDataUserContextField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Clients.Office.Common.Proxies.Query queryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Clients.Office.Common.Proxies.ProductQueryReport[] reportsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool showProductMagnitudeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int skipField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sortByField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Clients.Office.Common.Proxies.QueryLine[] sortByFieldsOrderedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool sortDescField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sourceTimeZoneIDItemKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int timeoutOverrideField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int topField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool useNewOnPremDomainField;
        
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
        public string[] displayConstituentKeys {
            get {
                return this.displayConstituentKeysField;
            }
            set {
                if ((object.ReferenceEquals(this.displayConstituentKeysField, value) != true)) {
                    this.displayConstituentKeysField = value;
                    this.RaisePropertyChanged("displayConstituentKeys");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool enableSourceTagging {
            get {
                return this.enableSourceTaggingField;
            }
            set {
                if ((this.enableSourceTaggingField.Equals(value) != true)) {
                    this.enableSourceTaggingField = value;
                    this.RaisePropertyChanged("enableSourceTagging");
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
        public WELRINIX.Services.Common.Client.DataContract.FieldKey[] fields {
            get {
                return this.fieldsField;
            }
            set {
                if ((object.ReferenceEquals(this.fieldsField, value) != true)) {
                    this.fieldsField = value;
                    this.RaisePropertyChanged("fields");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long functionId {
            get {
                return this.functionIdField;
            }
            set {
                if ((this.functionIdField.Equals(value) != true)) {
                    this.functionIdField = value;
                    this.RaisePropertyChanged("functionId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string groupBy {
            get {
                return this.groupByField;
            }
            set {
                if ((object.ReferenceEquals(this.groupByField, value) != true)) {
                    this.groupByField = value;
                    this.RaisePropertyChanged("groupBy");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="groupByField")]
        public WELRINIX.Services.Common.Client.DataContract.FieldKey groupByField1 {
            get {
                return this.groupByField1Field;
            }
            set {
                if ((object.ReferenceEquals(this.groupByField1Field, value) != true)) {
                    this.groupByField1Field = value;
                    this.RaisePropertyChanged("groupByField1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ignoreCache {
            get {
                return this.ignoreCacheField;
            }
            set {
                if ((this.ignoreCacheField.Equals(value) != true)) {
                    this.ignoreCacheField = value;
                    this.RaisePropertyChanged("ignoreCache");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] keys {
            get {
                return this.keysField;
            }
            set {
                if ((object.ReferenceEquals(this.keysField, value) != true)) {
                    this.keysField = value;
                    this.RaisePropertyChanged("keys");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WELRINIX.Clients.Office.Common.Proxies.OperationType operationType {
            get {
                return this.operationTypeField;
            }
            set {
                if ((this.operationTypeField.Equals(value) != true)) {
                    this.operationTypeField = value;
                    this.RaisePropertyChanged("operationType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public WELRINIX.Clients.Office.Common.Proxies.PagingInformation pagingInfo {
            get {
                return this.pagingInfoField;
            }
            set {
                if ((object.ReferenceEquals(this.pagingInfoField, value) != true)) {
                    this.pagingInfoField = value;
                    this.RaisePropertyChanged("pagingInfo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string perspective {
            get {
                return this.perspectiveField;
            }
            set {
                if ((object.ReferenceEquals(this.perspectiveField, value) != true)) {
                    this.perspectiveField = value;
                    this.RaisePropertyChanged("perspective");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WELRINIX.Clients.Office.Common.Proxies.PropDataUserContext propDataUserContext {
            get {
                return this.propDataUserContextField;
            }
            set {
                if ((object.ReferenceEquals(this.propDataUserContextField, value) != true)) {
                    this.propDataUserContextField = value;
                    this.RaisePropertyChanged("propDataUserContext");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WELRINIX.Clients.Office.Common.Proxies.Query query {
            get {
                return this.queryField;
            }
            set {
                if ((object.ReferenceEquals(this.queryField, value) != true)) {
                    this.queryField = value;
                    this.RaisePropertyChanged("query");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WELRINIX.Clients.Office.Common.Proxies.ProductQueryReport[] reports {
            get {
                return this.reportsField;
            }
            set {
                if ((object.ReferenceEquals(this.reportsField, value) != true)) {
                    this.reportsField = value;
                    this.RaisePropertyChanged("reports");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool showProductMagnitude {
            get {
                return this.showProductMagnitudeField;
            }
            set {
                if ((this.showProductMagnitudeField.Equals(value) != true)) {
                    this.showProductMagnitudeField = value;
                    this.RaisePropertyChanged("showProductMagnitude");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int skip {
            get {
                return this.skipField;
            }
            set {
                if ((this.skipField.Equals(value) != true)) {
                    this.skipField = value;
                    this.RaisePropertyChanged("skip");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sortBy {
            get {
                return this.sortByField;
            }
            set {
                if ((object.ReferenceEquals(this.sortByField, value) != true)) {
                    this.sortByField = value;
                    this.RaisePropertyChanged("sortBy");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public WELRINIX.Clients.Office.Common.Proxies.QueryLine[] sortByFieldsOrdered {
            get {
                return this.sortByFieldsOrderedField;
            }
            set {
                if ((object.ReferenceEquals(this.sortByFieldsOrderedField, value) != true)) {
                    this.sortByFieldsOrderedField = value;
                    this.RaisePropertyChanged("sortByFieldsOrdered");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool sortDesc {
            get {
                return this.sortDescField;
            }
            set {
                if ((this.sortDescField.Equals(value) != true)) {
                    this.sortDescField = value;
                    this.RaisePropertyChanged("sortDesc");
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int timeoutOverride {
            get {
                return this.timeoutOverrideField;
            }
            set {
                if ((this.timeoutOverrideField.Equals(value) != true)) {
                    this.timeoutOverrideField = value;
                    this.RaisePropertyChanged("timeoutOverride");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int top {
            get {
                return this.topField;
            }
            set {
                if ((this.topField.Equals(value) != true)) {
                    this.topField = value;
                    this.RaisePropertyChanged("top");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool useNewOnPremDomain {
            get {
                return this.useNewOnPremDomainField;
            }
            set {
                if ((this.useNewOnPremDomainField.Equals(value) != true)) {
                    this.useNewOnPremDomainField = value;
                    this.RaisePropertyChanged("useNewOnPremDomain");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PagingInformation", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.ProductQuery")]
    [System.SerializableAttribute()]
    public class PagingInformation : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int pageNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int pageSizeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Clients.Office.Common.Proxies.QuerySortStyle sortDirectionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string tokenField;
        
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
        public int pageNumber {
            get {
                return this.pageNumberField;
            }
            set {
                if ((this.pageNumberField.Equals(value) != true)) {
                    this.pageNumberField = value;
                    this.RaisePropertyChanged("pageNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int pageSize {
            get {
                return this.pageSizeField;
            }
            set {
                if ((this.pageSizeField.Equals(value) != true)) {
                    this.pageSizeField = value;
                    this.RaisePropertyChanged("pageSize");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WELRINIX.Clients.Office.Common.Proxies.QuerySortStyle sortDirection {
            get {
                return this.sortDirectionField;
            }
            set {
                if ((this.sortDirectionField.Equals(value) != true)) {
                    this.sortDirectionField = value;
                    this.RaisePropertyChanged("sortDirection");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string token {
            get {
                return this.tokenField;
            }
            set {
                if ((object.ReferenceEquals(this.tokenField, value) != true)) {
                    this.tokenField = value;
                    this.RaisePropertyChanged("token");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PropDataUserContext", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.ProductQuery")]
    [System.SerializableAttribute()]
    public class PropDataUserContext : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> ownerKeyOnlineUserField;
        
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
        public System.Nullable<int> ownerKeyOnlineUser {
            get {
                return this.ownerKeyOnlineUserField;
            }
            set {
                if ((this.ownerKeyOnlineUserField.Equals(value) != true)) {
                    this.ownerKeyOnlineUserField = value;
                    this.RaisePropertyChanged("ownerKeyOnlineUser");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Query", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.ProductQuery")]
    [System.SerializableAttribute()]
    public class Query : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string baseCompanyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Services.Common.Client.DataContract.ConversionInformation conversionInformationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool countsQueryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime dateCreatedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string extensionPropertiesJsonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string keyPerspectiveField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Clients.Office.Common.Proxies.FilterCriteria[] queryFiltersField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Clients.Office.Common.Proxies.QueryCriteriaGroup[] queryLineGroupsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int saveQueryTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool standardDeviationQueryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string versionField;
        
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
        public string baseCompany {
            get {
                return this.baseCompanyField;
            }
            set {
                if ((object.ReferenceEquals(this.baseCompanyField, value) != true)) {
                    this.baseCompanyField = value;
                    this.RaisePropertyChanged("baseCompany");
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
        public bool countsQuery {
            get {
                return this.countsQueryField;
            }
            set {
                if ((this.countsQueryField.Equals(value) != true)) {
                    this.countsQueryField = value;
                    this.RaisePropertyChanged("countsQuery");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime dateCreated {
            get {
                return this.dateCreatedField;
            }
            set {
                if ((this.dateCreatedField.Equals(value) != true)) {
                    this.dateCreatedField = value;
                    this.RaisePropertyChanged("dateCreated");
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
        public string name {
            get {
                return this.nameField;
            }
            set {
                if ((object.ReferenceEquals(this.nameField, value) != true)) {
                    this.nameField = value;
                    this.RaisePropertyChanged("name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WELRINIX.Clients.Office.Common.Proxies.FilterCriteria[] queryFilters {
            get {
                return this.queryFiltersField;
            }
            set {
                if ((object.ReferenceEquals(this.queryFiltersField, value) != true)) {
                    this.queryFiltersField = value;
                    this.RaisePropertyChanged("queryFilters");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WELRINIX.Clients.Office.Common.Proxies.QueryCriteriaGroup[] queryLineGroups {
            get {
                return this.queryLineGroupsField;
            }
            set {
                if ((object.ReferenceEquals(this.queryLineGroupsField, value) != true)) {
                    this.queryLineGroupsField = value;
                    this.RaisePropertyChanged("queryLineGroups");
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
        public bool standardDeviationQuery {
            get {
                return this.standardDeviationQueryField;
            }
            set {
                if ((this.standardDeviationQueryField.Equals(value) != true)) {
                    this.standardDeviationQueryField = value;
                    this.RaisePropertyChanged("standardDeviationQuery");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string version {
            get {
                return this.versionField;
            }
            set {
                if ((object.ReferenceEquals(this.versionField, value) != true)) {
                    this.versionField = value;
                    this.RaisePropertyChanged("version");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductQueryReport", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.ProductQuery" +
        "")]
    [System.SerializableAttribute()]
    public class ProductQueryReport : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Services.Common.Client.DataContract.FieldKey[] fieldsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nameField;
        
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
        public WELRINIX.Services.Common.Client.DataContract.FieldKey[] fields {
            get {
                return this.fieldsField;
            }
            set {
                if ((object.ReferenceEquals(this.fieldsField, value) != true)) {
                    this.fieldsField = value;
                    this.RaisePropertyChanged("fields");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                if ((object.ReferenceEquals(this.nameField, value) != true)) {
                    this.nameField = value;
                    this.RaisePropertyChanged("name");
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

#pragma warning restore 1591
