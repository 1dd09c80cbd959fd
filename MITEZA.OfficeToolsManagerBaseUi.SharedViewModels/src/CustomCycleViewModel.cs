/*
 * View model for a user-defined format cycle that adds a key assignment and keeps the cycle's
 * style id list in step with its styles. Every constructor subscribes to a broadcast of custom
 * style changes. On each broadcast it refreshes the model's styles and drops the cached style
 * list, so the next read of Styles rebuilds it from the model.
 */
using FENDALIO.Interfaces;
using FENDALIO.Settings;
using MITEZA.OfficeToolsManagerBaseUi.Designer;
using MITEZA.PubSub;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace MITEZA.OfficeToolsManagerBaseUi.SharedViewModels
{
    public class CustomCycleViewModel : CycleViewModelBase<CustomFormatCycle>
    {
        /// <summary>
        /// Parameterless path that builds an empty cycle on a mock adapter.
        /// </summary>
        public CustomCycleViewModel() : this(new MockStylesAndCyclesAdapter())
        {
        }

        public CustomCycleViewModel(IStylesAndCyclesAdapter adapter) : this(new CustomFormatCycle(), adapter)
        {
        }

        public CustomCycleViewModel(CustomFormatCycle model, IStylesAndCyclesAdapter adapter): base(model, adapter)
        {
            PubSubManager.SubscribeToBroadcast("CustomStylesAndCycles:CustomStylesChanged", RefreshCustomStyles);
        }

        public string KeyMask
        {
            get { return Model.KeyMask; }
            set
            {
                // IsUnassigned and KeyMaskForeground are both computed from the mask, so they are
                // raised with it.
                Model.KeyMask = value;
                OnPropertyChanged();
                OnPropertyChanged("IsUnassigned");
                OnPropertyChanged("KeyMaskForeground");
            }
        }

        /// <summary>
        /// A null, empty or "-" mask counts as unassigned, and KeyMaskForeground then returns red
        /// instead of black.
        /// </summary>
        public bool IsUnassigned
        {
            get { return string.IsNullOrEmpty(KeyMask) || KeyMask == "-"; }
        }

        public Brush KeyMaskForeground
        {
            get
            {
                Color color = Colors.Black;

                if (IsUnassigned)
                {
                    color = Colors.Red;
                }

                return new SolidColorBrush(color);
            }
        }

        public void ReloadStyles()
        {
            StylesAndCyclesExtender.SyncStylesAfterDuplicate(Model);
            OnPropertyChanged("Model");
            OnPropertyChanged("Styles");
        }

        //Subscribed event
        private void RefreshCustomStyles(object sender, Message e)
        {
            StylesAndCyclesExtender.RefreshCustomStyles(Model);
            OnPropertyChanged("Model");
            // Clearing the cache makes the base getter rebuild the style view models from the
            // refreshed model. ReloadStyles does not clear it, so there a non-empty cached list is
            // kept as it is.
            _styles = null;
            OnPropertyChanged("Styles");
        }

        public override List<StyleViewModel> Styles
        {
            get
            {
                return base.Styles;
            }

            set
            {
                // Records the style ids before the base setter replaces the cache and the model's
                // steps.
                Model.StyleIds = value.Select(i => i.Model.Id).ToList();
                base.Styles = value;
            }
        }
    }
}
