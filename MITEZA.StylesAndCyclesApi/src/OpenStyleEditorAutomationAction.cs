/*
 * Declares an empty class whose parameterless constructor does nothing.
 */
namespace MITEZA.StylesAndCyclesApi
{
    public class OpenStyleEditorAutomationAction
    {
        public OpenStyleEditorAutomationAction()
        {
        }
    }
}
