using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ProtoBuf;

namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
    /// <summary>
    /// Base class for all functions within the DCS wire language
    /// </summary>
    [DataContract, Serializable, ProtoInclude(40, typeof (LanbeLioFunction))]
    public abstract class BaseFunction : BaseArrayResultItem
    {
        protected ParameterSet _parameters;

        /// <summary>
        /// Gets the name of the function. 
        /// </summary>
        /// <value>The name of the function.</value>
        public abstract string Name { get; }

        protected BaseFunction(ParameterSet parameters)
        {
            _parameters = parameters;
        }

        public virtual ParameterSet Parameters
        {
            get { return _parameters; }
            // The setter discards the value on purpose so the base keeps whatever the constructor
            // stored; LanbeLioFunction overrides both accessors to make the set real.
            set { }
        }

        protected BaseFunction()
        {
        }

        public override string ToString()
        {
            return ToString(true);
        }

        public string ToString(bool useEnglishCulture)
        {
            // The padded separator is always requested here, so only useEnglishCulture changes the
            // output; Parameters must not be null or this throws.
            var result = string.Concat(
                Name, "(",
                Parameters.ToString(true, useEnglishCulture), ")"); // Always pad Literals for legacy mode to support English style, not couhtry specific.
            return result;
        }
    }
}
