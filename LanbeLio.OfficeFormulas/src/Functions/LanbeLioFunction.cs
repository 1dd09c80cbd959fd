/*
 * Holds the typed FunctionName shared by the known functions, along with a feature set that each
 * subclass declares. A reader-built function keeps the name as written in OriginalName, while
 * FunctionName holds the parsed enum value, which ArrayFunction may later rename. Name reports the
 * enum value. ToCacheKey folds across names onto their down form so both spellings give one key.
 */
using LanbeLio.OfficeFormulas.Parameters;
using LanbeLio.OfficeFormulas.Readers;
using ProtoBuf;
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace LanbeLio.OfficeFormulas.Functions
{
    [Serializable, DataContract, ProtoInclude(20, typeof(ScalarFunction))]
    public abstract class LanbeLioFunction : BaseFunction
    {
        /// <summary>
        /// Returns the set of features that this function provides.
        /// </summary>
        protected abstract FunctionFeatures Features { get; }
        /// <summary>
        /// The name of the function.
        /// </summary>
        private FunctionName _name;
        private string _origName;

        protected LanbeLioFunction(FunctionName functionName, ParameterSet parameters)
            : base(parameters)
        {
            _name = functionName;
            _origName = functionName.ToString();
        }

        internal static string FixFullyQualifiedName(IFunctionReader reader)
        {
            var funcName = reader.FunctionName;
            // A dotted name keeps only its last segment, so "A.B.CIQRANGE" becomes "CIQRANGE"; an
            // undotted name passes through unchanged.
            if (funcName.Contains('.'))
            {
                funcName = funcName.Split('.').Last();
            }
            return funcName;
        }

        protected LanbeLioFunction(IFunctionReader reader)
            : base(reader)
        {
            var funcName = FixFullyQualifiedName(reader);
            // Parsing ignores case, so "ciqrange" gives CIQRANGE; a name that is not an enum
            // member throws, which the factory avoids by calling Enum.TryParse first.
            _name = (FunctionName)Enum.Parse(typeof(FunctionName), funcName, true);
            _origName = reader.FunctionName;
        }

        protected LanbeLioFunction(IFunctionSignature signature)
            : base(new ParameterSet(signature))
        {
            // Parameters start as empty placeholders, one per signature position, and OriginalName
            // is left null.
            _name = signature.Name;
        }

        public LanbeLioFunction()
        {
        }

        /// <summary>
        /// Gets or sets the function name.
        /// </summary>
        [DataMember(Order = 1), XmlAttribute("name")]
        public FunctionName FunctionName
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        #region IFunction Members
        /// <summary>
        /// Unlike the base property, whose setter discards the value, this one stores it, so Clone
        /// and deserialization can replace the set.
        /// </summary>
        [DataMember(Order = 2)]
        public override ParameterSet Parameters
        {
            get
            {
                return _parameters;
            }
            set
            {
                _parameters = value;
            }
        }

        public override string Name
        {
            get
            {
                return _name.ToString();
            }
        }
        public string OriginalName
        {
            get
            {
                return _origName;
            }
        }

        #endregion

        public virtual bool IsMatchingName(FunctionName name)
        {
            return name == FunctionName;
        }

        /// <summary>
        /// Cache key for this function (to compare with the result of the query).
        /// </summary>
        public string ToCacheKey()
        {
            var origName = Name;
            // Across names are mapped to their down partners before keying: CIQRANGEA gives
            // CIQRANGE, and CIQTRADINGRANGEYA gives CIQTRADINGRANGEY by dropping the final letter.
            // With evaluated parameters "X" (quotes trimmed) and 5, the key is CIQRANGE.X.5.
            if (Name == "CIQRANGEA")
            {
                origName = "CIQRANGE";
            }
            if (Name == "CIQRANGEVA")
            {
                origName = "CIQRANGEV";
            }
            else if (Name.StartsWith("CIQTRADINGRANGE", StringComparison.OrdinalIgnoreCase) && Name.EndsWith("A", StringComparison.OrdinalIgnoreCase))
            {
                origName = Name.Substring(0, Name.Length - 1);
            }
            return origName + "." + Parameters.ToCacheKeyString();
        }
    }
}
