/*
 * View model for editing a stored text format. It edits a JSON clone of the given format and
 * validates against a second clone. Save sends the edited clone to UpdateFormat under the name the
 * format had when the dialog opened, then closes the dialog.
 */
using System.Windows.Input;
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;

namespace MITEZA.WordDocumentToolsUi.TextTab
{
    public class EditFormatViewModel : TextFormatEditorViewModel
    {
        private readonly string _originalName;
        public EditFormatViewModel()
            : this(new Designer.MockDocumentToolsAdapter(), new TextFormat())
        {
        }

        public EditFormatViewModel(IDocumentToolsAdapter adapter, TextFormat model) : base(adapter)
        {
            SaveCommand = new RelayCommand<BaseOfficeWPFHost>(Save);
            Model = JsonUtilities.JsonClone<TextFormat>(model);
            // Taken from the original, so a renamed format can still be located by its old name in
            // UpdateFormat.
            _originalName = model.Name;
            ShowValidationErrors = false;
            Validator = new EditFormatValidator(adapter, JsonUtilities.JsonClone<TextFormat>(model));
            AnyPropertyChanged = false;
        }

        public ICommand SaveCommand { get; set; } 

        private void Save(BaseOfficeWPFHost obj)
        {
            ShowValidationErrors = true;
            if (!HasErrors)
            {
                this.Adapter.UpdateFormat(_originalName, Model);
                CloseDialog(obj);
            }
        }
    }
}
