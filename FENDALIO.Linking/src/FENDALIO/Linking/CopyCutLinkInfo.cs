/*
 * Holds copied or cut text together with clones of the links inside it. The position of each
 * stored link is made relative to the start of the copied text.
 */
using System.Collections.Generic;

namespace FENDALIO.Linking
{
    public class CopyCutLinkInfo
    {
        public string Text { get; set; }

        public int PositionOffset { get; set; }

        private List<LinkInfo> _linkInfos;
        public IEnumerable<LinkInfo> LinkInfos
        {
            get
            {
                return _linkInfos;
            }
        }

        public CopyCutLinkInfo(string text, int positionOffset)
        {
            Text = text;
            PositionOffset = positionOffset;
            _linkInfos = new List<LinkInfo>();
        }

        /// <summary>
        /// The stored clone has PositionOffset subtracted from its Position; for example, an offset
        /// of 100 turns Position 130 into 30.
        /// </summary>
        public void Add(LinkInfo li)
        {
            LinkInfo clone = li.Clone();
            clone.Position -= PositionOffset;
            _linkInfos.Add(clone);
        }
    }
}
