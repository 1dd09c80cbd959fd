/*
 * Groups incoming function requests by DispId, creating one FunctionRequestQueue per distinct
 * DispId and appending to it in arrival order.
 */
using System.Collections.Generic;
using WELRINIX.Services.Common.Client.DataContract;


namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions
{
    public class FunctionRequestQueues
    {
        public FunctionRequestQueues()
        {
            DispIdQueues = new Dictionary<int, FunctionRequestQueue>();
        }

        public void EnqueueFunction(FunctionRequest functionRequest)
        {
            // A queue is created on the first request for a DispId, so DispIds 3, 5, 3 give two
            // queues, with two requests under 3 in that order.
            if (!DispIdQueues.ContainsKey(functionRequest.DispId))
            {
                DispIdQueues.Add(functionRequest.DispId, new FunctionRequestQueue(functionRequest.DispId));
            }

            DispIdQueues[functionRequest.DispId].GroupedFunctions.Add(functionRequest);
        }

        public Dictionary<int, FunctionRequestQueue> DispIdQueues { get; set; }
    }
}
