/*
 * Converts a raw Excel call array into a FunctionRequest, where element 0 is the function's
 * dispatch id and the remaining elements are its arguments. Both MakeRequest overloads shift the
 * arguments down by one and leave a null wherever Excel passed Missing.Value. Only the returning
 * overload also reshapes two-dimensional arrays into arrays of rows, and MakeJagged does the same
 * for any array of parameters.
 */
using Newtonsoft.Json.Linq;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions;
using WELRINIX.Services.Common.Client.DataContract;
using System.Reflection;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    class ExcelFunctionRequestHelper : IFunctionRequestHelper
    {
        public void MakeRequest(object[] request,
                                ref FunctionRequest functionRequest)
        {
            // r[0] is assumed to be the function number (or function dispid).
            object[] parameters = new object[request.Length -1];
            // The request must hold at least the dispatch id; with an empty request the length
            // above is -1 and the allocation throws.
            for (int i = 1; i < request.Length; i++)
            {
                // Omitted optional arguments arrive as Missing.Value and are sent as null, so each
                // remaining argument keeps its position.
                if (!object.Equals(request[i], System.Reflection.Missing.Value))
                {
                    parameters[i-1] = request[i];
                }
            }

            // The cast unboxes, so element 0 must be a boxed int; any other type throws
            // InvalidCastException.
            functionRequest.DispId = (int)request[0];
            functionRequest.Parameters = parameters;
        }

        public FunctionRequest MakeRequest(object[] request)
        {
            // r[0] is assumed to be the function number (or function dispid).
            var functionRequest = new FunctionRequest();
            object[] parameters = new object[request.Length - 1]; 
            for (int i = 1; i < request.Length; i++)
            {

                if (!object.Equals(request[i], System.Reflection.Missing.Value))
                {
                    parameters[i-1] = request[i];

                    var parameterAsMultidimensionalArray = request[i] as object[,];
                    if (parameterAsMultidimensionalArray != null)
                    {
                        // Example: a 2x3 range becomes an array of 2 rows, each an object[3]; this
                        // copy indexes from 0 in both dimensions.
                        int dim1Extent = parameterAsMultidimensionalArray.GetLength(0);
                        int dim2Extent = parameterAsMultidimensionalArray.GetLength(1);

                        object[] dim1Array = new object[dim1Extent];

                        for (int dim1 = 0; dim1 < dim1Extent; dim1++)
                        {
                            object[] dim2Array = new object[dim2Extent];

                            dim1Array[dim1] = dim2Array;

                            for (int dim2 = 0; dim2 < dim2Extent; dim2++)
                            {
                                dim2Array[dim2] = parameterAsMultidimensionalArray.GetValue(dim1, dim2);
                            }
                        }

                        parameters[i - 1] = dim1Array;
                    }
                    else
                    {
                        parameters[i - 1] = request[i];
                    }
                }
            }

            functionRequest.DispId = (int)request[0];
            // Each converted range is now a plain object[], so MakeJagged copies the array and
            // leaves those entries as they are.
            functionRequest.Parameters = MakeJagged(parameters);

            return functionRequest;
        }

        // walk an array of objects and make any multidimensional arrays encoded as singly-dimensioned arrays.
        public object[] MakeJagged(object[] paramArray)
        {
            // Returns a new array; null stays null, and any entry that is not a two-dimensional
            // object array is carried over by reference.
            if (paramArray == null)
            {
                return null;
            }

            object[] result = null;

            result = new object[paramArray.Length];
            for (int i = 0; i < paramArray.Length; i++)
            {
                object param = paramArray[i];
                object newParam = paramArray[i];

                if (param is object[,])
                {
                    object[,] md = (object[, ])param;
                    if (md.Rank == 2)
                    {
                        // embed the argument in a jagged array
                        object[] jagged = new object[md.GetLength(0)];
                        newParam = jagged;
                        for (int j = 0; j < md.GetLength(0); j++)
                        {
                            object[] jj = new object[md.GetLength(1)];
                            jagged[j] = jj;
                            for (int k = 0; k < md.GetLength(1); k++)
                            {
                                // Indices are offset by the lower bounds, so for a 1-based range
                                // md[1..2,1..3] the element md[1,1] lands in jagged[0][0].
                                jj[k] = md[j + md.GetLowerBound(0), k + md.GetLowerBound(1)];
                            }
                        }
                    }

                }

                result[i] = newParam;
            }
            return result;
        }
    }
}
