/*
 * An ARGB color held as four ints, compared channel by channel and hashed consistently with that
 * comparison.
 */
namespace FENDALIO.Interfaces
{
    public class NativeColor
    {
        public int A { get; set; }
        public int R { get; set; }
        public int G { get; set; }
        public int B { get; set; }

        public override bool Equals(object obj)
        {
            var isEqual = false;
            // Uses as, so null or an object of another type yields false. A subclass instance can
            // equal a base instance.
            var color = obj as NativeColor;
            if (color != null)
            {
                isEqual = A == color.A &&
                    R == color.R &&
                    G == color.G &&
                    B == color.B;
            }

            return isEqual;
        }

        /// <summary>
        /// XOR of the four channel hashes, so equal colors always hash alike. For example, A=255
        /// with R, G and B all 0 gives 255, since an int hashes to its own value.
        /// </summary>
        public override int GetHashCode()
        {
            return A.GetHashCode() ^ R.GetHashCode() ^ G.GetHashCode() ^ B.GetHashCode();
        }
    }
}
