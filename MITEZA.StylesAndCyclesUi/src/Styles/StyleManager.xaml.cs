/*
 * Hosts the style manager window. The parameterless constructor only passes the localized title to
 * the base host. The adapter constructor chains to it, builds the XAML, attaches a
 * StyleManagerViewModel and sets a size 550 wide by 530 high. Dispose passes disposal on to that
 * view model, which drops its broadcast subscription.
 */
using FENDALIO.Interfaces;
using FENDALIO.Notification.ToastNotification;
using MITEZA.Localization;
using MITEZA.OfficeToolsManagerBaseUi;
using MITEZA.OfficeToolsManagerBaseUi.Designer;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.ConfirmationDialog;
using MITEZA.OfficeUi.Core;
using MITEZA.OfficeWrappers;
using MITEZA.PubSub;
using MITEZA.StylesAndCyclesUi.Shared;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using ConfirmationDialog = MITEZA.OfficeUi.ConfirmationDialog;

namespace MITEZA.StylesAndCyclesUi.Styles
{
    public partial class StyleManager : BaseOfficeWPFHost, IDisposable
    {
        double _height = 530;
        double _width = 550;

        /// <summary>
        /// Used on its own, this constructor runs no InitializeComponent and sets no DataContext or
        /// FormSize.
        /// </summary>
        public StyleManager() : base(ResourceStrings.OTM_RecommendationPane_ManageStyles)
        {
        }

        public StyleManager(IStylesAndCyclesAdapter adapter)
            : this()
        {
            InitializeComponent();
            DataContext = new StyleManagerViewModel(adapter);
            FormSize = new Size(_width, _height);
        }

        public override void Dispose()
        {
            IDisposable disposable = DataContext as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
                disposable = null;
            }
        }
    }
}
