// Stand-in for Prism 4's region manager (Microsoft.Practices.Prism.Regions), as far as the callers use
// it: the manager object that modules are given and the attached property that WPF forms set. No
// views in this code name a region, so updating regions has nothing to do.
using System.Windows;

namespace Microsoft.Practices.Prism.Regions
{
    public interface IRegionManager
    {
    }

    public class RegionManager : IRegionManager
    {
        // Kept in a nested class so that making a RegionManager registers no WPF property.
        private static class Attached
        {
            public static readonly DependencyProperty RegionManagerProperty =
                DependencyProperty.RegisterAttached("RegionManager", typeof(IRegionManager), typeof(RegionManager), null);
        }

        public static void SetRegionManager(DependencyObject target, IRegionManager value)
            => target.SetValue(Attached.RegionManagerProperty, value);

        public static void UpdateRegions()
        {
        }
    }
}
