/*
 * Holds the function requests that share one DispId; the list starts empty and is filled by
 * FunctionRequestQueues.EnqueueFunction.
 */
using System.Collections.Generic;
using WELRINIX.Services.Common.Client.DataContract;


namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions
{
    public class FunctionRequestQueue
    {
        public FunctionRequestQueue(int dispId)
        {
            GroupedFunctions = new List<FunctionRequest>();
            DispId = dispId;
        }

        public int DispId { get; set; }
        public List<FunctionRequest> GroupedFunctions { get; set; }
    }
}
