/*
 * Plain data container for a validation reply: an overall message and result text, plus separate
 * lists of source, link and sheet errors built from the validation view models.
 */
using System.Collections.Generic;

namespace MITEZA.LinkingUi.Validation
{
    public class ValidationResponseModel
    {
        public ValidationResponseModel() { }

        public string Message { get; set; }
        public string Result { get; set; }
        public List<SourceWorksheetValidationViewModel> SourceErrors { get; set; }
        public List<IndividualLinkValidationViewModel> LinkErrors { get; set; }
        public List<SourceWorksheetValidationViewModel> SheetErrors { get; set; }

    }
}
