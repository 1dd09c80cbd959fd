/*
 * Returns the horizontal DPI as a multiple of the 96-DPI baseline, measured through a temporary
 * control: 144 DPI gives 1.5.
 */
namespace MITEZA.Utilities.Helper
{
    using System.Windows.Forms;
    public class UIScalingHelper
    {
        public static float SetDPIFactor()
        {
            //By Default windows resets the DPI to 96.
            float dpiFactorValue = 1.0F;
            using (var dpiRef = new Control())
            {
                dpiFactorValue = dpiRef.CreateGraphics().DpiX / 96.0f;
            }
            return dpiFactorValue;
        }
    }
}
