/*
 * Declares two Label subclasses that differ only in their default style key. Each one picks up the
 * implicit style keyed by its own type rather than Label's style.
 */
using System.Windows;
using System.Windows.Controls;

namespace MITEZA.TraceUi.CustomControls
{
    public class RefCellDisplay : Label
    {
        static RefCellDisplay()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RefCellDisplay), new FrameworkPropertyMetadata(typeof(RefCellDisplay)));
        }
    }

    public class OriginCellDisplay : Label
    {
        static OriginCellDisplay()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(OriginCellDisplay), new FrameworkPropertyMetadata(typeof(OriginCellDisplay)));
        }
    }
}
