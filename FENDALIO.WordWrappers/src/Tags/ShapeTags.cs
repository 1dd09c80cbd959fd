/*
 * Keeps a shape's object id inside its alternative text, between "<CIQID>" and "</CIQID>". Reading
 * parses the current alt text; writing appends the pattern to it.
 */
using FENDALIO.OfficeWrappers;
using System;

namespace FENDALIO.WordWrappers.Tags
{
    internal class ShapeTags : BaseTags
    {

        #region Constructor, Properties/Fields

        private IShapeWrapper _shape;

        public ShapeTags(CustomDocumentPropertiesWrapper documentProperties, IShapeWrapper shape) 
            : base(documentProperties)
        {
            _shape = shape;
        }

        protected override string ObjectTagIdPrefix => "<CIQID>";

        protected override string ObjectTagIdSuffix => "</CIQID>";

        #endregion Constructor, Properties/Fields

        public override string ObjectTagId
        {
            get
            {
                string objectTag = null;
                var altText = _shape.AlternativeText;
                // A null alt text means no id, and the getter returns null.
                if (altText != null)
                {
                    TryGetObjectTagId(altText, out objectTag);
                }
                return objectTag;
            }
        }

        protected override void SetObjectTagId(string tagIdPattern)
        {
            // Null alt text counts as empty, so the result is just the pattern; otherwise the
            // existing text is kept and the pattern appended after it.
            var altText = _shape.AlternativeText ?? String.Empty;
            _shape.AlternativeText = $"{altText}{tagIdPattern}";
        }
    }
}
