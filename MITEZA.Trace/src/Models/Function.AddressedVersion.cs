/*
 * Models a function call found while tracing a formula. It keeps the function name as Value, its
 * argument expressions, its start position in the source text, and the root cell the trace began
 * from. Each instance copies its parent's traversal path into a new case-insensitive set and adds
 * its own entry, so sibling branches never share one set.
 */
using FENDALIO.ExcelWrappers;
using Newtonsoft.Json;
using MITEZA.ExcelWrappers;
using MITEZA.Formulas;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MITEZA.Trace.Models
{
    public class Function : IExpression, IExpandable
    {

        public TraceObjectType TraceType => TraceObjectType.Function;

        public string Value { get; private set; } // function name is the main value
        [ComVisible(false)]
        public List<IExpression> Arguments { get; private set; }

        public string OriginalExpressionString { get; private set; }

        // unique identifier for this model
        public Guid Id { get; private set; }

        public int IndexStart { get; private set; }

        [JsonIgnore]
        [ComVisible(false)]
        public ExcelAddressData Address { get; set; }

        [JsonIgnore]
        [ComVisible(false)]
        public ExcelAddressData RootAddressData { get; private set; }

        [ComVisible(false)]
        public ISet<string> TraversalPath { get; private set; }

        /// <summary>
        /// Yields an empty string until Address has been assigned.
        /// </summary>
        public string FullAddress => Address == null ? "" : Address.FullAddress;

        public Function(
                string funcName, 
                int index, 
                ISet<string> parentTraversalPath,
                ExcelAddressData rootAddressData, 
                string originalExpressionString, 
                List<IExpression> arguments
            )
        {
            Value = funcName;       // function name
            OriginalExpressionString = originalExpressionString;
            Arguments = arguments;
            IndexStart = index;
            Id = Guid.NewGuid();
            RootAddressData = rootAddressData;
            Address = null;

            // For INDIRECT the original expression text is added instead of the bare name, so two
            // different INDIRECT calls make two entries. Two SUM calls add one "SUM" entry,
            // because "sum" and "SUM" count as equal. HashSet throws if parentTraversalPath is
            // null.
            TraversalPath = new HashSet<string>(parentTraversalPath, StringComparer.OrdinalIgnoreCase)
            {
                funcName == "INDIRECT" ? OriginalExpressionString : Value
            };
        }

        /// <summary>
        /// This reads Address, which the constructor leaves null, so it can be used only after
        /// Address is set. It compares the sheet info's worksheet name with the workbook info's
        /// worksheet name.
        /// </summary>
        public bool IsAttributeFunction => ((Address.SheetInfo as SheetInfo).Worksheet
                        .Name.Equals(Address.WorkbookInfo.Worksheet.Name));
    }
}
