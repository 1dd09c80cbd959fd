namespace FENDALIO.Utilities
{
    /// <remarks>This is obviously not to be confused with System.Drawing.Rectangle</remarks>
    public class Rectangle<T>
    {
        public T value;
        public int X;
        public int Y;
        public int height;
        public int width;
    }
}
