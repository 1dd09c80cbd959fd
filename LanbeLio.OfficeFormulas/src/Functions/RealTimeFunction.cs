/*
 * A function flagged Realtime rather than Refreshable, adding no state of its own.
 */
using LanbeLio.OfficeFormulas.Parameters;
using LanbeLio.OfficeFormulas.Readers;
using ProtoBuf;
using System.Xml.Serialization;


namespace LanbeLio.OfficeFormulas.Functions
{
    public partial class RealTimeFunction : LanbeLioFunction
    {
        public RealTimeFunction(FunctionName functionName, ParameterSet parameters)
            : base(functionName, parameters)
        { }

        public RealTimeFunction(IFunctionReader reader)
            : base(reader)
        {
        }

        public RealTimeFunction(IFunctionSignature signature)
            : base(signature)
        {
        }

        public override BaseFunction Clone()
        {
            // The copy is rebuilt from the name and a cloned parameter set, so its OriginalName is
            // the enum name rather than the text that was read.
            return new RealTimeFunction(FunctionName, Parameters.Clone());
        }

        protected override FunctionFeatures Features
        {
            get { return FunctionFeatures.Realtime; }
        }
    }
}
