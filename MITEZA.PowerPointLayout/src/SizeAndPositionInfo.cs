/*
 * Data record for one saved shape layout: size and position in inches, a name, the Id used as
 * settings key, and slide dimensions.
 */
namespace MITEZA.PowerPointLayout
{
    public class SizeAndPositionInfo
    {
        public string Name { get; set; }
        public string Id { get; set; }
        public float HorizontalPosition { get; set; }
        public float VerticalPosition { get; set; }
        public float Height { get; set; }
        public float Width { get; set; }

        public float SlideHeight { get; set; }
        public float SlideWidth { get; set; }
        public float SlideAspectRatio { get; set; }
    }
}
