/*
 * Reads and writes document-level tags directly on the document's custom properties. A value of up
 * to c_chunkSize characters is stored as one property under the tag name itself, while a longer
 * one goes through the chunked storage of BaseTags under "<tagName>_0" onward. Reads, checks and
 * deletes try the single property first and fall back to the chunked form. The object tag id
 * members have no use for document tags and throw NotImplementedException.
 */
using System;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using MITEZA.Localization;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.WordWrappers.Tags
{
    internal class DocumentTags : BaseTags
    {
        /// <summary>
        /// Resource text reused as the message of every NotImplementedException thrown below.
        /// </summary>
        private string c_notImplementedMessage = ResourceStrings.Word_NotImplementedNoNeedToTieDocObject;

        /// <summary>
        /// The document's CustomProperties wrapper becomes the shared store that BaseTags.Dispose
        /// disposes.
        /// </summary>
        public DocumentTags(DocumentWrapper document)
            : base(document.CustomProperties)
        {
        }

        public override string ObjectTagId
        {
            get
            {
                throw new NotImplementedException($"{c_notImplementedMessage}");
            }
        }

        protected override void SetObjectTagId(string tagIdPattern)
        {
            throw new NotImplementedException($"{c_notImplementedMessage}");
        }


        protected override string ObjectTagIdPrefix
        {
            get
            {
                throw new NotImplementedException($"{c_notImplementedMessage}");
            }
        }

        protected override string ObjectTagIdSuffix
        {
            get
            {
                throw new NotImplementedException($"{c_notImplementedMessage}");
            }
        }

        public override bool TryGetTag(string tagName, out string tagValue)
        {
            if (_documentProperties.TryGetValue(tagName, out tagValue))
            {
                return true;
            }

            // A tag stored as a single property wins over a chunked one of the same name.
            return base.TryGetTag(tagName, out tagValue);
        }

        public override string GetTag(string tagName)
        {
            string tagValue = null;
            if (TryGetTag(tagName, out tagValue))
            {
                return tagValue;
            }

            throw new ArgumentException(string.Format(ResourceStrings.Word_tagNameNotFound, tagName));
        }

        public override void SetTag(string tagName, string tagValue)
        {
            // Removing any existing value first leaves only one storage form for the tag after the
            // write.
            if (ContainsTag(tagName))
            {
                DeleteTag(tagName);
            }

            // Exactly 200 characters stays a single property, while 201 characters becomes chunks
            // of 200 and 1. tagValue must not be null because Length is read here.
            if (tagValue.Length > c_chunkSize)
            {
                base.SetTag(tagName, tagValue);
                return;
            }

            _documentProperties.Add(tagName, tagValue, OfficeWrapperEnums.DocProperties.msoPropertyTypeString);
        }

        public override bool ContainsTag(string tagName)
        {
            // Both forms are checked, so true is returned if either one exists.
            var contains = _documentProperties.Contains(tagName);
            if (!contains)
            {
                contains = base.ContainsTag(tagName);
            }

            return contains;
        }

        public override void DeleteTag(string tagName)
        {
            // Only delete the base tags if the document one could not be completely deleted
            if (!_documentProperties.Delete(tagName))
            { 
                // The base deletion looks for "<tagName>_COUNT" and the chunks it counts.
                base.DeleteTag(tagName);
            }
        }
    }
}
