using Newtonsoft.Json.Linq;


namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.Visitors
{
    /// <summary>
    /// Converts JSON.NET tokens in a function response into plain arrays for interop, recursing
    /// through nested arrays.
    /// </summary>
    public class FunctionResponseVisitor
    {
        public virtual object Visit(object item)
        {
            if (item is object[])
            {
                return VisitArray((object[])item);
            }
            else if (item is JArray)
            {
                // typed as dynamic, the JSON.NET JArray instances are converted to arrays
                // type as JArray to explicitly convert to an array of objects
                JArray array = (JArray)item;
                return VisitArray(array.ToObject<object[]>());
            }
            else if (item is JObject)
            {
                // JObject is our dictionary type for interop
                JObject dictionary = (JObject)item;
                // The converted object is returned without visiting its members.
                return dictionary.ToObject<object>();
            }

            return item;
        }

        /// <summary>
        /// Elements are replaced in place, so the caller's array is modified and returned as the
        /// same instance.
        /// </summary>
        protected virtual object[] VisitArray(object[] elements)
        {
            // visitor pattern on array elements
            for (int i = 0; i < elements.Length; i++)
            {
                elements[i] = Visit(elements[i]);
            }

            return elements;

        }
    }
}
