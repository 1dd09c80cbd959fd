/*
 * Pairs a value to show with a value to use, so a list displays the Display part through ToString
 * while code reads Value. Two items are equal only when they are the same runtime type and both
 * parts are equal.
 */
namespace LanbeLio.OfficeFormula.UI.Windows.Controls
{
	/// <summary>
	/// Helper class used to present items in a ListBox
	/// </summary>
	public class ListBoxItem<TDisplay, TValue>
	{
		public ListBoxItem(TDisplay display, TValue value)
		{
			_display = display;
			_value = value;
		}

		public TDisplay Display
		{
			get { return _display; }
		}

		public TValue Value
		{
			get { return _value; }
		}

		public override string ToString()
		{
			return Display.ToString();
		}
		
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

			var item = obj as ListBoxItem<TDisplay, TValue>;

			if (item.Display.Equals(Display) == false)
				return false;

			if (item.Value.Equals(Value) == false)
				return false;

			return true;
		}

		public override int GetHashCode()
		{
			// XOR of both part hashes keeps equal items hashing equally, as Equals requires.
			return Display.GetHashCode() ^ Value.GetHashCode();
		}

		private TDisplay _display;
		private TValue _value;
	}
}
