namespace MITEZA.Utilities
{
    public static class ObleViaApplicationInformation
    {
        /// <summary>
        /// Office application 32bit upgrade code.
        /// </summary>
        private static readonly string upgradecode32 = "{649C80C5-D6E4-4907-A8EF-46FD3E90C971}";
        /// <summary>
        /// Office application 64bit upgrade code.
        /// </summary>
        private static readonly string upgradecode64 = "{B2142FF8-FB98-4E40-B942-5DF1DCDF94A4}";
        /// <summary>
        /// Return the Office application version
        /// </summary>
        /// <returns>Application Version</returns>
        public static string GetApplicationVersion()
        {
            // When no product code is found, MsiInstalledProductHelper returns its default version
            // rather than null.
            return MsiInstalledProductHelper.GetApplicationVersion(GetApplicationProductCode());
        }

        /// <summary>
        /// Check whether the Office application is installed.
        /// </summary>
        /// <returns>true, if application is installed, otherwise false</returns>
        public static bool IsApplicationInstalled()
        {
            // This is true when either the 32-bit or the 64-bit upgrade code resolves to a product
            // code.
            return !string.IsNullOrEmpty(GetApplicationProductCode());
        }

        /// <summary>
        /// Return the Office application product code
        /// </summary>
        /// <returns>Product Code GUID</returns>
        public static string GetApplicationProductCode()
        {
            // The 32-bit upgrade code is checked first; the 64-bit code is tried only when no
            // 32-bit product is found.
            string productCode = MsiInstalledProductHelper.GetProductCodeFromUpgradeCode(upgradecode32);

            if (string.IsNullOrEmpty(productCode))
            {
                productCode = MsiInstalledProductHelper.GetProductCodeFromUpgradeCode(upgradecode64);
            }
            return productCode;
        }

        /// <summary>
        /// Return the Office application installed location
        /// </summary>
        /// <returns>Installed Location</returns>
        public static string GetApplicationInstalledLocation()
        {
            // An empty string comes back when the product or its location is not found.
            return MsiInstalledProductHelper.GetApplicationInstalledLocation(GetApplicationProductCode());
        }
    }
}
