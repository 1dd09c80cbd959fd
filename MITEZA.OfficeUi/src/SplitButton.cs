/*
 * A MenuItem subclass with its own default style that, once its template is applied, takes the
 * template's PART_Popup and gives it a placement callback that opens the popup directly below the
 * button with both right edges lined up.
 */
using System;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Windows.Controls;

namespace MITEZA.OfficeUi
{
    [TemplatePart(Name = "PART_Popup", Type = typeof(Popup))]
public class SplitButton: MenuItem
    {
        #region Private Fields
        private Popup _popup;
        #endregion Private Fields

        #region Constructors
        static SplitButton()
        { 
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SplitButton), 
                new FrameworkPropertyMetadata(typeof(SplitButton)));
        }
        #endregion Constructors

        #region Private Properties
        /// <summary>
        /// Moving the callback from the old popup to the new one on each set keeps a re-applied
        /// template from leaving the previous popup subscribed or hooking one popup twice.
        /// </summary>
        private Popup Popup
        {
            get { return _popup; }
            set
            {
                if (_popup != null)
                {
                    _popup.CustomPopupPlacementCallback -=
                         new CustomPopupPlacementCallback(RightAlignPopup);
                }

                _popup = value;

                if (_popup != null)
                {
                    _popup.CustomPopupPlacementCallback +=
                         new CustomPopupPlacementCallback(RightAlignPopup);
                }
            }
        }
        #endregion Private Properties

        #region Private Methods
        /// <summary>
        /// Positions popup directly below the split button
        /// </summary>
        /// <param name="popupSize"></param>
        /// <param name="targetSize"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        private CustomPopupPlacement[] RightAlignPopup(Size popupSize,
             Size targetSize, Point offset)
        {
            // WPF uses this only when the popup's Placement is Custom; for an 80x24 button and a
            // 200x100 popup the point is (-120, 24), so the right edges meet and the popup's top
            // sits on the button's bottom.
            Point p = new Point(targetSize.Width - popupSize.Width, targetSize.Height);
            CustomPopupPlacement cpp = new CustomPopupPlacement(p, PopupPrimaryAxis.Vertical);
            return new CustomPopupPlacement[] { cpp };
        }
        #endregion Private Methods

        #region Overrides
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // A missing or non-Popup part gives null, which only unhooks the previous popup.
            Popup = Template.FindName("PART_Popup", this) as Popup;
        }
        #endregion Overrides
    }
}
