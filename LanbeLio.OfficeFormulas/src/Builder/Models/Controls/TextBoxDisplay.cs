/*
 * A text box display whose only declared data member is the default text to show.
 */
using System;
using System.Runtime.Serialization;

namespace LanbeLio.OfficeFormulas.Builder.Models.Controls
{
	[Serializable]
	[DataContract]
	public class TextBoxDisplay : BaseDisplay
	{
		public TextBoxDisplay()
		{
		}

		public TextBoxDisplay(ControlDisplayId id, string defaultValue)
			: base(id)
		{
			DefaultValue = defaultValue;
		}

		[DataMember(Order = 1)]
		public string DefaultValue { get; set; }
	}
}
