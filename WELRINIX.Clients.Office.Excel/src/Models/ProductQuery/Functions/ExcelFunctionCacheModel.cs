/*
 * Supplies an IFunctionCacheModel whose DataResponsePrototype is a new ExcelDataResponse built in
 * the constructor; the private setter keeps outside code from replacing it, and MarshalByRefObject
 * lets the instance be used by reference across application domains.
 */
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Results;
using System;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
	class ExcelFunctionCacheModel : MarshalByRefObject, IFunctionCacheModel
    {
		public ExcelFunctionCacheModel()
        {
			DataResponsePrototype = new ExcelDataResponse();
		}
		public object DataResponsePrototype { get; private set; }
	}
}
