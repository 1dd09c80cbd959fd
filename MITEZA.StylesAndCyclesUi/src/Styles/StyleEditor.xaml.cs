/*
 * Shows the style editor view in a fixed-size Office WPF host window. Every constructor chains to
 * the title-only one, which sets a size 520 wide by 455 high and builds the XAML. The other two
 * constructors then attach a StyleEditorViewModel, built either from a given style and edit mode
 * or from the adapter alone. Dispose passes disposal on to that view model.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using FENDALIO.Interfaces;
using FENDALIO.Notification.ToastNotification;
using MITEZA.OfficeToolsManagerBaseUi;
using MITEZA.OfficeToolsManagerBaseUi.Designer;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.ConfirmationDialog;
using MITEZA.OfficeUi.Core;
using MITEZA.OfficeWrappers;
using MITEZA.StylesAndCyclesUi.Shared;
using System.Linq.Expressions;
using FENDALIO.Logging;
using MITEZA.Localization;
using System;
using System.Windows.Forms;
using ConfirmationDialog = MITEZA.OfficeUi.ConfirmationDialog;

namespace MITEZA.StylesAndCyclesUi.Styles
{
    /// <summary>
    /// Interaction logic for StyleEditor.xaml
    /// </summary>
    public partial class StyleEditor : BaseOfficeWPFHost, IDisposable
    {
        /// <summary>
        /// Default host size, given to FormSize as width then height.
        /// </summary>
        double _height = 455;
        double _width = 520;

        public StyleEditor(string windowTitle) : base(windowTitle)
        {
            FormSize = new Size(_width, _height);
            InitializeComponent();
        }

        /// <summary>
        /// Because this chains to the title-only constructor, the XAML is built before the view
        /// model becomes the DataContext.
        /// </summary>
        public StyleEditor(IStylesAndCyclesAdapter adapter, StyleViewModel style, EditModes mode, string windowTitle) : this(windowTitle)
        {
            DataContext = new StyleEditorViewModel(adapter, style, mode);
        }

        public StyleEditor(IStylesAndCyclesAdapter adapter, string windowTitle) : this(windowTitle)
        {
            DataContext = new StyleEditorViewModel(adapter);
        }

        /// <summary>
        /// Disposes the DataContext when it implements IDisposable; any other DataContext is left
        /// untouched.
        /// </summary>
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
