/*
 * Exposes an Excel model to web-view script through COM, and every public method here forwards to
 * the wrapped model. The constructor hands the model to the base adapter and also keeps a typed
 * reference for the Excel-specific calls. Most calls return the model's result unchanged. The
 * refresh-performance call is the exception: it serializes the model's metrics object to a JSON
 * string before returning it.
 */
using System;
using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Services.Common.Client.Json;

namespace WELRINIX.Clients.Office.Excel.Models
{
    /// <summary>
    /// Excel适配器
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("CDEA3725-9FCA-4938-98FB-DB552C2C12EE")]
    public partial class ExcelModelWebviewAdapter : OfficeModelWebViewAdapter, IExcelModelWebviewAdapter
    {
        /// <summary>
        /// Typed reference to the same instance that the base constructor receives, so Excel-only
        /// members can be called without a cast.
        /// </summary>
        private ExcelModel ExcelModel { get; }

        /// <summary>
        /// Excel适配器
        /// </summary>
        public ExcelModelWebviewAdapter(ExcelModel excelModel)
            : base(excelModel)
        {
            ExcelModel = excelModel;
        }

        /// <summary>
        /// 函数描述
        /// </summary>
        public string GetFunctionDescriptorsJson()
        {
            return ExcelModel.GetFunctionDescriptorsJson();
        }

        /// <summary>
        /// 自动列宽
        /// </summary>
        public void EnableAutoSizeColumns()
        {
            ExcelModel.EnableAutoSizeColumns();
        }

        /// <summary>
        /// Office API的一些控制项, 以后放到这里
        /// </summary>
        public object OfficeApiSettings()
        {
            return ExcelModel.OfficeApiSettings();
        }

        /// <summary>
        /// 获取刷新性能统计数据（JSON格式）
        /// </summary>
        public string GetRefreshPerformanceEntries()
        {
            // The model returns metrics as an object, and they are converted to JSON here so that
            // script callers receive a string.
            var metrics = ExcelModel.GetRefreshPerformanceMetrics();
            return JsonUtilities.ToJson(metrics, true, false);
        }
    }
}
