namespace MITEZA.Utilities.Common
{
    /// <summary>
    /// Converts distances between the units Office uses: Office measures in points, 72 to the inch.
    /// </summary>
    public static class DistanceConverter
    {
        public const float PointsPerInch = 72f;
    }
}
