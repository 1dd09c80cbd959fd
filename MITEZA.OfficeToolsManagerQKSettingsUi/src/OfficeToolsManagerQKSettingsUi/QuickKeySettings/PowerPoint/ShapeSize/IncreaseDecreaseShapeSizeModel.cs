/*
 * Plain data holder for the shape-size screen: title, description, category and the two formatted
 * key combinations. Its setters raise no change notification, and AssignModelData fills it before
 * the view sets its DataContext.
 */
using System.ComponentModel.DataAnnotations;
using System.Windows;
using System.Windows.Controls;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.Settings.QuickKeySettings;
using MITEZA.Localization;
using MITEZA.OfficeUi;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.PowerPoint.ShapeSize
{
    public class IncreaseDecreaseShapeSizeModel : BaseViewModel
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string IncreaseShapeSizeKeyMask { get; set; }

        public string DecreaseShapeSizeKeyMask { get; set; }
        public string Category { get; set; }
    }
}
