/*
 * Holds the display texts, step options and step rows for a format cycle settings editor. Every
 * member is a plain auto-property, so replacing a property does not notify the UI. Only adds and
 * removes inside the CycleSteps collection raise notifications.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using MITEZA.OfficeUi;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.Excel.Shared.ViewModels
{
    public class CycleSettingsViewModel : BaseViewModel
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string KeyMask { get; set; }
        public string Category { get; set; }
        public string CustomInputHeaderName { get; set; }
        public string StepSelectionHeaderName { get; set; }
        public string FormatStepProperty { get; set; }
        public string FormatStepValueText { get; set; }
        public string ErrorMessage { get; set; }
        public Dictionary<string,string> StepOptions { get; set; }
        public ObservableCollection<CycleSettingStepViewModel> CycleSteps { get; set; }
        
    }
}
