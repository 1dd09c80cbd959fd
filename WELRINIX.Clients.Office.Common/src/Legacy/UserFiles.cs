using System;
using System.Diagnostics.CodeAnalysis;
using System.Security.Policy;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.ComponentModel;
using System.Data;
using System.Xml.Serialization;


namespace WELRINIX.Clients.Office.Common.Legacy
{
    [System.Serializable()]
    public class PresCenterSettings
    {

        private string[] slideLibraryPathsField;

        private string[] imageLibraryPathsField;

        private string[] pathDetectionExcludedPathsField;

        private PowerPointUpdateScope updateButtonScopeField;

        private PowerPointUpdateFormattingOption powerPointUpdateTextFormattingField;

        private PowerPointPasteOptions powerPointRangePasteButtonScope2k3Field;

        private PowerPointPasteOptions powerPointPasteButtonScopeField;

        private PowerPointPasteOptions powerPointSingleCellPasteButtonScope2k3Field;

        private PowerPointPasteOptions powerPointSingleCellPasteButtonScope2k7upField;

        private WordPasteOptions wordPasteSingleCellButtonScope2k3Field;

        private WordPasteOptions wordPasteRangeButtonScope2k3Field;

        private WordPasteOptions wordPasteButtonScopeField;

        private WordPasteOptions wordPasteRangeButtonScope2k7upField;

        private WordUpdateScope wordUpdateButtonScopeField;

        private bool isDetectChangedPathsOnOpenEnabledField;

        private bool isDetectChangedPathsOnUpdateEnabledField;

        private bool promptWhenLoadingScenariosField;

        private bool isUpdateLinksOnOpenEnabledField;

        private bool isCurrentDirectoryCheckOnUpdateEnabledField;

        private bool isTableTextFormattingEnabledField;

        private int tableTextColorIndexField;

        private bool isTableTextExceptionColorEnabledField;

        private int tableTextColorExceptionIndexField;

        private bool isTableGridlinesFormattingEnabledField;

        private bool tableGridlinesOnField;

        private bool maintainAspectRatioField;

        private TOCSettings tableOfContentsSettingsField;

        private AppendixSettings appendixSettingsField;

        private string wordDefaultTemplatePathField;

        private bool wordDefaultTemplateEnabledField;

        private string excelDefaultTemplatePathField;

        private bool excelDefaultTemplateEnabledField;

        private TemplateManagerNotificationSettings templateManagerNotificationSettingField;

        private string[] templateManagerTrackedItemsField;

        private int templateManagerDefaultTemplateItemIdField;

        private XlPictureAppearance copyTypeField;

        public string[] SlideLibraryPaths
        {
            get
            {
                return this.slideLibraryPathsField;
            }
            set
            {
                this.slideLibraryPathsField = value;
            }
        }

        public string[] ImageLibraryPaths
        {
            get
            {
                return this.imageLibraryPathsField;
            }
            set
            {
                this.imageLibraryPathsField = value;
            }
        }

        public string[] PathDetectionExcludedPaths
        {
            get
            {
                return this.pathDetectionExcludedPathsField;
            }
            set
            {
                this.pathDetectionExcludedPathsField = value;
            }
        }

        public PowerPointUpdateScope UpdateButtonScope
        {
            get
            {
                return this.updateButtonScopeField;
            }
            set
            {
                this.updateButtonScopeField = value;
            }
        }

        public PowerPointUpdateFormattingOption PowerPointUpdateTextFormatting
        {
            get
            {
                return this.powerPointUpdateTextFormattingField;
            }
            set
            {
                this.powerPointUpdateTextFormattingField = value;
            }
        }

        public PowerPointPasteOptions PowerPointRangePasteButtonScope2k3
        {
            get
            {
                return this.powerPointRangePasteButtonScope2k3Field;
            }
            set
            {
                this.powerPointRangePasteButtonScope2k3Field = value;
            }
        }

