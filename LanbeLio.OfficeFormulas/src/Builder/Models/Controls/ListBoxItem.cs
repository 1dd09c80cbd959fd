/*
 * A display and value pair for a list box entry. The single-string constructor uses the same text
 * for both.
 */
using System;
using System.Runtime.Serialization;

namespace LanbeLio.OfficeFormulas.Builder.Models.Controls
{
    [Serializable]
    [DataContract]
    public class ListBoxItem
    {
		public ListBoxItem()
		{}

		public ListBoxItem(string value)
		{
			Display = value;
			Value = value;
		}

		public ListBoxItem(string name, string value)
		{
			Display = name;
			Value = value;
		}

		[DataMember(Order = 1)]
		public string Display { get; set; }

		[DataMember(Order = 2)]
		public string Value { get; set; }

		/// <summary>
		/// Returns Value, not Display, so a plain binding shows the underlying value.
		/// </summary>
		public override string ToString()
		{
			return Value;
		}

		/// <summary>
		/// Equal only to an object of exactly the same runtime type whose Display and Value strings
		/// match by ordinal ==.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == this)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			if (obj.GetType() != GetType())
			{
				return false;
			}

			var item = obj as ListBoxItem;

			if (item.Display != Display)
			{
				return false;
			}
			if (item.Value != Value)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Display must be non-null here. Value is mixed in by XOR only when it is non-empty, and
		/// equal items still hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			int result = Display.GetHashCode();

			if (!string.IsNullOrEmpty(Value))
			{
				result = result ^ Value.GetHashCode();
			}

			return result;
		}
    }
}
