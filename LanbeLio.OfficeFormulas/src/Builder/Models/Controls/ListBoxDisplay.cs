/*
 * A list box display with its selectable items and the item chosen by default. Both are serialized
 * as ordered data members.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LanbeLio.OfficeFormulas.Builder.Models.Controls
{
	[Serializable]
	[DataContract]
	public class ListBoxDisplay : BaseDisplay
	{
		public ListBoxDisplay()
		{}

		public ListBoxDisplay(ControlDisplayId id)
			: base(id)
		{}

		[DataMember(Order = 1)]
		public ListBoxItem DefaultItem { get; set; }

		[DataMember(Order = 2)]
		public List<ListBoxItem> Items { get; set; }
	}
}
