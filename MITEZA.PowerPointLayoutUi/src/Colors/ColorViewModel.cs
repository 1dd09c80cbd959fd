/*
 * Builds three corporate categories for font, fill and border colours, each parsed from JSON that
 * the adapter supplies. When Empower colours exist, it also builds three matching Mio categories,
 * parsed from a single JSON string that holds a list of three lists. Every category carries a
 * command that sends the picked colour's channels back to the adapter for the matching target. The
 * Mio lists are reread from the adapter whenever the slide selection changes. That hook is
 * attached only when Empower colours were present at construction.
 */
using System;
using System.Collections.Generic;

using MITEZA.Localization;
using MITEZA.OfficeUi.Commands;
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using MITEZA.PowerPointLayoutUi.Shared;

namespace MITEZA.PowerPointLayoutUi.Colors
{
    public class ColorViewModel : AbstractCategoryViewModel
    {
        /// <summary>
        /// Chains to the main constructor with a MockPresentationToolsAdapter.
        /// </summary>
        public ColorViewModel()
            :this(new MockPresentationToolsAdapter())
        {
        }

        public ColorViewModel(IPresentationToolsAdapter adapter)
            :base(adapter)
        {
            // All three corporate lists are fetched and parsed synchronously here, so construction
            // waits on three adapter calls.
            FontColorCategory = new ColorCategoryViewModel
            {
                Title = ResourceStrings.PresentationTools_Colors_FontTitle,
                IconSource = ImageSourceUrls.FontColor16x16,
                Colors = LoadAllFontColors(),
                ApplyColorCommand = new RelayCommand<CorporateColorViewModel>(ApplyFontColor)
            };

            FillColorCategory = new ColorCategoryViewModel
            {
                Title = ResourceStrings.PresentationTools_Colors_FillTitle,
                IconSource = ImageSourceUrls.PaintFill16x16,
                Colors = LoadAllFillColors(),
                ApplyColorCommand = new RelayCommand<CorporateColorViewModel>(ApplyFillColor)
            };

            BorderColorCategory = new ColorCategoryViewModel
            {
                Title = ResourceStrings.PresentationTools_Colors_BorderTitle,
                IconSource = ImageSourceUrls.Borders16x16,
                Colors = LoadAllBorderColors(),
                ApplyColorCommand = new RelayCommand<CorporateColorViewModel>(ApplyBorderColor)
            };

            // A null or empty Empower string ends construction early: the Mio categories stay null
            // and no selection handler is attached.
            var empowerColors = GetEmpowerColors();
            if (empowerColors == null)
            {
                HasEmpower = false;
                return;
            }

            HasEmpower = true;

            // The outer list is read by position (0 font, 1 fill, 2 border), and the Mio
            // categories reuse the same apply handlers as the corporate ones.
            MioFontColorCategory = new ColorCategoryViewModel
            {
                Title = ResourceStrings.PresentationTools_Colors_FontTitle,
                IconSource = ImageSourceUrls.FontColor16x16,
                Colors = empowerColors[0],
                ApplyColorCommand = new RelayCommand<CorporateColorViewModel>(ApplyFontColor)
            };

            MioFillColorCategory = new ColorCategoryViewModel
            {
                Title = ResourceStrings.PresentationTools_Colors_FillTitle,
                IconSource = ImageSourceUrls.PaintFill16x16,
                Colors = empowerColors[1],
                ApplyColorCommand = new RelayCommand<CorporateColorViewModel>(ApplyFillColor)
            };

            MioBorderColorCategory = new ColorCategoryViewModel
            {
                Title = ResourceStrings.PresentationTools_Colors_BorderTitle,
                IconSource = ImageSourceUrls.Borders16x16,
                Colors = empowerColors[2],
                ApplyColorCommand = new RelayCommand<CorporateColorViewModel>(ApplyBorderColor)
            };

            // Subscribing only on this path guarantees that the Mio categories exist whenever
            // UpdateEmpowerColors runs from the event.
            adapter.SlideSelectionChanged += Adapter_SlideSelectionChanged;
        }

        private void Adapter_SlideSelectionChanged(object sender, EventArgs e)
        {
            UpdateEmpowerColors();
        }

        public ColorCategoryViewModel FontColorCategory { get; set; }
        public ColorCategoryViewModel FillColorCategory { get; set; }
        public ColorCategoryViewModel BorderColorCategory { get; set; }

        public ColorCategoryViewModel MioFontColorCategory { get; set; }
        public ColorCategoryViewModel MioFillColorCategory { get; set; }
        public ColorCategoryViewModel MioBorderColorCategory { get; set; }

        /// <summary>
        /// HasEmpower is set only in the constructor and never raised as a change, so it reflects
        /// Empower availability at construction, not after later refreshes.
        /// </summary>
        public bool HasEmpower { get; set; }

        /// <summary>
        /// Returns null for a null or empty adapter string, so callers can tell "no Empower
        /// colours" apart from a parsed, possibly empty, list.
        /// </summary>
        private List<List<CorporateColorViewModel>> GetEmpowerColors()
        {
            string json = Adapter.GetEmpowerColors();
            if (String.IsNullOrEmpty(json)) return null;
            return JsonUtilities.ParseJson<List<List<CorporateColorViewModel>>>(json);
        }

        /// <summary>
        /// The Mio categories already exist, so only their colour lists are replaced. If the
        /// adapter now returns an empty string, the Mio categories are given empty colour lists.
        /// </summary>
        private void UpdateEmpowerColors()
        {
            var empowerColors = GetEmpowerColors();
            if (empowerColors == null)
            {
                empowerColors = new List<List<CorporateColorViewModel>>
                {
                    new List<CorporateColorViewModel>(),
                    new List<CorporateColorViewModel>(),
                    new List<CorporateColorViewModel>()
                };
            }
            // Whole lists are swapped rather than edited, because ColorCategoryViewModel notifies
            // only when the Colors reference changes.
            MioFontColorCategory.Colors = empowerColors[0];
            MioFillColorCategory.Colors = empowerColors[1];
            MioBorderColorCategory.Colors = empowerColors[2];
        }

        /// <summary>
        /// The corporate lists are read once, at construction, and are not refreshed on selection
        /// changes.
        /// </summary>
        private List<CorporateColorViewModel> LoadAllFontColors()
        {
            return JsonUtilities.ParseJson<List<CorporateColorViewModel>>(Adapter.GetCorporateFontColors());
        }

        private List<CorporateColorViewModel> LoadAllFillColors()
        {
            return JsonUtilities.ParseJson<List<CorporateColorViewModel>>(Adapter.GetCorporateFillColors());
        }

        private List<CorporateColorViewModel> LoadAllBorderColors()
        {
            return JsonUtilities.ParseJson<List<CorporateColorViewModel>>(Adapter.GetCorporateBorderColors());
        }

        /// <summary>
        /// The colour arrives as the command parameter; its channels go to the adapter unchanged
        /// from the model, in A, R, G, B order, followed by false.
        /// </summary>
        private void ApplyFontColor(CorporateColorViewModel color)
        {
            Adapter.ApplyFontColor(color.A, color.R, color.G, color.B, false);
        }

        private void ApplyFillColor(CorporateColorViewModel color)
        {
            Adapter.ApplyFillColor(color.A, color.R, color.G, color.B, false);
        }

        private void ApplyBorderColor(CorporateColorViewModel color)
        {
            Adapter.ApplyBorderColor(color.A, color.R, color.G, color.B, false);
        }
    }
}
