using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ProtoBuf;


namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
    /// <summary>
    /// Base class for all functions accepted by the DCS wire
    /// </summary>
    [DataContract, Serializable]
    [ProtoInclude(20, typeof (ScalarFunction))]
    public abstract class LanbeLioFunction : BaseFunction
    {
        private FunctionName _name;

        protected LanbeLioFunction()
        {
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [DataMember(Order = 1)]
        [XmlAttribute("name")]
        public FunctionName FunctionName
        {
            get { return _name; }
            set { _name = value; }
        }

        [DataMember(Order = 2)]
        public override ParameterSet Parameters
        {
            // Unlike the base, the setter stores the value so the data contract can fill
            // Parameters on read.
            get { return _parameters; }
            set { _parameters = value; }
        }

        /// <summary>
        /// Gets the name of the function.
        /// </summary>
        /// <value>The name of the function.</value>
        public override string Name
        {
            // Name is the enum member text, so renaming a FunctionName member changes every string
            // built from it.
            get { return _name.ToString(); }
        }
    }
}
