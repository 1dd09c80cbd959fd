using Newtonsoft.Json;
using WELRINIX.Clients.Office.Common.Models.OfficeDocument;
using System;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
    [Serializable]
    [JsonObject]
    public class ExportData
    {
        [JsonProperty("rowIndex")]
        public int RowIndex { set; get; }

        [JsonProperty("colIndex")]
        public int ColumnIndex { set; get; }

        /// <summary>
        /// The width and height caps take effect only when AutoSize is true.
        /// </summary>
        [JsonProperty("maxColumnWidth")]
        public int? MaxColumnWidth { set; get; }

        [JsonProperty("maxRowHeight")]
        public int? MaxRowHeight { set; get; }

        /// <summary>
        /// Used only by the has-values check; the export sizes the block from Data.
        /// </summary>
        [JsonProperty("rowCount")]
        public int? RowCount { set; get; }

        [JsonProperty("colCount")]
        public int? ColCount { set; get; }

        [JsonProperty("autoSize")]
        public bool AutoSize { set; get; }

        /// <summary>
        /// Rows may differ in length or be null; GetExportData pads them.
        /// </summary>
        [JsonProperty("data")]
        public object[][] Data { set; get; }

        /// <summary>
        /// Read per cell, or only its first column or first row when HorizontalAlignment is set.
        /// </summary>
        [JsonProperty("numberFormat")]
        public string[][] NumberFormat { set; get; }

        /// <summary>
        /// The horizontal alignment values, based on alignRows flag.
        /// AlignRows -> If the alignRows flag is true, align the row cells (HorizontalAlignment[index] applies to cells in 1st dimension)
        /// Otherwise, align the column cells (HorizontalAlignment[index] applies to cells in 2nd dimension)
        /// </summary>
        [JsonProperty("horizontalAlignment")]
        public HAlign[] HorizontalAlignment { set; get; }

        /// <summary>
        /// If true, the alignRows flag will indicate that the horizontal alignment array is either
        /// vertically or horizontally aligned.
        /// </summary>
        [JsonProperty("alignRows")]
        public bool AlignRows { set; get; }

        /// <summary>
        /// Convert the jagged arrays of the 2d result strings into a 2d array
        /// sized to the largest container array
        /// </summary>
        public object[,] GetExportData()
        {
            return ConvertTo2DArray(Data);
        }

        /// <summary>
        /// Convert the jagged arrays of the 2d result strings into a 2d array
        /// sized to the largest container array
        /// </summary>
        public string[,] GetNumberFormat()
        {
            return ConvertTo2DArray(NumberFormat);
        }

        /// <summary>
        /// Convert the jagged array to a 2d array
        /// </summary>
        private static T[,] ConvertTo2DArray<T>(T[][] jaggedArray)
        {
            if (jaggedArray == null)
            {
                return null;
            }
            int columnCount = 0;
            int rowCount = jaggedArray.Length;

            // find the column count for the 2d array
            foreach (T[] current in jaggedArray)
            {
                if (current != null)
                {
                    columnCount = Math.Max(columnCount, current.Length);
                }
            }

            // init the 2d array and fill
            T[,] container = new T[rowCount, columnCount];
            for (int g = 0; g < rowCount; g++)
            {
                for (int i = 0; i < columnCount; i++)
                {
                    T[] current = jaggedArray[g];
                    if (current != null && i < current.Length)
                    {
                        container[g, i] = current[i];
                    }
                }
            }
            return container;
        }
    }
}
