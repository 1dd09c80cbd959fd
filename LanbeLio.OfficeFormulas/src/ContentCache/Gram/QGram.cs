namespace LanbeLio.OfficeFormulas.ContentCache.Gram
{
    /// <summary>
    /// One q-gram of a text and how often it occurs there.
    /// </summary>
    public class QGram
    {
        public QGram(string gram, int count)
        {
            Gram = gram;
            Count = count;
        }

        public string Gram { get; private set; }

        public int Count { get; private set; }
    }
}
