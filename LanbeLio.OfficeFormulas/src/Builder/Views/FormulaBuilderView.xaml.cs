using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using FENDALIO.UsageTracking;
using LanbeLio.OfficeFormula.UI.Windows;
using LanbeLio.OfficeFormula.UI.Windows.Behaviors;
using LanbeLio.OfficeFormula.UI.Windows.Converters;
using LanbeLio.OfficeFormula.UI.Windows.Events;
using LanbeLio.OfficeFormulas.Builder.Events;
using LanbeLio.OfficeFormulas.Builder.ViewModels;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;

namespace LanbeLio.OfficeFormulas.Builder.Views
{
    /// <summary>
    /// The formula builder window: the tabs of functions and parameters, the list of built
    /// formulas and where they go. The parameter views raise AddToFormula and Choose, handled here.
    /// </summary>
    public partial class FormulaBuilderView : BaseOfficeWPFForm
    {
        private readonly IFormulaBuilderViewModel _vm;

        public FormulaBuilderView()
            : this(null)
        {
        }

        /// <summary>
        /// With a formula, the builder opens on it for editing.
        /// </summary>
        public FormulaBuilderView(IFormula formulaToEdit)
        {
            UsageTrackingToken = UsageTracking.EnableUsageTracking("FormulaBuilder", "CIQFORMULABUILDER", true);
            IsFormSizeSticky = true;
            IsFormLocationSticky = true;
            DefaultFormSize = new Size(900, 650);
            Title = MITEZA.Localization.ResourceStrings.Excel_OfficeToolsManager_LaunchMELMEFENFormulaBuilder;

            EnsureResources();
            InitializeComponent();

            CommandBindings.Add(new CommandBinding(Commands.AddToFormula, OnAddToFormula));
            CommandBindings.Add(new CommandBinding(Commands.Choose, OnChoose));

            FormulaBuilderMode mode = formulaToEdit == null ? FormulaBuilderMode.Create : FormulaBuilderMode.Edit;
            _vm = ServiceLocator.Current.GetInstance<IViewModelFactory>().GetFormulaBuilderViewModel(mode, StickyProperties);
            DataContext = _vm;

            if (formulaToEdit != null)
                ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<EditFormulaEvent>().Publish(formulaToEdit);
        }

        /// <summary>
        /// The builder's views look their styles, converters and templates up as static resources
        /// while they load, before they sit in the window, so the builder's resources are merged
        /// into the resources of the application that hosts them (made once, if Excel has none).
        /// </summary>
        private static void EnsureResources()
        {
            if (Application.Current == null)
                new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
            var resources = new Uri("/LanbeLio.OfficeFormulas;component/src/Builder/Views/FormulaBuilderResources.xaml", UriKind.Relative);
            if (!Application.Current.Resources.MergedDictionaries.Any(d => d.Source == resources))
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = resources });
        }

        /// <summary>
        /// Adds the formulas of the current tab's parameters to the list.
        /// </summary>
        private void OnAddToFormula(object sender, ExecutedRoutedEventArgs e)
        {
            ITabPageViewModel tab = _vm.SelectedTabPage;
            if (tab != null && tab.AddFormulasCommand.CanExecute(null))
                tab.AddFormulasCommand.Execute(null);
        }

        /// <summary>
        /// Lets the user pick the cell or range for the parameter whose group the command came from:
        /// the builder hides while the user selects on the sheet, and the reference goes into the
        /// group's reference box.
        /// </summary>
        private void OnChoose(object sender, ExecutedRoutedEventArgs e)
        {
            TextBox referenceBox = FindReferenceBox(e.Parameter as DependencyObject ?? e.OriginalSource as DependencyObject);
            if (referenceBox == null)
                return;

            var events = ServiceLocator.Current.GetInstance<IEventAggregator>();
            object converter = referenceBox.GetBindingExpression(TextBox.TextProperty).ParentBinding.Converter;
            events.GetEvent<SetFormVisibilityEvent>().Publish(false);
            if (converter is RangeReferenceConverter)
            {
                var provider = ServiceLocator.Current.GetInstance<IRangeReferenceProvider>();
                provider.Converter = (RangeReferenceConverter)converter;
                provider.TargetObject = referenceBox;
                provider.AsyncGetReference(p => GotReference(referenceBox, p.CurrentReference == null ? null : p.CurrentReference.ToString()));
            }
            else
            {
                var provider = ServiceLocator.Current.GetInstance<ICellReferenceProvider>();
                provider.Converter = (CellReferenceConverter)converter;
                provider.TargetObject = referenceBox;
                provider.AsyncGetReference(p => GotReference(referenceBox, p.CurrentReference == null ? null : p.CurrentReference.ToString()));
            }
        }

        private static void GotReference(TextBox referenceBox, string reference)
        {
            ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<SetFormVisibilityEvent>().Publish(true);
            if (reference != null)
                referenceBox.Text = reference;
        }

        /// <summary>
        /// The first text box below the element whose text is bound through a cell or range
        /// reference converter.
        /// </summary>
        private static TextBox FindReferenceBox(DependencyObject element)
        {
            if (element == null)
                return null;

            var textBox = element as TextBox;
            if (textBox != null)
            {
                var binding = textBox.GetBindingExpression(TextBox.TextProperty);
                if (binding != null && (binding.ParentBinding.Converter is CellReferenceConverter || binding.ParentBinding.Converter is RangeReferenceConverter))
                    return textBox;
            }

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                TextBox found = FindReferenceBox(VisualTreeHelper.GetChild(element, i));
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
