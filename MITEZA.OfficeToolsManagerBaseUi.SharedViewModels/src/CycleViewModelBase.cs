/*
 * Shared base for cycle view models. It wraps a format cycle model and exposes its name and its
 * steps as style view models, built lazily with the adapter given at construction. The style list
 * is cached, and setting it writes the steps back to the model.
 */
using FENDALIO.Interfaces;
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeUi;
using System.Collections.Generic;
using System.Linq;

namespace MITEZA.OfficeToolsManagerBaseUi.SharedViewModels
{
    public abstract class CycleViewModelBase<TModel> : BaseViewModel, ICycleViewModel 
        where TModel : IFormatCycle
    {
        private IStylesAndCyclesAdapter _adapter;

        protected List<StyleViewModel> _styles;

        public CycleViewModelBase(TModel model, IStylesAndCyclesAdapter adapter)
        {
            _adapter = adapter;
            Model = model;
        }

        public TModel Model { get; set; }

        public string Name
        {
            get { return Model.Name; }
            set
            {
                Model.Name = value;
                OnPropertyChanged();
            } 
        }

        public virtual List<StyleViewModel> Styles
        {
            get
            {
                // An empty cache is treated like a missing one, so a cycle with no steps rebuilds
                // its empty list on every read.
                if (_styles == null || _styles.Count == 0)
                {
                    _styles = Model.FormatCycleSteps.Select(s => new StyleViewModel(s, _adapter)).ToList();
                }

                return _styles;
            }
            set
            {
                _styles = value;
                Model.FormatCycleSteps = value.Select(i => i.Model).ToList();
                OnPropertyChanged();
            }
        }

        public void Dispose()
        {
            // Only style view models already built are disposed; if Styles was never read, nothing
            // happens.
            if(_styles != null)
            {
                foreach(var style in _styles)
                {
                    style.Dispose();
                }
            }
        }
    }
}
