/*
 * A serializable group of control displays identified by an integer Id. It holds at most one
 * display for each ControlDisplayId key.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System;

namespace LanbeLio.OfficeFormulas.Builder.Models.Controls
{
	[Serializable]
	[DataContract]
	public class ControlDisplayContext
	{
		[DataMember(Order = 1)]
		public int Id { get; set; }

		[DataMember(Order = 2)]
		public Dictionary<ControlDisplayId, BaseDisplay> Items { get; set; }	
	}
}
