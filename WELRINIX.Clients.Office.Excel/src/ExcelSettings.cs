/*
 * Holds the Excel client's default setting values in a shared static instance, seeded by the
 * constructor through the base class indexer.
 */
namespace WELRINIX.Clients.Office.Excel
{
    using System.CodeDom.Compiler;
    using System.Configuration;

    public class ExcelSettings : Common.SettingsBase
	{
        public static ExcelSettings Default = new ExcelSettings();

		public ExcelSettings() : base()
		{
			this["MaxFunctionRequestCost"] = 7000;
			this["MaxLegacyFunctionRequests"] = 5000;
			this["MaxConcurrentFunctionRequests"] = 10;
			this["EnableStrictRefreshScope"] = true;
			this["EnableSNLxlFunctionNames"] = true;
			this["EnableResponseStreaming"] = true;
			this["EnableRemoteResults"] = true;
			this["UseLegacyNamedRangeFormat"] = false;
			// 3000000000 is beyond int.MaxValue, so this entry is stored as a boxed long, unlike
			// its int neighbours; unboxing it directly as int throws.
			this["DataChannelMaxPrivateBytesLimit32"] = 3000000000;
			this["LegacyDataSendReceiveTimeoutInterval"] = 180000;
			this["EnableIterationRefresh"] = true;
			this["EnablePrecedentsCall"] = false;
		}
    }
}
