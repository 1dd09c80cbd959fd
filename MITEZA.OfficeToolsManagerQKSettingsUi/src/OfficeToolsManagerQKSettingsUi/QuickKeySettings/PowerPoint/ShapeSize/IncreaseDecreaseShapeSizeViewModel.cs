/*
 * Holds the editable increase and decrease shape-size step amounts as text, seeded from the
 * adapter's current values, and a display model with both formatted key combinations. Save parses
 * both texts as floats, and only when both parse does it write them to the adapter and close the
 * hosting form. A parse failure leaves the form open with nothing written. Cancel closes without
 * writing, so any typed text is dropped with the view model.
 */
using FENDALIO.Interfaces;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using MITEZA.PubSub;
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.Localization;
using MITEZA.Settings.QuickKeySettings;
using MITEZA.OfficeUi.Validation;
using System.ComponentModel.DataAnnotations;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.PowerPoint.ShapeSize
{
    public class IncreaseDecreaseShapeSizeViewModel : BaseViewModel
    {
        IOfficeToolsManagerAdapter Adapter;

        /// <summary>
        /// Text behind the two input boxes; only SaveShapeSizeSettings turns it into numbers.
        /// </summary>
        private string _increaseShapeSizeValue;
        private string _decreaseShapeSizeValue;

        public ICommand CancelShapeSizeSettingsCommand { get; set; }
        public ICommand SaveShapeSizeSettingsCommand { get; set; }
        public IncreaseDecreaseShapeSizeModel ShapeSizeModel { get; set; }

        public string IncreaseShapeSizeValue
        {
            get { return _increaseShapeSizeValue; }
            // Stores the new text without raising a change notification, so code that changes it
            // does not refresh the view.
            set
            {
                if (_increaseShapeSizeValue != value)
                {
                    _increaseShapeSizeValue = value;
                }
            }
        }

        public string DecreaseShapeSizeValue
        {
            get { return _decreaseShapeSizeValue; }
            set
            {
                if (_decreaseShapeSizeValue != value)
                {
                    _decreaseShapeSizeValue = value;
                }
            }
        }

        /// <summary>
        /// Initializes ViewModel of Increase and Decrease Shape Size
        /// </summary>
        /// <param name="increaseShapeSizeQuickkey"></param>
        /// <param name="decreaseShapeSizeQuickkey"></param>
        /// <param name="adapter"></param>
        /// <param name="navigator"></param>
        /// <param name="onClose"></param>
        public IncreaseDecreaseShapeSizeViewModel() { }
        public IncreaseDecreaseShapeSizeViewModel(QuickKeyViewModel increaseShapeSizeQuickkey, QuickKeyViewModel decreaseShapeSizeQuickkey, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose)
        {
            this.Adapter = adapter;
            // Seeds the text from the adapter's current float values; a value of 10 becomes "10".
            _increaseShapeSizeValue = Adapter.IncreaseShapeSizeBy.ToString();
            _decreaseShapeSizeValue = adapter.DecreaseShapeSizeBy.ToString();
            ShapeSizeModel = new IncreaseDecreaseShapeSizeModel();
            AssignModelData(increaseShapeSizeQuickkey, decreaseShapeSizeQuickkey);            
            SaveShapeSizeSettingsCommand = new RelayCommand<Visual>(SaveShapeSizeSettings);
            CancelShapeSizeSettingsCommand = new RelayCommand<Visual>(CancelShapeSizeSettings);
        }

        private void AssignModelData(QuickKeyViewModel increaseShapeSizeQuickkey, QuickKeyViewModel decreaseShapeSizeQuickkey)
        {
            ShapeSizeModel.IncreaseShapeSizeKeyMask = QuickKeyManager.GetParsedAndFormattedKeyCombination(increaseShapeSizeQuickkey.KeyCombination.KeyMask, " + ", true, false);
            ShapeSizeModel.DecreaseShapeSizeKeyMask = QuickKeyManager.GetParsedAndFormattedKeyCombination(decreaseShapeSizeQuickkey.KeyCombination.KeyMask, " + ", true, false);
            ShapeSizeModel.Description = ResourceStrings.PowerPoint_QKSettings_IncreaseDecreaseShape_Description;
            // Category comes from the decrease key's Category value, while each key mask comes
            // from its own key.
            ShapeSizeModel.Category = decreaseShapeSizeQuickkey.Category.ToString();
        }

        /// <summary>
        /// If both values parse as numbers, writes both steps to the adapter, then closes the host form.
        /// </summary>
        private void SaveShapeSizeSettings(Visual wpfControl)
        {
            float increaseBy;
            float decreaseBy;
            // Short-circuit evaluation: if the increase text fails to parse, the decrease text is
            // never parsed. "5" and "abc" write nothing; "5" and "2.5" write 5 and 2.5 under a
            // culture whose decimal separator is a dot.
            if (!float.TryParse(_increaseShapeSizeValue, out increaseBy) || !float.TryParse(_decreaseShapeSizeValue, out decreaseBy))
            {
                return;
            }
            Adapter.IncreaseShapeSizeBy = increaseBy;
            Adapter.DecreaseShapeSizeBy = decreaseBy;
            // A missing parent form is tolerated, because both values are already written by this
            // point.
            BaseOfficeWinHost parentForm = UIHelper.GetParentHostForm(wpfControl);
            parentForm?.Close();
        }

        private void CancelShapeSizeSettings(Visual wpfControl)
        {
            BaseOfficeWinHost parentForm = UIHelper.GetParentHostForm(wpfControl);
            parentForm?.Close();
        }
    }
}
