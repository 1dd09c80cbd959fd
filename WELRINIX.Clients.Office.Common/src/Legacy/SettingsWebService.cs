namespace WELRINIX.Clients.Office.Common.Legacy
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Threading;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using WELRINIX.Clients.Office.Common.Legacy.Models;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "SettingsWebServiceSoap", Namespace = "https://www.settings-service.example/DotNet/Excel/SettingsWebService")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OutlineSettingsBase))]
    public class SettingsWebService : System.Web.Services.Protocols.SoapHttpClientProtocol
    {

        private System.Threading.SendOrPostCallback GetUserSettingHistoryOperationCompleted;

        private System.Threading.SendOrPostCallback GetUserGroupInfoOperationCompleted;

        private System.Threading.SendOrPostCallback GetSettingsForUserOperationCompleted;

        private System.Threading.SendOrPostCallback GetUpgradedSettingsForUserOperationCompleted;

        private System.Threading.SendOrPostCallback GetPublishedSettingsForUserOperationCompleted;

        private System.Threading.SendOrPostCallback GetRevertedSettingsForUserOperationCompleted;

        private System.Threading.SendOrPostCallback SaveUserSettingsOperationCompleted;

        private System.Threading.SendOrPostCallback AutoBackupUserSettingsOperationCompleted;

        private System.Threading.SendOrPostCallback DeactivateUserSavedSettingsOperationCompleted;

        private System.Threading.SendOrPostCallback ResetDefaultsOperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;

        public SettingsWebService(string url) {
            this.Url = url;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }

        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public event GetUserSettingHistoryCompletedEventHandler GetUserSettingHistoryCompleted;

        public event GetUserGroupInfoCompletedEventHandler GetUserGroupInfoCompleted;

        public event GetSettingsForUserCompletedEventHandler GetSettingsForUserCompleted;

        public event GetUpgradedSettingsForUserCompletedEventHandler GetUpgradedSettingsForUserCompleted;

        public event GetPublishedSettingsForUserCompletedEventHandler GetPublishedSettingsForUserCompleted;

        public event GetRevertedSettingsForUserCompletedEventHandler GetRevertedSettingsForUserCompleted;

        public event SaveUserSettingsCompletedEventHandler SaveUserSettingsCompleted;

        public event AutoBackupUserSettingsCompletedEventHandler AutoBackupUserSettingsCompleted;

        public event DeactivateUserSavedSettingsCompletedEventHandler DeactivateUserSavedSettingsCompleted;

        public event ResetDefaultsCompletedEventHandler ResetDefaultsCompleted;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.settings-service.example/DotNet/Excel/SettingsWebService/GetUserSettingHistory", RequestNamespace = "https://www.settings-service.example/DotNet/Excel/SettingsWebService", ResponseNamespace = "https://www.settings-service.example/DotNet/Excel/SettingsWebService", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UserSavedSettingsInfo[] GetUserSettingHistory(int groupId) {
            object[] results = this.Invoke("GetUserSettingHistory", new object[] {
                        groupId});
            return ((UserSavedSettingsInfo[])(results[0]));
        }

        public void GetUserSettingHistoryAsync(int groupId) {
            this.GetUserSettingHistoryAsync(groupId, null);
        }

        public void GetUserSettingHistoryAsync(int groupId, object userState) {
            if ((this.GetUserSettingHistoryOperationCompleted == null)) {
                this.GetUserSettingHistoryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUserSettingHistoryOperationCompleted);
            }
            this.InvokeAsync("GetUserSettingHistory", new object[] {
                        groupId}, this.GetUserSettingHistoryOperationCompleted, userState);
        }

        private void OnGetUserSettingHistoryOperationCompleted(object arg) {
            if ((this.GetUserSettingHistoryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUserSettingHistoryCompleted(this, new GetUserSettingHistoryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.settings-service.example/DotNet/Excel/SettingsWebService/GetUserGroupInfo", RequestNamespace = "https://www.settings-service.example/DotNet/Excel/SettingsWebService", ResponseNamespace = "https://www.settings-service.example/DotNet/Excel/SettingsWebService", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public OfficeUserGroupCollection GetUserGroupInfo() {
            object[] results = this.Invoke("GetUserGroupInfo", new object[0]);
            return ((OfficeUserGroupCollection)(results[0]));
        }

        public void GetUserGroupInfoAsync() {
            this.GetUserGroupInfoAsync(null);
        }

        public void GetUserGroupInfoAsync(object userState) {
            if ((this.GetUserGroupInfoOperationCompleted == null)) {
                this.GetUserGroupInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUserGroupInfoOperationCompleted);
            }
            this.InvokeAsync("GetUserGroupInfo", new object[0], this.GetUserGroupInfoOperationCompleted, userState);
        }

        private void OnGetUserGroupInfoOperationCompleted(object arg) {
            if ((this.GetUserGroupInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUserGroupInfoCompleted(this, new GetUserGroupInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.settings-service.example/DotNet/Excel/SettingsWebService/GetSettingsForUserForMI", RequestNamespace = "https://www.settings-service.example/DotNet/Excel/SettingsWebService", ResponseNamespace = "https://www.settings-service.example/DotNet/Excel/SettingsWebService", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UserOfficeSettings GetSettingsForUserForMI(UserOfficeSettings currentSettings, int groupId, int releaseId, string macAddress) {
            object[] results = this.Invoke("GetSettingsForUserForMI", new object[] {
                        currentSettings,
                        groupId,
                        releaseId,
                        macAddress});
            return ((UserOfficeSettings)(results[0]));
        }

        public void GetSettingsForUserAsync(UserOfficeSettings currentSettings, int groupId, int releaseId) {
            this.GetSettingsForUserAsync(currentSettings, groupId, releaseId, null);
        }

        public void GetSettingsForUserAsync(UserOfficeSettings currentSettings, int groupId, int releaseId, object userState) {
            if ((this.GetSettingsForUserOperationCompleted == null)) {
                this.GetSettingsForUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSettingsForUserOperationCompleted);
            }
            this.InvokeAsync("GetSettingsForUserForMI", new object[] {
                        currentSettings,
                        groupId,
                        releaseId,
                        null}, this.GetSettingsForUserOperationCompleted, userState);
        }

        private void OnGetSettingsForUserOperationCompleted(object arg) {
            if ((this.GetSettingsForUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSettingsForUserCompleted(this, new GetSettingsForUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.settings-service.example/DotNet/Excel/SettingsWebService/GetUpgradedSettingsForUserForMI", RequestNamespace = "https://www.settings-service.example/DotNet/Excel/SettingsWebService", ResponseNamespace = "https://www.settings-service.example/DotNet/Excel/SettingsWebService", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UserOfficeSettings GetUpgradedSettingsForUserForMI(int groupId, int releaseId, PresCenterSettings oldSettings, string tableTextColor, string tableTextColorException, SerializableDictionary<SettingId, object> registryOfficeSettings, string macAddress) {
            object[] results = this.Invoke("GetUpgradedSettingsForUserForMI", new object[] {
                        groupId,
                        releaseId,
                        oldSettings,
                        tableTextColor,
                        tableTextColorException,
                        registryOfficeSettings,
                        macAddress});
            return ((UserOfficeSettings)(results[0]));
        }

        public void GetUpgradedSettingsForUserAsync(int groupId, int releaseId, PresCenterSettings oldSettings, string tableTextColor, string tableTextColorException, SerializableDictionary<SettingId, object> registryOfficeSettings) {
            this.GetUpgradedSettingsForUserAsync(groupId, releaseId, oldSettings, tableTextColor, tableTextColorException, registryOfficeSettings, null);
        }

        public void GetUpgradedSettingsForUserAsync(int groupId, int releaseId, PresCenterSettings oldSettings, string tableTextColor, string tableTextColorException, SerializableDictionary<SettingId, object> registryOfficeSettings, object userState) {
            if ((this.GetUpgradedSettingsForUserOperationCompleted == null)) {
                this.GetUpgradedSettingsForUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUpgradedSettingsForUserOperationCompleted);
            }
            this.InvokeAsync("GetUpgradedSettingsForUserForMI", new object[] {
                        groupId,
                        releaseId,
                        oldSettings,
                        tableTextColor,
                        tableTextColorException,
                        registryOfficeSettings,
                        null}, this.GetUpgradedSettingsForUserOperationCompleted, userState);
        }

        private void OnGetUpgradedSettingsForUserOperationCompleted(object arg) {
            if ((this.GetUpgradedSettingsForUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUpgradedSettingsForUserCompleted(this, new GetUpgradedSettingsForUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.settings-service.example/DotNet/Excel/SettingsWebService/GetPublishedSettingsForUser", RequestNamespace = "https://www.settings-service.example/DotNet/Excel/SettingsWebService", ResponseNamespace = "https://www.settings-service.example/DotNet/Excel/SettingsWebService", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetPublishedSettingsForUser(System.Data.DataSet currentSettings, int groupId, int releaseId, int[] requestedSectionIds) {
            object[] results = this.Invoke("GetPublishedSettingsForUser", new object[] {
                        currentSettings,
                        groupId,
                        releaseId,
                        requestedSectionIds});
            return ((System.Data.DataSet)(results[0]));
        }

        public void GetPublishedSettingsForUserAsync(System.Data.DataSet currentSettings, int groupId, int releaseId, int[] requestedSectionIds) {
            this.GetPublishedSettingsForUserAsync(currentSettings, groupId, releaseId, requestedSectionIds, null);
        }

        public void GetPublishedSettingsForUserAsync(System.Data.DataSet currentSettings, int groupId, int releaseId, int[] requestedSectionIds, object userState) {
            if ((this.GetPublishedSettingsForUserOperationCompleted == null)) {
                this.GetPublishedSettingsForUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPublishedSettingsForUserOperationCompleted);
            }
            this.InvokeAsync("GetPublishedSettingsForUser", new object[] {
                        currentSettings,
                        groupId,
                        releaseId,
                        requestedSectionIds}, this.GetPublishedSettingsForUserOperationCompleted, userState);
        }

        private void OnGetPublishedSettingsForUserOperationCompleted(object arg) {
            if ((this.GetPublishedSettingsForUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPublishedSettingsForUserCompleted(this, new GetPublishedSettingsForUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.settings-service.example/DotNet/Excel/SettingsWebService/GetRevertedSettingsForUser", RequestNamespace = "https://www.settings-service.example/DotNet/Excel/SettingsWebService", ResponseNamespace = "https://www.settings-service.example/DotNet/Excel/SettingsWebService", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetRevertedSettingsForUser(System.Data.DataSet currentSettings, int groupId, int releaseId, int userSavedSettingsId) {
            object[] results = this.Invoke("GetRevertedSettingsForUser", new object[] {
                        currentSettings,
                        groupId,
                        releaseId,
                        userSavedSettingsId});
            return ((System.Data.DataSet)(results[0]));
        }

        public void GetRevertedSettingsForUserAsync(System.Data.DataSet currentSettings, int groupId, int releaseId, int userSavedSettingsId) {
            this.GetRevertedSettingsForUserAsync(currentSettings, groupId, releaseId, userSavedSettingsId, null);
        }

        public void GetRevertedSettingsForUserAsync(System.Data.DataSet currentSettings, int groupId, int releaseId, int userSavedSettingsId, object userState) {
            if ((this.GetRevertedSettingsForUserOperationCompleted == null)) {
                this.GetRevertedSettingsForUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRevertedSettingsForUserOperationCompleted);
            }
            this.InvokeAsync("GetRevertedSettingsForUser", new object[] {
                        currentSettings,
                        groupId,
                        releaseId,
                        userSavedSettingsId}, this.GetRevertedSettingsForUserOperationCompleted, userState);
        }

        private void OnGetRevertedSettingsForUserOperationCompleted(object arg) {
            if ((this.GetRevertedSettingsForUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetRevertedSettingsForUserCompleted(this, new GetRevertedSettingsForUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.settings-service.example/DotNet/Excel/SettingsWebService/SaveUserSettings", RequestNamespace = "https://www.settings-service.example/DotNet/Excel/SettingsWebService", ResponseNamespace = "https://www.settings-service.example/DotNet/Excel/SettingsWebService", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SaveUserSettings(UnparsedSetting[] currentSettings, int groupId, string name) {
            this.Invoke("SaveUserSettings", new object[] {
                        currentSettings,
                        groupId,
                        name});
        }

        public void SaveUserSettingsAsync(UnparsedSetting[] currentSettings, int groupId, string name) {
            this.SaveUserSettingsAsync(currentSettings, groupId, name, null);
        }

        public void SaveUserSettingsAsync(UnparsedSetting[] currentSettings, int groupId, string name, object userState) {
            if ((this.SaveUserSettingsOperationCompleted == null)) {
                this.SaveUserSettingsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSaveUserSettingsOperationCompleted);
            }
            this.InvokeAsync("SaveUserSettings", new object[] {
                        currentSettings,
                        groupId,
                        name}, this.SaveUserSettingsOperationCompleted, userState);
        }

        private void OnSaveUserSettingsOperationCompleted(object arg) {
            if ((this.SaveUserSettingsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SaveUserSettingsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.settings-service.example/DotNet/Excel/SettingsWebService/AutoBackupUserSettings", RequestNamespace = "https://www.settings-service.example/DotNet/Excel/SettingsWebService", ResponseNamespace = "https://www.settings-service.example/DotNet/Excel/SettingsWebService", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AutoBackupUserSettings(UnparsedSetting[] currentSettings, int groupId, string name) {
            this.Invoke("AutoBackupUserSettings", new object[] {
                        currentSettings,
                        groupId,
                        name});
        }

        public void AutoBackupUserSettingsAsync(UnparsedSetting[] currentSettings, int groupId, string name) {
            this.AutoBackupUserSettingsAsync(currentSettings, groupId, name, null);
        }

        public void AutoBackupUserSettingsAsync(UnparsedSetting[] currentSettings, int groupId, string name, object userState) {
            if ((this.AutoBackupUserSettingsOperationCompleted == null)) {
                this.AutoBackupUserSettingsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAutoBackupUserSettingsOperationCompleted);
            }
            this.InvokeAsync("AutoBackupUserSettings", new object[] {
                        currentSettings,
                        groupId,
                        name}, this.AutoBackupUserSettingsOperationCompleted, userState);
        }

        private void OnAutoBackupUserSettingsOperationCompleted(object arg) {
            if ((this.AutoBackupUserSettingsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AutoBackupUserSettingsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.settings-service.example/DotNet/Excel/SettingsWebService/DeactivateUserSavedSettings", RequestNamespace = "https://www.settings-service.example/DotNet/Excel/SettingsWebService", ResponseNamespace = "https://www.settings-service.example/DotNet/Excel/SettingsWebService", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeactivateUserSavedSettings(int userSavedSettingsId) {
            this.Invoke("DeactivateUserSavedSettings", new object[] {
                        userSavedSettingsId});
        }

        public void DeactivateUserSavedSettingsAsync(int userSavedSettingsId) {
            this.DeactivateUserSavedSettingsAsync(userSavedSettingsId, null);
        }

        public void DeactivateUserSavedSettingsAsync(int userSavedSettingsId, object userState) {
            if ((this.DeactivateUserSavedSettingsOperationCompleted == null)) {
                this.DeactivateUserSavedSettingsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeactivateUserSavedSettingsOperationCompleted);
            }
            this.InvokeAsync("DeactivateUserSavedSettings", new object[] {
                        userSavedSettingsId}, this.DeactivateUserSavedSettingsOperationCompleted, userState);
        }

        private void OnDeactivateUserSavedSettingsOperationCompleted(object arg) {
            if ((this.DeactivateUserSavedSettingsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeactivateUserSavedSettingsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.settings-service.example/DotNet/Excel/SettingsWebService/ResetDefaults", RequestNamespace = "https://www.settings-service.example/DotNet/Excel/SettingsWebService", ResponseNamespace = "https://www.settings-service.example/DotNet/Excel/SettingsWebService", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet ResetDefaults(int groupId, int releaseId, int[] groupsToReset) {
            object[] results = this.Invoke("ResetDefaults", new object[] {
                        groupId,
                        releaseId,
                        groupsToReset});
            return ((System.Data.DataSet)(results[0]));
        }

        public void ResetDefaultsAsync(int groupId, int releaseId, int[] groupsToReset) {
            this.ResetDefaultsAsync(groupId, releaseId, groupsToReset, null);
        }

        public void ResetDefaultsAsync(int groupId, int releaseId, int[] groupsToReset, object userState) {
            if ((this.ResetDefaultsOperationCompleted == null)) {
                this.ResetDefaultsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnResetDefaultsOperationCompleted);
            }
            this.InvokeAsync("ResetDefaults", new object[] {
                        groupId,
                        releaseId,
                        groupsToReset}, this.ResetDefaultsOperationCompleted, userState);
        }

        private void OnResetDefaultsOperationCompleted(object arg) {
            if ((this.ResetDefaultsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ResetDefaultsCompleted(this, new ResetDefaultsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }

        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www.settings-service.example/DotNet/Excel/SettingsWebService")]
    public class UserSavedSettingsInfo {
        
        private int userIdField;
        
        private int officeUserGroupIdField;
        
        private long createdDateTicksField;
        
        private bool isAutoBackupField;
        
        private string nameField;

        private int userSavedSettingsIdField;

        public int UserId {
            get {
                return userIdField;
            }
            set {
                userIdField = value;
            }
        }
        
        public int OfficeUserGroupId {
            get {
                return officeUserGroupIdField;
            }
            set {
                officeUserGroupIdField = value;
            }
        }
        
        public long CreatedDateTicks {
            get {
                return createdDateTicksField;
            }
            set {
                createdDateTicksField = value;
            }
        }
        
        public bool IsAutoBackup {
            get {
                return isAutoBackupField;
            }
            set {
                isAutoBackupField = value;
            }
        }
        
        public string Name {
            get {
                return nameField;
            }
            set {
                nameField = value;
            }
        }

        public int UserSavedSettingsId {
            get {
                return userSavedSettingsIdField;
            }
            set {
                userSavedSettingsIdField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www.settings-service.example/DotNet/Excel/SettingsWebService")]
    public class UnparsedSetting {
        
        private SettingId settingIdField;
        
        private string rawValueField;
        
        private int sortOrderField;
        
        public SettingId SettingId {
            get {
                return settingIdField;
            }
            set {
                settingIdField = value;
            }
        }
        
        public string RawValue {
            get {
                return rawValueField;
            }
            set {
                rawValueField = value;
            }
        }
        
        public int SortOrder {
            get {
                return sortOrderField;
            }
            set {
                sortOrderField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AppendixSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TOCSettings))]
    public abstract class OutlineSettingsBase {
        
        private OutlineLayout layoutField;
        
        private NumberingType numberTypeField;
        
        private bool includePageNumbersField;
        
        private bool includeTitleField;
        
        private string titleField;
        
        private bool useLeaderdotsField;
        
        private bool includeSectionNumberInTOCField;
        
        private PageNumberFormat pageNumberFormatField;
        
        private bool useNumberingField;
        
        private NumberingStyle numberingDisplayStyleField;
        
        private bool useLayoutField;
        
        private bool includeSectionCountField;
        
        private bool includeSectionCountNumberField;
        
        public OutlineLayout Layout {
            get {
                return layoutField;
            }
            set {
                layoutField = value;
            }
        }
        
        public NumberingType NumberType {
            get {
                return numberTypeField;
            }
            set {
                numberTypeField = value;
            }
        }
        
        public bool IncludePageNumbers {
            get {
                return includePageNumbersField;
            }
            set {
                includePageNumbersField = value;
            }
        }
        
        public bool IncludeTitle {
            get {
                return includeTitleField;
            }
            set {
                includeTitleField = value;
            }
        }
        
        public string Title {
            get {
                return titleField;
            }
            set {
                titleField = value;
            }
        }
        
        public bool UseLeaderdots {
            get {
                return useLeaderdotsField;
            }
            set {
                useLeaderdotsField = value;
            }
        }
        
        public bool IncludeSectionNumberInTOC {
            get {
                return includeSectionNumberInTOCField;
            }
            set {
                includeSectionNumberInTOCField = value;
            }
        }
        
        public PageNumberFormat PageNumberFormat {
            get {
                return pageNumberFormatField;
            }
            set {
                pageNumberFormatField = value;
            }
        }
        
        public bool UseNumbering {
            get {
                return useNumberingField;
            }
            set {
                useNumberingField = value;
            }
        }
        
        public NumberingStyle NumberingDisplayStyle {
            get {
                return numberingDisplayStyleField;
            }
            set {
                numberingDisplayStyleField = value;
            }
        }

        public bool UseLayout
        {
	        get
	        {
                return useLayoutField;
	        }
	        set
	        {
		        useLayoutField = value;
	        }
        }
        
        public bool IncludeSectionCount
        {
	        get
	        {
                return includeSectionCountField;
	        }
	        set
	        {
		        includeSectionCountField = value;
	        }
        }
        
        public bool IncludeSectionCountNumber
        {
	        get
	        {
                return includeSectionCountNumberField;
	        }
	        set
	        {
		        includeSectionCountNumberField = value;
	        }
        }
    }
    
    [System.SerializableAttribute()]
    public class AppendixSettings : OutlineSettingsBase {
        
        private bool useSameFormattingAsTOCField;
        
        private bool includeInSameTextBoxAsTOCField;

        public bool UseSameFormattingAsTOC {
            get {
                return useSameFormattingAsTOCField;
            }
            set {
                useSameFormattingAsTOCField = value;
            }
        }
        
        public bool IncludeInSameTextBoxAsTOC {
            get {
                return includeInSameTextBoxAsTOCField;
            }
            set {
                includeInSameTextBoxAsTOCField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    public class TOCSettings : OutlineSettingsBase {
        
        private int tOCPositionField;
        
        private int startNumberingAtSlideField;
        
        public int TOCPosition {
            get {
                return tOCPositionField;
            }
            set {
                tOCPositionField = value;
            }
        }
        
        public int StartNumberingAtSlide {
            get {
                return startNumberingAtSlideField;
            }
            set {
                startNumberingAtSlideField = value;
            }
        }
    }
}
