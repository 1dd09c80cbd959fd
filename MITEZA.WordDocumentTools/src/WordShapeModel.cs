/*
 * Holds one shape's size in inches, its aspect-ratio lock and its scale percentages; null height
 * and width mean no eligible shape was read.
 */
namespace MITEZA.WordDocumentTools
{
    public class WordShapeModel
    {
        public WordShapeModel(float? height, float? width, bool lockAspect)
        {
            this.Height = height;
            this.Width = width;
            this.LockAspectRatio = lockAspect;
        }

        public float? Height { get; set; }

        public float? Width { get; set; }

        public bool LockAspectRatio { get; set; }

        public float ScaleHeight { get; set; }

        public float ScaleWidth { get; set; }
    }
}
