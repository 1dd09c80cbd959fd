/*
 * Abstract base for the serializable control display settings, each tagged with a
 * ControlDisplayId. Protobuf tags 50, 51 and 52 map the date picker, list box and text box
 * subtypes.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace LanbeLio.OfficeFormulas.Builder.Models.Controls
{
	[Serializable]
	[ProtoInclude(50, typeof(DatePickerDisplay))]
	[ProtoInclude(51, typeof(ListBoxDisplay))]
	[ProtoInclude(52, typeof(TextBoxDisplay))]
	[DataContract]
	public abstract class BaseDisplay
	{
		protected BaseDisplay(){}

		protected BaseDisplay(ControlDisplayId id)
		{
			Id = id;
		}

		public ControlDisplayId Id { get; set; }
	}
}
