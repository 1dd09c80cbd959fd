using System.Windows;
using MITEZA.OfficeToolsManagerQKSettingsUi.Excel.Shared.ViewModels;
using MITEZA.OfficeUi;
using MITEZA.Settings.QuickKeySettings;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.Excel.AutoColor
{
    /// <summary>
    /// Cycle settings for auto-colour, with the headers and the flags that exclude dates and text
    /// from colouring.
    /// </summary>
    public class AutoColorCycleSettingsViewModel : CycleSettingsViewModel
    {
        /// <summary>
        /// Gets or sets the name of the text preview header.
        /// </summary>
        /// <value>The name of the text preview header.</value>
        public string TextPreviewHeaderName { get; set; }

        /// <summary>
        /// Gets or sets the date text setting header.
        /// </summary>
        /// <value>The date text setting header.</value>
        public string DateTextSettingHeader { get; set; }

        /// <summary>
        /// Gets or sets the date header.
        /// </summary>
        /// <value>The date header.</value>
        public string DateHeader { get; set; }

        /// <summary>
        /// Gets or sets the text header.
        /// </summary>
        /// <value>The text header.</value>
        public string TextHeader { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [do no autoclor dates].
        /// </summary>
        /// <value><c>true</c> if [do no autoclor dates]; otherwise, <c>false</c>.</value>
        public bool DontAutoColorDates { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [do no autoclor text].
        /// </summary>
        /// <value><c>true</c> if [do no autoclor text]; otherwise, <c>false</c>.</value>
        public bool DontAutoColorText { get; set; }

    }
}
