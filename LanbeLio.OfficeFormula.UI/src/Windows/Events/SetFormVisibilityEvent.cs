using Microsoft.Practices.Prism.Events;

namespace LanbeLio.OfficeFormula.UI.Windows.Events
{
    /// <summary>
    /// This event indicates that a wizard form should be shown or hidden via Show(), Hide() or Close()
    /// </summary>
    public class SetFormVisibilityEvent : CompositePresentationEvent<bool> { }
}
