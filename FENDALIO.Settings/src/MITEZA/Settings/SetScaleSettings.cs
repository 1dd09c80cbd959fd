/*
 * Holds one process-wide set of scaling values: two percentages and an aspect-ratio setting kept
 * as a string.
 */
namespace MITEZA.Settings
{
    public class SetScaleSettings
    {
        private static SetScaleSettings _shapeInfo;
        private static object _syncLock = new object();

        private SetScaleSettings()
        {

        }

        public static SetScaleSettings GetInstance
        {
            get
            {
                // The lock makes the null check and the creation one step, so concurrent first
                // reads all receive the same instance. The properties themselves are set without
                // locking.
                lock (_syncLock)
                {
                    if (_shapeInfo == null)
                    {
                        _shapeInfo = new SetScaleSettings();
                    }

                    return _shapeInfo;
                }
            }
        }

        public float ScaledHeightPercentage { get; set; }

        public float ScaledWidthPercentage { get; set; }

        public string MaintainAspectRatio { get; set; }
    }
}
