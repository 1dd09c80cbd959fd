/*
 * Basic cell view model variant drawn in bold, with the active highlight while active and the
 * reference cell background otherwise.
 */
using MITEZA.Trace.Models;
using System.Windows.Media;

namespace MITEZA.TraceUi
{
    public class RefCellViewModel : BasicCellViewModel
    {
        public RefCellViewModel()
        {

        }

        public RefCellViewModel(BasicCell model, TreeElementViewModelBase dp, int indent, ITraceViewModel traceUiVm) : base(model, dp, indent, traceUiVm)
        {
            
        }

        public override Brush BackgroundColor
        {
            get { return IsActive ? ColorManager.ActiveItemHighlight : ColorManager.RefCellBackground; }
        }

        public override System.Windows.FontWeight FontWeight
        {
            get { return System.Windows.FontWeights.Bold; }
        }
    }
}
