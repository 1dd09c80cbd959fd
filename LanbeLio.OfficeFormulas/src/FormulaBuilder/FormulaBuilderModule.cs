/*
 * Registers the formula builder's services and view models with the Unity container when the
 * module initializes. Each interface is mapped to one concrete class, so any later resolution of
 * that interface produces that class. Most mappings are plain type registrations, which Unity
 * resolves by building a new instance on each request. The metric search service and the models
 * service are registered as pre-built instances, so every resolution returns the same object.
 */
using LanbeLio.Client;
using LanbeLio.OfficeFormula.UI.Windows.Behaviors;
using LanbeLio.OfficeFormulas.Builder.Services;
using LanbeLio.OfficeFormulas.Builder.ViewModels;
using LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels;
using LanbeLio.OfficeFormulas.MetricLookup;
using Microsoft.Practices.Unity;
using LanbeLio.OfficeFormulas.FormulaBuilder.Services;
using LanbeLio.OfficeFormulas.FormulaBuilder.ViewModels;
using Microsoft.Practices.Prism.Regions;

namespace LanbeLio.OfficeFormulas.FormulaBuilder
{
    public class FormulaBuilderModule : ModuleBase
    {
        public FormulaBuilderModule(IUnityContainer container, IRegionManager regionManager)
            : base(container, regionManager)
        {
        }

        public override void Initialize()
        {
            // Cell and range reference providers are registered first; the view models below may
            // depend on them.
            Container.RegisterType<ICellReferenceProvider, CellReferenceProvider>();
            Container.RegisterType<IRangeReferenceProvider, RangeReferenceProvider>();

            // These services handle identifier lookup and adding built formulas back into the
            // client.
            Container.RegisterType<IIdentifierLookupService, IdentifierLookupService>();
            Container.RegisterType<IAddFormulasToClientService, AddFormulasToClientService>();
            
            // Each view model resolves to a fresh instance per request, so separate dialogs or
            // parameter panels do not share state.
            Container.RegisterType<IFormulaBuilderViewModel, FormulaBuilderViewModel>();
            Container.RegisterType<IFormulaListViewModel, FormulaListViewModel>();
            Container.RegisterType<IIdentifierViewModel, IdentifierViewModel>();
            Container.RegisterType<IOutputOptionsViewModel, OutputOptionsViewModel>();
            Container.RegisterType<IMetricSearchViewModel, MetricSearchViewModel>();
            Container.RegisterType<IMetricTreeViewModel, MetricTreeViewModel>();
            Container.RegisterType<ITabPageViewModel, TabPageViewModel>();
            Container.RegisterType<IContributorViewModel, ContributorViewModel>();
            Container.RegisterType<IDateRangeViewModel, DateRangeViewModel>();
            Container.RegisterType<IDateViewModel, DateViewModel>();
            Container.RegisterType<IListViewModel, ListViewModel>();
            Container.RegisterType<IListOrCellViewModel, ListOrCellViewModel>();
            Container.RegisterType<IAbsoluteOrRelativePeriodTypeViewModel, AbsoluteOrRelativePeriodTypeViewModel>();
            Container.RegisterType<IRelativePeriodTypeViewModel, RelativePeriodTypeViewModel>();
            Container.RegisterType<IRankViewModel, RankViewModel>();
            Container.RegisterType<ITextViewModel, TextViewModel>();
            Container.RegisterType<IRangeReferenceViewModel, RangeReferenceViewModel>();

            // Absolute-period view models are registered alongside their range variants.
            Container.RegisterType<IAbsolutePeriodTypeViewModel, AbsolutePeriodTypeViewModel>();
            Container.RegisterType<IAbsoluteDateRangeViewModel, AbsoluteDateRangeViewModel>();
            Container.RegisterType<IAbsolutePeriodTypeRangeViewModel, AbsolutePeriodTypeRangeViewModel>();

            // The factory and the parameters cache are also transient registrations, so each
            // resolution of them produces a new object.
            Container.RegisterType<IViewModelFactory, ViewModelFactory>();
            Container.RegisterType<IParametersViewModelCache, ParametersViewModelCache>();
            // RegisterInstance shares one MetricSearchService for the container's lifetime, so its
            // state is shared by every consumer.
            Container.RegisterInstance<IMetricSearchService>(new MetricSearchService());

            Container.RegisterInstance<IModelsService>(new ModelsService());
        }
    }
}
