/*
 * String keys of slash-separated segments: a shared officeTools prefix, then a tool name, then an
 * item name.
 */
namespace MITEZA.UiOfficeComBridge
{
    public static class StorageItemIds
    {
        public static string LimValidationResults = "officeTools/lim/validationResults";
        public static string LimRefreshAllData = "officeTools/lim/refreshAllData";
        public static string OtmRefresh = "officeTools/otm/refreshPage";
        public static string ScenarioManagerCellAddress = "officeTools/scenarioManager/selectedCellAddress";
    }
}
