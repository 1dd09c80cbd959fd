/*
 * Holds one parameters view model for each distinct ParametersViewDisplay, comparing displays by
 * content rather than by reference. Get looks a display up and returns null on a miss. Add builds
 * the view model class that matches the display's ViewType, stores it and returns it.
 * Dictionary.Add throws for an equal key already present, so callers need Get to miss before
 * calling Add. Two displays are the same key when ViewType, Title and the set of parameter
 * displays agree, each parameter display being identified by its context id and parameter id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    using LanbeLio.OfficeFormulas.Builder.Models;
    using LanbeLio.OfficeFormulas.Builder.Models.Controls;

    public class ParametersViewModelCache : IParametersViewModelCache
    {
        /// <summary>
        /// Keyed through ParametersViewDisplayComparer, so separately built but equal displays
        /// share one entry.
        /// </summary>
        private Dictionary<ParametersViewDisplay, IParametersViewModel> _cache;

        public ParametersViewModelCache()
        {
            _cache = new Dictionary<ParametersViewDisplay, IParametersViewModel>(new ParametersViewDisplayComparer());
        }

        public IParametersViewModel Get( ParametersViewDisplay display )
        {
            IParametersViewModel vm;

            // TryGetValue leaves vm null on a miss, and that null is what Get returns.
            _cache.TryGetValue(display, out vm);

            return vm;
        }

        public IParametersViewModel Add(ParametersViewDisplay display, ControlDisplayContextProvider controlContextProvider)
        {
            IParametersViewModel vm;

            // Each supported ViewType maps to one view model class; an unknown type throws
            // ArgumentException before anything is stored.
            switch (display.ViewType)
            {
                case ParametersViewType.AbsoluteOrRelativePeriodType:
                    vm = new AbsoluteOrRelativePeriodTypeViewModel(display, controlContextProvider);
                    break;
                case ParametersViewType.RelativePeriodType:
                    vm = new RelativePeriodTypeViewModel(display, controlContextProvider);
                    break;
                case ParametersViewType.List:
                    vm = new ListViewModel(display, controlContextProvider);
                    break;
                case ParametersViewType.ListOrCellReference:
                    vm = new ListOrCellViewModel(display, controlContextProvider);
                    break;
                case ParametersViewType.Date:
                    vm = new DateViewModel(display, controlContextProvider);
                    break;
                case ParametersViewType.DateRange:
                    vm = new DateRangeViewModel(display, controlContextProvider);
                    break;
                case ParametersViewType.Rank:
                    vm = new RankViewModel(display, controlContextProvider);
                    break;
                case ParametersViewType.Text:
                    vm = new TextViewModel(display, controlContextProvider);
                    break;
                case ParametersViewType.RangeReference:
                    vm = new RangeReferenceViewModel(display, controlContextProvider);
                    break;
                case ParametersViewType.AbsolutePeriodType:
                    vm = new AbsolutePeriodTypeViewModel(display, controlContextProvider);
                    break;
                case ParametersViewType.AbsoluteDateRange:
                    vm = new AbsoluteDateRangeViewModel(display, controlContextProvider);
                    break;
                case ParametersViewType.AbsolutePeriodTypeRange:
                    vm = new AbsolutePeriodTypeRangeViewModel(display, controlContextProvider);
                    break;
                case ParametersViewType.Contributor:
                    vm = new ContributorViewModel(display, controlContextProvider);
                    break;
                default:
                    throw new ArgumentException(display.ViewType + " is not a supported ParametersViewType.");
            }

            // Throws ArgumentException when an equal display is already cached; the new view model
            // has been built by then but is not stored.
            _cache.Add(display, vm);

            return vm;
        }

        private class ParametersViewDisplayComparer : IEqualityComparer<ParametersViewDisplay>
        {
            public bool Equals( ParametersViewDisplay x, ParametersViewDisplay y )
            {
                // The cheap fields are compared first, and the set comparison runs only when they
                // match.
                var equals = (x.ViewType == y.ViewType && x.Title == y.Title);

                if (equals)
                {
                    // Except works as a set operation, so duplicates are ignored. Items missing
                    // from either side are checked, so neither may hold extra displays.
                    equals = !x.ParameterDisplays.Except(y.ParameterDisplays, _parameterDisplayComparer).Any()
                        && !y.ParameterDisplays.Except(x.ParameterDisplays, _parameterDisplayComparer).Any();
                }

                return equals;
            }

            public int GetHashCode( ParametersViewDisplay obj )
            {
                // XOR does not depend on order, so the same parameter displays in another order
                // hash alike: title hash h, view type 3 and contexts 5 and 6 give h ^ 3 ^ 5 ^ 6
                // either way.
                int hash = obj.Title.GetHashCode();

                hash ^= (int)obj.ViewType;

                foreach (var item in obj.ParameterDisplays)
                {
                    hash ^= item.ControlDisplayContextId;
                }

                return hash;
            }

            /// <summary>
            /// One instance is shared by both Except calls in Equals.
            /// </summary>
            private ParameterDisplayComparer _parameterDisplayComparer = new ParameterDisplayComparer();
        }

        private class ParameterDisplayComparer : IEqualityComparer<ParameterDisplay>
        {
            public bool Equals( ParameterDisplay x, ParameterDisplay y )
            {
                // Parameter displays match on context id and parameter id alone.
                return (x.ControlDisplayContextId == y.ControlDisplayContextId && x.ParameterId == y.ParameterId);
            }

            public int GetHashCode( ParameterDisplay obj )
            {
                // Both compared fields feed the hash, so equal items hash equally; for example,
                // context 5 with parameter 3 gives 5 ^ 3 = 6.
                return obj.ControlDisplayContextId ^ obj.ParameterId;
            }
        }
    }
}
