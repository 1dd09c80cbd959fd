 /*
  * Holds a number format string that a style may leave unset.
  */
 using FENDALIO.OfficeWrappers;

namespace FENDALIO.QuickKeysCycles
{
    public interface INumberFormatStyle
    {
        ISettable<string> Format { get; }
    }
}
