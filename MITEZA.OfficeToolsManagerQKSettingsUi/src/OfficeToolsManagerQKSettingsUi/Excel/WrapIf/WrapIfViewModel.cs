/*
 * Edits one of three replacement strings held by the adapter, chosen once at construction by a
 * WrapIfEnum value. The constructor copies the matching adapter string into WrapIfString and
 * attaches WrapIfValidator. Save writes the text back to that same adapter property and closes,
 * while Cancel closes without writing. The enum field is never reassigned, so the property loaded,
 * the label from WrapIfReplaceString and the property saved always correspond.
 */
using System;
using System.Windows.Input;
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;
using MITEZA.OfficeUi.Validation;
using MITEZA.PubSub;
using MITEZA.Localization;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.Excel.WrapIf
{
   /// <summary>
   /// Selects which adapter string is edited; the WrapIsZero member maps to the adapter's
   /// WrapIfIsZero property.
   /// </summary>
   public enum WrapIfEnum{
      WrapIfError,
      WrapIfIsError,
      WrapIsZero
   }
    public class WrapIfViewModel : OTMPageViewModel
    {
        private string _wrapIfString;
        private WrapIfEnum _wrapIfEnum;
        private bool _showValidation;

        /// <summary>
        /// The parameterless constructor wires in the mock adapter and mock wrap-if quick key,
        /// edits the WrapIsZero string, and passes no navigator and no close callback.
        /// </summary>
        public WrapIfViewModel()
            : this(new MITEZA.OfficeToolsManagerBaseUi.Designer.MockOfficeToolsManagerAdapter(), MITEZA.OfficeToolsManagerBaseUi.Designer.MockOfficeToolsManagerAdapter.GetMockWrapIfQuickKey(), WrapIfEnum.WrapIsZero, null, null)
        {
        }
        public WrapIfViewModel(FENDALIO.Interfaces.IOfficeToolsManagerAdapter adapter, QuickKeyViewModel wrapIfQuickKeyVM, WrapIfEnum wrapIfEnum ,MITEZA.PubSub.PubSubManager navigator, CloseDelegate onClose) : base(navigator, onClose)
        {
            this.Adapter = adapter;
            this.WrapIfQuickKeyVM = wrapIfQuickKeyVM;
            this._wrapIfEnum = wrapIfEnum;
           
            // An enum value outside the three named members, such as one cast from an integer,
            // fails construction with ArgumentException before the validator or commands are set.
            switch (this._wrapIfEnum)
            {
                case WrapIfEnum.WrapIfError :
                    this.WrapIfString = this.Adapter.WrapIfError;
                    break;
                case WrapIfEnum.WrapIfIsError:
                    this.WrapIfString = this.Adapter.WrapIfIsError;
                    break;
                case WrapIfEnum.WrapIsZero:
                    this.WrapIfString = this.Adapter.WrapIfIsZero;
                    break;
                default:
                    throw new ArgumentException("Invalid WrapIfEnum");
            }
            
            this.Validator = new WrapIfValidator();
            // Starts hidden so no error shows until the first save attempt.
            this.ShowValidation = false;

            this.SaveCommand = new RelayCommand<BaseOfficeWPFHost>(Save);
            this.CancelCommand = new RelayCommand<BaseOfficeWPFHost>(Cancel);
        }

        public bool ShowValidation
        {
            get { return _showValidation; }
            set
            {
                if (_showValidation != value)
                {
                    _showValidation = value;
                    OnPropertyChanged("ShowValidation");
                }
            }
        }
        public QuickKeyViewModel WrapIfQuickKeyVM { get; private set; }

        /// <summary>
        /// Raises the change notification only when the text actually differs.
        /// </summary>
        public string WrapIfString
        {
            get { return _wrapIfString; }
            set
            {
                if (_wrapIfString != value)
                {
                    _wrapIfString = value;
                    OnPropertyChanged("WrapIfString");
                }
            }
        }

        /// <summary>
        /// Label text for the input box. Both error variants share the replace-error caption, and
        /// only WrapIsZero gets the replace-zero caption.
        /// </summary>
        public string WrapIfReplaceString
        {
            get {
                switch (this._wrapIfEnum)
                {
                    case WrapIfEnum.WrapIfError:
                        return ResourceStrings.WrapIf_ReplaceErrorWith;
                        
                    case WrapIfEnum.WrapIfIsError:
                        return ResourceStrings.WrapIf_ReplaceErrorWith;
                        
                    case WrapIfEnum.WrapIsZero:
                        return ResourceStrings.WrapIf_ReplaceZeroWith;
                        
                    default:
                        throw new ArgumentException("Invalid WrapIfEnum");
                        
                }
            }
        }

        public ICommand SaveCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        FENDALIO.Interfaces.IOfficeToolsManagerAdapter Adapter { get; set; }

        private void Save(BaseOfficeWPFHost window)
        {
            // Turned on before the error check so that a blocked save shows the brace error. With
            // no errors, the text goes to the adapter property picked by the same enum, and the
            // form closes.
            this.ShowValidation = true;
            if(!this.HasErrors)
            {
               switch (_wrapIfEnum)
               {
                   case WrapIfEnum.WrapIfError:
                       this.Adapter.WrapIfError = this.WrapIfString;   
                        break;
                   
                   case WrapIfEnum.WrapIfIsError:
                       this.Adapter.WrapIfIsError = this.WrapIfString;
                        break;
                   
                   case WrapIfEnum.WrapIsZero:
                       this.Adapter.WrapIfIsZero = this.WrapIfString;
                       break;
                   
                   default:
                       throw new ArgumentException("Invalid WrapIfEnum");
                        
               }
               this.Close();
            }
        }

        /// <summary>
        /// Closes without copying WrapIfString to the adapter, so any edits are discarded.
        /// </summary>
        private void Cancel(BaseOfficeWPFHost window)
        {
            this.Close();
        }

        public override void Dispose()
        {            
        }
    }
}
