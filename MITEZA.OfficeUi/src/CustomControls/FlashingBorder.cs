using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace MITEZA.OfficeUi.CustomControls
{
    /// <summary>
    /// Draws a border of the given colour around the adorned element and blinks it
    /// flashCount times, each blink lasting flashMilliseconds.
    /// </summary>
    public class FlashingBorder : Adorner
    {
        private readonly Pen _pen;

        public FlashingBorder(UIElement adornedElement, Color color, int flashCount, int flashMilliseconds)
            : base(adornedElement)
        {
            IsHitTestVisible = false;
            _pen = new Pen(new SolidColorBrush(color), 2);

            DoubleAnimation flash = new DoubleAnimation(1, 0, new Duration(TimeSpan.FromMilliseconds(flashMilliseconds)));
            flash.AutoReverse = true;
            flash.RepeatBehavior = new RepeatBehavior(flashCount);
            BeginAnimation(OpacityProperty, flash);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawRectangle(null, _pen, new Rect(AdornedElement.RenderSize));
        }
    }
}
