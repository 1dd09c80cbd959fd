/*
 * Plain holder for a shape's height and width before and after a change, with the name of the
 * changed property and an aspect-ratio setting stored as text.
 */
namespace MITEZA.PowerPointLayout
{
    public class ScaleInfo
    {
        public ScaleInfo()
        {

        }

        public string MaintainAspectRatio { get; set; }
        public float CurrentHeight { get; set; }
        public float CurrentWidth { get; set; }
        public float PreviousHeight { get; set; }
        public float PreviousWidth { get; set; }
        public string ChangedProperty { get; set; }
    }
}
