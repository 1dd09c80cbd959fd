/*
 * Holds two flags, Size and Position, with no behaviour of their own.
 */
namespace MITEZA.PowerPointLayout
{
    public class ApplySizeAndPositionSettings
    {
        public bool Size { get; set; }
        public bool Position { get; set; }
    }
}
