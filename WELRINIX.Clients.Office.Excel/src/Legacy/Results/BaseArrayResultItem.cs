using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
    /// <summary>
    /// Contract for either a <see cref="Value"/> or <see cref="FunctionResultPair"/> instance
    /// </summary>
    [DataContract]
	[ProtoInclude(1, typeof(Value))]
	[ProtoInclude(2, typeof(BaseFunction))]
	[ProtoInclude(3, typeof(FunctionResultPair))]
	[System.Serializable]
	public abstract class BaseArrayResultItem : IArrayResultItem
    {
    }
}
