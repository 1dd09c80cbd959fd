using System.Collections.Generic;
using System.Reflection;

namespace FENDALIO.Formulas
{
    /// <summary>
    /// Interface to obtaion a function signature
    /// </summary>
    public interface IFunctionSignature
    {
        /// <summary>
        /// Get/Set identifier of the function
        /// </summary>
        int Id
        {
            // Identifier must stay unique among the function signatures in use.
            get;
            set;
        }

        /// <summary>
        /// Get/Set display name of the function
        /// </summary>
        string DisplayName
        {
            get;
            set;
        }

        /// <summary>
        /// Get/Set position(parameter count)-parameter attributes(specifies metadata about the the parameter)
        /// </summary>
        Dictionary<int, ParameterAttributes> ParametersAttributes
        {
            // Keyed by parameter position, matching the position keys used in ParameterSet.
            get;
            set;
        }

    }
}
