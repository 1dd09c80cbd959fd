using System.Windows.Controls;

namespace MITEZA.OfficeUi
{
    /// <summary>
    /// A progress bar that runs without an end while a long task works.
    /// </summary>
    public class MILoadingBar : ProgressBar
    {
        public MILoadingBar()
        {
            IsIndeterminate = true;
            Height = 10;
        }
    }
}