        public PowerPointPasteOptions PowerPointPasteButtonScope
        {
            get
            {
                return this.powerPointPasteButtonScopeField;
            }
            set
            {
                this.powerPointPasteButtonScopeField = value;
            }
        }

        public PowerPointPasteOptions PowerPointSingleCellPasteButtonScope2k3
        {
            get
            {
                return this.powerPointSingleCellPasteButtonScope2k3Field;
            }
            set
            {
                this.powerPointSingleCellPasteButtonScope2k3Field = value;
            }
        }

        public PowerPointPasteOptions PowerPointSingleCellPasteButtonScope2k7up
        {
            get
            {
                return this.powerPointSingleCellPasteButtonScope2k7upField;
            }
            set
            {
                this.powerPointSingleCellPasteButtonScope2k7upField = value;
            }
        }

        public WordPasteOptions WordPasteSingleCellButtonScope2k3
        {
            get
            {
                return this.wordPasteSingleCellButtonScope2k3Field;
            }
            set
            {
                this.wordPasteSingleCellButtonScope2k3Field = value;
            }
        }

        public WordPasteOptions WordPasteRangeButtonScope2k3
        {
            get
            {
                return this.wordPasteRangeButtonScope2k3Field;
            }
            set
            {
                this.wordPasteRangeButtonScope2k3Field = value;
            }
        }

        public WordPasteOptions WordPasteButtonScope
        {
            get
            {
                return this.wordPasteButtonScopeField;
            }
            set
            {
                this.wordPasteButtonScopeField = value;
            }
        }

        public WordPasteOptions WordPasteRangeButtonScope2k7up
        {
            get
            {
                return this.wordPasteRangeButtonScope2k7upField;
            }
            set
            {
                this.wordPasteRangeButtonScope2k7upField = value;
            }
        }

        public WordUpdateScope WordUpdateButtonScope
        {
            get
            {
                return this.wordUpdateButtonScopeField;
            }
            set
            {
                this.wordUpdateButtonScopeField = value;
            }
        }

        public bool IsDetectChangedPathsOnOpenEnabled
        {
            get
            {
                return this.isDetectChangedPathsOnOpenEnabledField;
            }
            set
            {
                this.isDetectChangedPathsOnOpenEnabledField = value;
            }
        }

        public bool IsDetectChangedPathsOnUpdateEnabled
        {
            get
            {
                return this.isDetectChangedPathsOnUpdateEnabledField;
            }
            set
            {
                this.isDetectChangedPathsOnUpdateEnabledField = value;
            }
        }

        public bool PromptWhenLoadingScenarios
        {
            get
            {
                return this.promptWhenLoadingScenariosField;
            }
            set
            {
                this.promptWhenLoadingScenariosField = value;
            }
        }

        public bool IsUpdateLinksOnOpenEnabled
        {
            get
            {
                return this.isUpdateLinksOnOpenEnabledField;
            }
            set
            {
                this.isUpdateLinksOnOpenEnabledField = value;
            }
        }

        public bool IsCurrentDirectoryCheckOnUpdateEnabled
        {
            get
            {
                return this.isCurrentDirectoryCheckOnUpdateEnabledField;
            }
            set
            {
                this.isCurrentDirectoryCheckOnUpdateEnabledField = value;
            }
        }

        public bool IsTableTextFormattingEnabled
        {
            get
            {
                return this.isTableTextFormattingEnabledField;
            }
            set
            {
                this.isTableTextFormattingEnabledField = value;
            }
        }

        public int TableTextColorIndex
        {
            get
            {
                return this.tableTextColorIndexField;
            }
            set
            {
                this.tableTextColorIndexField = value;
            }
        }

        public bool IsTableTextExceptionColorEnabled
        {
            get
            {
                return this.isTableTextExceptionColorEnabledField;
            }
            set
            {
                this.isTableTextExceptionColorEnabledField = value;
            }
        }

        public int TableTextColorExceptionIndex
        {
            get
            {
                return this.tableTextColorExceptionIndexField;
            }
            set
            {
                this.tableTextColorExceptionIndexField = value;
            }
        }

