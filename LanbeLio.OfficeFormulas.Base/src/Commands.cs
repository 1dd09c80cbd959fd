using System.Windows.Input;

namespace LanbeLio.OfficeFormulas
{
    /// <summary>
    /// Commands the parameter views raise: add the edited parameter's formula to the list, and
    /// choose a value (a cell or range reference) for a parameter.
    /// </summary>
    public static class Commands
    {
        public static readonly RoutedUICommand AddToFormula = new RoutedUICommand("Add to formula", "AddToFormula", typeof(Commands));

        public static readonly RoutedUICommand Choose = new RoutedUICommand("Choose", "Choose", typeof(Commands));
    }
}
