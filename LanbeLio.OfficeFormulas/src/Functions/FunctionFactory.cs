using System;
using LanbeLio.OfficeFormulas.Readers;
using System.Collections.Generic;

namespace LanbeLio.OfficeFormulas.Functions
{
    /// <summary>
    /// Creates functions.
    /// </summary>
    public class FunctionFactory
    {
        /// <summary>
        /// Only names listed here get a special function type; any other known name becomes a
        /// ScalarFunction. Names missing from this map fall to scalar.
        /// </summary>
        static readonly Dictionary<FunctionName, CreateFunctionDelegate> s_FunctionMap = new Dictionary<FunctionName, CreateFunctionDelegate>
                {
                    { FunctionName.CIQRT, CreateRealTimeFunction },
                    { FunctionName.CIQRANGE, CreateArrayFunction },
                    { FunctionName.CIQRANGEA, CreateArrayFunction },
                    { FunctionName.CIQRANGEV, CreateArrayFunction },
                    { FunctionName.CIQRANGEVA, CreateArrayFunction },
                    { FunctionName.CIQUPLOAD, CreateUploadFunction },
                    { FunctionName.CIQTRADINGRANGE, CreateArrayFunction },
                    { FunctionName.CIQTRADINGRANGEA, CreateArrayFunction },
                    { FunctionName.CIQTRADINGRANGEW, CreateArrayFunction },
                    { FunctionName.CIQTRADINGRANGEM, CreateArrayFunction },
                    { FunctionName.CIQTRADINGRANGEMA, CreateArrayFunction },
                    { FunctionName.CIQTRADINGRANGEWA, CreateArrayFunction },
                    { FunctionName.CIQTRADINGRANGEQ, CreateArrayFunction },
                    { FunctionName.CIQTRADINGRANGEQA, CreateArrayFunction },
                    { FunctionName.CIQTRADINGRANGEY, CreateArrayFunction },
                    { FunctionName.CIQTRADINGRANGEYA, CreateArrayFunction },
                    { FunctionName.CIQMATRIX, CreateArrayFunction },
                    { FunctionName.CIQAGGRANGE, CreateArrayFunction },
                    { FunctionName.CIQAGGRANGEA, CreateArrayFunction }
                };

        private delegate LanbeLioFunction CreateFunctionDelegate(object input, ArrayLayout currentSheetLayout);

        private static LanbeLioFunction CreateRealTimeFunction(object input, ArrayLayout currentSheetLayout)
        {
            if (input is IFunctionReader)
            {
                return new RealTimeFunction((IFunctionReader)input);
            }
            else if (input is IFunctionSignature)
            {
                return new RealTimeFunction((IFunctionSignature)input);
            }
            throw new ArgumentException(input + " is not a valid type");
        }

        private static LanbeLioFunction CreateArrayFunction(object input, ArrayLayout currentSheetLayout)
        {
            if (input is IFunctionReader)
            {
                return new ArrayFunction((IFunctionReader)input);
            }
            else if (input is IFunctionSignature)
            {
                var inputSig = (IFunctionSignature)input;
                return new ArrayFunction(inputSig, currentSheetLayout);
            }
            throw new ArgumentException(input + " is not a valid type");
        }

        private static LanbeLioFunction CreateUploadFunction(object input, ArrayLayout currentSheetLayout)
        {
            if (input is IFunctionReader)
            {
                return new UploadFunction((IFunctionReader)input);
            }
            else if (input is IFunctionSignature)
            {
                return new UploadFunction((IFunctionSignature)input);
            }
            throw new ArgumentException(input + " is not a valid type");
        }

        /// <summary>
        /// Creates a BaseFunction from a function reader.
        /// </summary>
        /// <param name="reader">
        /// An IFunctionReader object that is current to a function name token and from which
        /// function parameter data can be read in order to initialize the function object.
        /// </param>
        public static BaseFunction CreateFunctionFromReader(IFunctionReader reader)
        {
            // Returns null when no function name can be read; callers must handle that.
            if (!reader.ReadFunctionName())
            {
                return null;
            }

            var funcName = LanbeLioFunction.FixFullyQualifiedName(reader);
            FunctionName caseInsensitive;
            if (Enum.TryParse(funcName, true, out caseInsensitive))
            {
                CreateFunctionDelegate createFunction = null;
                if (s_FunctionMap.TryGetValue(caseInsensitive, out createFunction))
                {
                    // Parsed functions always get Down here, but the reader-based ArrayFunction
                    // constructor ignores this and takes its layout from the name.
                    return createFunction(reader, ArrayLayout.Down);
                }
                else
                {
                    //all other known lookup functions
                    return new ScalarFunction(reader);
                }   
            }
            //functions that are not known lookups, used alongside them
            return new NativeExcelFunction(reader);
        }

        /// <summary>
        /// Creates a formula function from a function signature.  This method never returns null.
        /// </summary>
        /// <param name="signature">An IFunctionSignature object from which to instantiate a specialized function type.</param>
        /// <returns>A new IFormulaFunction instance.</returns>
        public static LanbeLioFunction CreateFunctionFromSignature(IFunctionSignature signature)
        {
            // Defaults to Down, so array functions built from a signature come out in their down
            // form.
            return CreateFunctionFromSignature(signature, ArrayLayout.Down);
        }

        public static LanbeLioFunction CreateFunctionFromSignature(IFunctionSignature signature, ArrayLayout currentSheetLayout)
        {
            CreateFunctionDelegate createFunction = null;
            if (s_FunctionMap.TryGetValue(signature.Name, out createFunction))
            {
                return createFunction(signature, currentSheetLayout);
            }
            // Never returns null; unmapped signature names become scalar functions.
            return new ScalarFunction(signature);
        }
    }
}
