/*
 * Sizing values for display: height and width in inches (null when selected shapes differ), the
 * lock-aspect state as True, False or Indeterminate, and scale percentages.
 */
namespace MITEZA.PowerPointLayout
{
    public class SizingInfo
    {
        public SizingInfo()
        {

        }

        public SizingInfo(float? height, float? width, string lockAspect)
        {
            Height = height;
            Width = width;
            LockAspectRatio = lockAspect;
        }
        //Properties
        public float? Height { get; set; }
        public float? Width { get; set; }
        public string LockAspectRatio { get; set; }
        public float ScaleHeight { get; set; }
        public float ScaleWidth { get; set; }
    }
}
