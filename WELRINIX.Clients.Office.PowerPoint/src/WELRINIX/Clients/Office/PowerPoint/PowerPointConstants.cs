namespace WELRINIX.Clients.Office.PowerPoint
{
    /// <summary>
    /// The ProgID must match the companion add-in registration, as the one in
    /// PowerPointModelingApiProvider must.
    /// </summary>
    public static class PowerPointConstants
    {
        public const string MitezaOfficeToolsComAddinProgId = "MITEZA.PowerPointShell";
        public const string MioEmpowerAddinGuid = "{A6EAC3D6-1940-4212-A97F-D6CBD7628C9C}";
    }
}
