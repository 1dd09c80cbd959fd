/*
 * Keeps an array-returning function's name in step with the direction its result runs: each name
 * in the two mirror tables has a down and an across partner, and CIQMATRIX is paired with itself.
 * The name-and-parameters constructor and the reader constructor infer Layout from the name. The
 * signature constructor and the Layout setter do the reverse and rename the function to the
 * partner that fits a chosen layout. SetArrayLayout flips a function to the layout opposite a
 * given one, and IsMatchingName treats a name and its partner as one function.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using LanbeLio.OfficeFormulas.Parameters;
using LanbeLio.OfficeFormulas.Readers;

namespace LanbeLio.OfficeFormulas.Functions
{
    public partial class ArrayFunction : LanbeLioFunction
    {
        /// <summary>
        /// Maps each down name to its across partner; CIQMATRIX is a key here and in the table
        /// below.
        /// </summary>
        static readonly Dictionary<FunctionName, FunctionName> DOWN_FUNCTION_TO_INVERSE = new Dictionary<FunctionName, FunctionName>
        {
            { FunctionName.CIQRANGE, FunctionName.CIQRANGEA },
            { FunctionName.CIQRANGEV, FunctionName.CIQRANGEVA },
            { FunctionName.CIQTRADINGRANGE, FunctionName.CIQTRADINGRANGEA },
            { FunctionName.CIQTRADINGRANGEW, FunctionName.CIQTRADINGRANGEWA },
            { FunctionName.CIQTRADINGRANGEM, FunctionName.CIQTRADINGRANGEMA },
            { FunctionName.CIQTRADINGRANGEQ, FunctionName.CIQTRADINGRANGEQA },
            { FunctionName.CIQTRADINGRANGEY, FunctionName.CIQTRADINGRANGEYA },
            { FunctionName.CIQMATRIX, FunctionName.CIQMATRIX },
            { FunctionName.CIQAGGRANGE, FunctionName.CIQAGGRANGEA },
        };
        /// <summary>
        /// Maps each across name to its down partner. A name that is a key in neither table makes
        /// the renaming lookups throw KeyNotFoundException.
        /// </summary>
        static readonly Dictionary<FunctionName, FunctionName> ACROSS_FUNCTION_TO_INVERSE = new Dictionary<FunctionName, FunctionName>
        {
            { FunctionName.CIQRANGEA, FunctionName.CIQRANGE },
            { FunctionName.CIQRANGEVA, FunctionName.CIQRANGEV },
            { FunctionName.CIQTRADINGRANGEA, FunctionName.CIQTRADINGRANGE },
            { FunctionName.CIQTRADINGRANGEWA, FunctionName.CIQTRADINGRANGEW },
            { FunctionName.CIQTRADINGRANGEMA, FunctionName.CIQTRADINGRANGEM },
            { FunctionName.CIQTRADINGRANGEQA, FunctionName.CIQTRADINGRANGEQ },
            { FunctionName.CIQTRADINGRANGEYA, FunctionName.CIQTRADINGRANGEY },
            { FunctionName.CIQMATRIX, FunctionName.CIQMATRIX },
            { FunctionName.CIQAGGRANGEA, FunctionName.CIQAGGRANGE },

        };

        public ArrayFunction(FunctionName functionName, ParameterSet parameters)
            : base(functionName, parameters)
        {
            // Layout comes from the name alone: CIQRANGEVA gives Across and CIQRANGEV gives Down,
            // while CIQMATRIX, being an across key, starts Across.
            if (ACROSS_FUNCTION_TO_INVERSE.ContainsKey(FunctionName))
            {
                _layout = ArrayLayout.Across;
            }
            else
            {
                _layout = ArrayLayout.Down;
            }
        }

        public ArrayFunction(IFunctionReader reader)
            : base(reader)
        {
            if(ACROSS_FUNCTION_TO_INVERSE.ContainsKey(FunctionName))
            {
                _layout = ArrayLayout.Across;
            }
            else
            {
                _layout = ArrayLayout.Down;
            }
        }
        
        public ArrayFunction(IFunctionSignature signature, ArrayLayout currentSheetLayout)
            : base(signature)
        {
            // The sheet's layout wins over the name. On an Across sheet, a signature named
            // CIQTRADINGRANGEM is not an across key and becomes CIQTRADINGRANGEMA; likewise
            // CIQRANGEA becomes CIQRANGE on a down sheet.
            if (currentSheetLayout == ArrayLayout.Across)
            {
                _layout = ArrayLayout.Across;
                if (!ACROSS_FUNCTION_TO_INVERSE.ContainsKey(FunctionName))
                {
                    FunctionName = DOWN_FUNCTION_TO_INVERSE[FunctionName];
                }
            }
            else
            {
                _layout = ArrayLayout.Down;
                if (!DOWN_FUNCTION_TO_INVERSE.ContainsKey(FunctionName))
                {
                    FunctionName = ACROSS_FUNCTION_TO_INVERSE[FunctionName];
                }
            }
        }

        ArrayLayout _layout;
        public ArrayLayout Layout
        {
            get { return _layout; }
            set
            {
                // Renaming only on a real change matters, because looking up an already converted
                // name in the same table again would throw.
                if (_layout != value)
                {
                    _layout = value;
                    if (_layout == ArrayLayout.Across)
                    {
                        // The lookup is keyed by the current, down name and yields its across
                        // partner.
                        FunctionName = DOWN_FUNCTION_TO_INVERSE[this.FunctionName];
                    }
                    else
                    {
                        FunctionName = ACROSS_FUNCTION_TO_INVERSE[this.FunctionName];
                    }
                }
            }
        }

        /// <summary>
        /// Set the array layout to the opposite of the chosen value.
        /// </summary>
        /// <param name="overallSheetLayout">The layout of the first array function on the sheet.</param>
        /// <returns>Returns the true if we needed to change the layout.</returns>
        public bool SetArrayLayout(ArrayLayout overallSheetLayout)
        {
            // With overallSheetLayout Across the target is Down, so an across function is renamed
            // through Layout and true is returned; one already down returns false unchanged.
            var newLayout = overallSheetLayout == ArrayLayout.Across ? ArrayLayout.Down : ArrayLayout.Across; ;
            if (Layout != newLayout)
            {
                Layout = newLayout;
                return true;
            }
            return false;
        }

        /// <summary>
        /// If we're across returns down and vice versa.
        /// </summary>
        public ArrayLayout GetInverseLayout()
        {
            return Layout == ArrayLayout.Across ? ArrayLayout.Down : ArrayLayout.Across;
        }

        public override bool IsMatchingName(FunctionName name)
        {
            if (FunctionName == name)
            {
                return true;
            }
            // The partner of name is compared with the current name: with Layout Across and
            // FunctionName CIQRANGEA, the name CIQRANGE maps to CIQRANGEA and matches.
            if (Layout == ArrayLayout.Across && DOWN_FUNCTION_TO_INVERSE.ContainsKey(name))
            {
                return this.FunctionName == DOWN_FUNCTION_TO_INVERSE[name];
            }
            else if (Layout == ArrayLayout.Down && ACROSS_FUNCTION_TO_INVERSE.ContainsKey(name))
            {
                return this.FunctionName == ACROSS_FUNCTION_TO_INVERSE[name];
            }
            return false;
        }

        public override BaseFunction Clone()
        {
            // MemberwiseClone carries the name and layout; the parameters are then cloned item by
            // item and stored through the overriding setter, so the copy's parameters are its own.
            BaseFunction retVal = (BaseFunction)MemberwiseClone();
            retVal.Parameters = Parameters.Clone();
            return retVal;
        }

        protected override FunctionFeatures Features
        {
            // RealTimeFunction reports Realtime instead.
            get { return FunctionFeatures.Refreshable; }
        }
    }
}
