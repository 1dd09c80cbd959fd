/*
 * Plain data holder for one grid row: a display name, a location and an error message, with no
 * logic or change notification.
 */
using System.ComponentModel;
using FENDALIO.Interfaces;
using FENDALIO.Linking.Api;

namespace MITEZA.LinkingUi.ChangeSource
{
    public class PartialChangeSourceGridViewModel
    {
        public string DisplayName { get; set; }
        public string DisplayLocation { get; set; }
        public string ErrorMessage { get; set; }
    }
}
