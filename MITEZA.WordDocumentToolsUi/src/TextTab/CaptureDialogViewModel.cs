/*
 * View model for capturing a text format. It starts from the adapter's CaptureFormat result and
 * checks it with a CaptureFormatValidator. Save hands the model to SaveFormat and closes the
 * dialog only when validation finds no errors.
 */
using System.Windows.Input;
using FENDALIO.Interfaces;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;

namespace MITEZA.WordDocumentToolsUi.TextTab
{
    public class CaptureDialogViewModel : TextFormatEditorViewModel
    {
        public CaptureDialogViewModel()
            :this(new Designer.MockDocumentToolsAdapter())
        {
        }

        public CaptureDialogViewModel(IDocumentToolsAdapter adapter):base(adapter)
        {
            SaveCommand = new RelayCommand<BaseOfficeWPFHost>(Save);
            ShowValidationErrors = false;
            Validator = new CaptureFormatValidator(adapter);
            Model = adapter.CaptureFormat();
        }

        public ICommand SaveCommand { get; set; } 

        private void Save(BaseOfficeWPFHost obj)
        {
            // Errors are switched on before the check, so a first failed save shows them; the
            // dialog then stays open.
            ShowValidationErrors = true;
            if (!HasErrors)
            {
                this.Adapter.SaveFormat(Model);
                CloseDialog(obj);
            }
        }
    }
}
