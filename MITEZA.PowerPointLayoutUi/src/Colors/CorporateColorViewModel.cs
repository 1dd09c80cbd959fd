/*
 * Holds one swatch as four integer channels and keeps two derived properties, a formatted RGB
 * tooltip and a near-white flag, in step with them. Every property change passes through the
 * overridden OnPropertyChanged, which recomputes both derived values after the base notification.
 */
using System;

using MITEZA.OfficeUi;

namespace MITEZA.PowerPointLayoutUi.Colors
{
    public class CorporateColorViewModel : BaseViewModel
    {
        private int _r;
        private int _g;
        private int _b;
        private int _a;
        private bool _isCloseToWhite;
        private string _tooltip;

        public int R
        {
            get
            {
                return _r;
            }
            set
            {
                if (_r != value)
                {
                    _r = value;
                    OnPropertyChanged(nameof(R));
                }
            }
        }

        public int G
        {
            get
            {
                return _g;
            }
            set
            {
                if (_g != value)
                {
                    _g = value;
                    OnPropertyChanged(nameof(G));
                }
            }
        }

        public int B
        {
            get
            {
                return _b;
            }
            set
            {
                if (_b != value)
                {
                    _b = value;
                    OnPropertyChanged(nameof(B));
                }
            }
        }

        public int A
        {
            get
            {
                return _a;
            }
            set
            {
                if (_a != value)
                {
                    _a = value;
                    OnPropertyChanged(nameof(A));
                }
            }
        }

        public bool IsCloseToWhite
        {
            get
            {
                return _isCloseToWhite;
            }

            set
            {
                if (_isCloseToWhite != value)
                {
                    _isCloseToWhite = value;
                    OnPropertyChanged(nameof(IsCloseToWhite));
                }
            }
        }

        public string Tooltip
        {
            get
            {
                return _tooltip;
            }

            set
            {
                if (_tooltip != value)
                {
                    _tooltip = value;
                    OnPropertyChanged(nameof(Tooltip));
                }
            }
        }

        /// <summary>
        /// Recomputing inside the notification hook recurses, but each setter ignores equal values,
        /// so the recursion settles. Setting R notifies R and sets Tooltip, which notifies and then
        /// recomputes to the same text; after that, IsCloseToWhite may flip once. Skipping the flag
        /// when it is the property that changed stops it from re-entering its own setter.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            Tooltip = this.FormatTooltip();

            if (propertyName != nameof(IsCloseToWhite))
            {
                IsCloseToWhite = IsWhite();
            }
        }

        private string FormatTooltip()
        {
            // Only R, G and B are passed as format arguments, so alpha never appears in the
            // tooltip.
            return String.Format(Localization.ResourceStrings.PresentationTools_RGB_Tooltip, R, G, B);
        }

        private bool IsWhite()
        {
            // The threshold is 254 rather than 255. Pure white gives 255, or 254 if floating-point
            // rounding truncates it, and either still counts; a grey of 250,250,250 gives about
            // 250 and does not.
            int whiteThreshold = (byte.MaxValue - 1);
            return this.CalculateLuminosity() >= whiteThreshold;
        }

        /// <summary>
        /// Returns the weighted sum of R, G and B, truncated to an int; alpha is not considered.
        /// </summary>
        private int CalculateLuminosity()
        {
            // Relative luminance coefficients as defined by the W3C https://www.w3.org/TR/WCAG20/#relativeluminancedef
            return (int)((0.2126 * R) + (0.7152 * G) + (0.0722 * B));
        }
    }
}
