using System.Collections.Generic;
using System.Linq;

namespace LanbeLio.OfficeFormulas.ContentCache.Gram
{
    /// <summary>
    /// Splits a text into its q-grams for fuzzy search: the lower-cased text is padded with
    /// QLength - 1 pad characters on each side, so a text of length n gives n + QLength - 1 grams
    /// ("cap" gives ##c, #ca, cap, ap#, p##).
    /// </summary>
    public class GramUtil
    {
        private const char Pad = '#';

        private readonly string _text;

        public GramUtil(string text)
        {
            _text = (text ?? string.Empty).ToLowerInvariant();
        }

        public int QLength
        {
            get { return 3; }
        }

        /// <summary>
        /// Each distinct gram once, with the number of times it occurs.
        /// </summary>
        public IEnumerable<QGram> GetGrams()
        {
            string padding = new string(Pad, QLength - 1);
            string padded = padding + _text + padding;
            var counts = new Dictionary<string, int>();
            var order = new List<string>();
            for (int i = 0; i + QLength <= padded.Length; i++)
            {
                string gram = padded.Substring(i, QLength);
                int count;
                if (counts.TryGetValue(gram, out count))
                {
                    counts[gram] = count + 1;
                }
                else
                {
                    counts[gram] = 1;
                    order.Add(gram);
                }
            }
            return order.Select(gram => new QGram(gram, counts[gram])).ToList();
        }
    }
}
