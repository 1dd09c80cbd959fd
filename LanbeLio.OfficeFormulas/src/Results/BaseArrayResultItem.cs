using System;
using System.Runtime.Serialization;

namespace LanbeLio.OfficeFormulas.Results
{
	/// <summary>
	/// Base for all array functions.
	/// </summary>
	[Serializable]
	[DataContract]
	[ProtoBuf.ProtoInclude(1, typeof(Value))]
	[ProtoBuf.ProtoInclude(2, typeof(Functions.BaseFunction))]
	[ProtoBuf.ProtoInclude(3, typeof(FunctionResultPair))]
	public abstract class BaseArrayResultItem : IArrayResultItem
	{
	} // end class BaseArrayResultItem
} // end namespace

// vim: ts=4