        public bool IsTableGridlinesFormattingEnabled
        {
            get
            {
                return this.isTableGridlinesFormattingEnabledField;
            }
            set
            {
                this.isTableGridlinesFormattingEnabledField = value;
            }
        }

        public bool TableGridlinesOn
        {
            get
            {
                return this.tableGridlinesOnField;
            }
            set
            {
                this.tableGridlinesOnField = value;
            }
        }

        public bool MaintainAspectRatio
        {
            get
            {
                return this.maintainAspectRatioField;
            }
            set
            {
                this.maintainAspectRatioField = value;
            }
        }

        public TOCSettings TableOfContentsSettings
        {
            get
            {
                return this.tableOfContentsSettingsField;
            }
            set
            {
                this.tableOfContentsSettingsField = value;
            }
        }

        public AppendixSettings AppendixSettings
        {
            get
            {
                return this.appendixSettingsField;
            }
            set
            {
                this.appendixSettingsField = value;
            }
        }

        public string WordDefaultTemplatePath
        {
            get
            {
                return this.wordDefaultTemplatePathField;
            }
            set
            {
                this.wordDefaultTemplatePathField = value;
            }
        }

        public bool WordDefaultTemplateEnabled
        {
            get
            {
                return this.wordDefaultTemplateEnabledField;
            }
            set
            {
                this.wordDefaultTemplateEnabledField = value;
            }
        }

        public string ExcelDefaultTemplatePath
        {
            get
            {
                return this.excelDefaultTemplatePathField;
            }
            set
            {
                this.excelDefaultTemplatePathField = value;
            }
        }

        public bool ExcelDefaultTemplateEnabled
        {
            get
            {
                return this.excelDefaultTemplateEnabledField;
            }
            set
            {
                this.excelDefaultTemplateEnabledField = value;
            }
        }

        public TemplateManagerNotificationSettings TemplateManagerNotificationSetting
        {
            get
            {
                return this.templateManagerNotificationSettingField;
            }
            set
            {
                this.templateManagerNotificationSettingField = value;
            }
        }

        public string[] TemplateManagerTrackedItems
        {
            get
            {
                return this.templateManagerTrackedItemsField;
            }
            set
            {
                this.templateManagerTrackedItemsField = value;
            }
        }

        public int TemplateManagerDefaultTemplateItemId
        {
            get
            {
                return this.templateManagerDefaultTemplateItemIdField;
            }
            set
            {
                this.templateManagerDefaultTemplateItemIdField = value;
            }
        }

        public XlPictureAppearance CopyType
        {
            get
            {
                return this.copyTypeField;
            }
            set
            {
                this.copyTypeField = value;
            }
        }
    }
        

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetUserSettingHistoryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;
        internal GetUserSettingHistoryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public WELRINIX.Clients.Office.Common.Legacy.UserSavedSettingsInfo[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((WELRINIX.Clients.Office.Common.Legacy.UserSavedSettingsInfo[])(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetUserGroupInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;
        internal GetUserGroupInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public WELRINIX.Clients.Office.Common.Legacy.Models.OfficeUserGroupCollection Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((WELRINIX.Clients.Office.Common.Legacy.Models.OfficeUserGroupCollection)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetSettingsForUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;
        internal GetSettingsForUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public WELRINIX.Clients.Office.Common.Legacy.Models.UserOfficeSettings Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((WELRINIX.Clients.Office.Common.Legacy.Models.UserOfficeSettings)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetUpgradedSettingsForUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;
        internal GetUpgradedSettingsForUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public WELRINIX.Clients.Office.Common.Legacy.Models.UserOfficeSettings Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((WELRINIX.Clients.Office.Common.Legacy.Models.UserOfficeSettings)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetPublishedSettingsForUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;
        internal GetPublishedSettingsForUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Data.DataSet Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetRevertedSettingsForUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;
        internal GetRevertedSettingsForUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Data.DataSet Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ResetDefaultsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;
        internal ResetDefaultsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Data.DataSet Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }
}
