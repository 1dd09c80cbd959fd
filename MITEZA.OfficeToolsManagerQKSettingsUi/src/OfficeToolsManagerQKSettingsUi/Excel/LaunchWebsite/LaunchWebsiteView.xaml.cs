/*
 * Window host for the launch-website settings form: the constructor passes a fixed string to the
 * base host, loads the XAML, then fixes the form at 610 by 320.
 */
using System.Windows;
using System.CodeDom.Compiler;
using System.Windows.Controls;
using System.Windows.Markup;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeUi.Core;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.Excel.LaunchWebsite
{
    public partial class LaunchWebsiteView : BaseOfficeWPFHost
    {
        static readonly double FormWidth = 610.0;
        static readonly double FormHeight = 320.0;

        public LaunchWebsiteView() : base("Market Intelligence")
        {
            this.InitializeComponent();
            this.FormSize = new Size(FormWidth, FormHeight);
        }
    }
}
