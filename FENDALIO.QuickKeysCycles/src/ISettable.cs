/*
 * Value-less IsSet flag; the generic form below does not extend it.
 */
namespace FENDALIO.QuickKeysCycles
{
    public interface ISettable
    {
        bool IsSet { get; }
    }

    /// <summary>
    /// Covariant in T, so ISettable&lt;string&gt; can be used where ISettable&lt;object&gt; is
    /// expected; value types such as int or double get no such conversion.
    /// </summary>
    public interface ISettable<out T>
    {
        T Value { get; }
        bool IsSet { get; }
    }
}
