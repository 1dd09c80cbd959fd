/*
 * Settable data holder pairing an integer Id and a display name with ParameterAttributes values
 * keyed by integer.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;


namespace FENDALIO.Formulas
{
    public class FunctionSignature : IFunctionSignature
    {
        public Int32 Id { get; set; }
        public string DisplayName { get; set; }

        public Dictionary<int, ParameterAttributes> ParametersAttributes { get; set; }
    };
}
