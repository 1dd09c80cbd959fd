/*
 * Renders a function result by replacing a test value with a substitute when the test value equals
 * the configured null value of the injected FunctionModel. All the work happens in Initialize,
 * which reads the first two arguments of the mode's argument group for the given id and stores the
 * chosen value. GetResult returns that stored value for any response, and the other renderer
 * members return null or do nothing.
 */
using Microsoft.Practices.Unity;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions;
using WELRINIX.Services.Common.Client.DataContract;
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [Guid("B1C4DC45-6854-461A-A837-13286619A6B5")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IFunctionResponseRenderer))]
    public class ExcelFunctionModeTestNullRenderer : IFunctionResponseRenderer, IFunctionResponseRendererModeInitialize
    {
        /// <summary>
        /// Injected by the container as a property, so it must be set before Initialize reads
        /// NullValue.
        /// </summary>
        [Dependency]
        public FunctionModel FunctionModel { get; set; }



        private object result;

        #region IFunctionResponseRenderer Members

        public void Initialize(string id,
                               IFunctionModeContext modeContext)
        {
            var argumentGroup = modeContext.Mode.GetArgumentGroup(id);
            // A missing group or fewer than two arguments is rejected, because both the test value
            // and the substitute are read below.
            if (argumentGroup == null || argumentGroup.Count < 2)
            {
                throw new ArgumentException();
            }

            var testFormula = argumentGroup.GetArgument(modeContext, 0);
            var nullFormula = argumentGroup.GetArgument(modeContext, 1);
            result = testFormula;
            if (testFormula is string)
            {
                // String test values use an exact ordinal comparison; e.g. with NullValue "N/A",
                // the value "N/A" becomes the substitute but "n/a" is kept.
                if (String.Equals((string)testFormula, this.FunctionModel.NullValue))
                {
                    result = nullFormula;
                }
                else
                {
                    result = testFormula;
                }
            }
            else
            {
                double nullAsDouble;
                // if null definition is a valid double, test for equality in both
                // the double and object space.
                if (Double.TryParse(this.FunctionModel.NullValue, out nullAsDouble))
                {
                    try
                    {
                        if (Convert.ToDouble(testFormula) == nullAsDouble)
                        {
                            result = nullFormula;
                        }
                        else
                        {
                            result = testFormula;
                        }
                    }
                    catch
                    {
                        result = testFormula;
                    }
                }
            }
        }

        public object GetResult(object[] response,
                             object site,
                             object renderingState)
        {
            return result;
        }

        public void PreProcess(object[] response,
                               object site,
                               object renderingState)
        {

        }

        public object GetError(IFunctionMetadata metadata,
                               object[] response,
                               int dispId,
                               object site,
                               object renderingState)
        {
            return null;
        }

        public Common.Models.Dependencies.DependencyRegion[] GetOutputDependencyRegions(IFunctionRequestContext requestContext)
        {
            return null;
        }

        public object GetTemporaryResult()
        {
            return null;
        }

        #endregion
    }
}
