/*
 * Stores named string tags as Word custom document properties, either for the document as a whole
 * or for an object that carries a generated tag id. A value is split into chunks of at most
 * c_chunkSize characters, saved as properties named "<name>_0", "<name>_1" and so on, with
 * "<name>_COUNT" holding how many chunks were written. For object tags the property name embeds
 * the object's tag id. SetTag creates that id on first write and asks the derived class to store
 * it in the object through SetObjectTagId, and later reads find it again through ObjectTagId.
 * Reads, writes and deletes all go through GetDocumentPropertyName and GetChunkCount, so a zero,
 * missing or unreadable count means the tag does not exist.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using FENDALIO.ComWrappers;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.WordWrappers.Tags
{
    internal abstract class BaseTags : IWordTags, IDisposable
    {
        /// <summary>
        /// Maximum number of characters per chunk property; a 450-character value is stored as
        /// chunks of 200, 200 and 50 with a count of 3.
        /// </summary>
        protected const int c_chunkSize = 200;

        /// <summary>
        /// Get the Object Tag Id contained within the ContentControl or ShapeRange
        /// </summary>
        public abstract string ObjectTagId { get; } 

        /// <summary>
        /// Property store shared by every tag operation; Dispose releases it and sets it to null,
        /// so no tag method may be called afterwards.
        /// </summary>
        protected CustomDocumentPropertiesWrapper _documentProperties;
        private static string s_objectTagIdGroupName = @"TagId";

        /// <summary>
        /// Built on first use by ObjectTagIdFindingRegex and then cached, so ObjectTagIdPrefix and
        /// ObjectTagIdSuffix must return the same values for the lifetime of the instance.
        /// </summary>
        private Regex _objectTagIdFindingRegex;

        protected abstract void SetObjectTagId(string tagIdPattern);

        protected abstract string ObjectTagIdPrefix { get; }

        protected abstract string ObjectTagIdSuffix { get; }

        protected BaseTags(CustomDocumentPropertiesWrapper documentProperties)
        {
            _documentProperties = documentProperties;
        }

        public virtual void Dispose()
        {
            if (_documentProperties != null)
            {
                _documentProperties.Dispose();
                _documentProperties = null;
            }
        }

        /// <summary>
        /// Produces the marker text that SetObjectTagId stores in the object, which
        /// ObjectTagIdFindingRegex later matches to recover the id.
        /// </summary>
        private string GetObjectTagIdPattern(string objectTagId)
        {
            return $"{ObjectTagIdPrefix}{objectTagId}{ObjectTagIdSuffix}";
        }

        /// <summary>
        /// Returns the text captured between the prefix and suffix in the first match; because the
        /// capture is greedy, text that holds the suffix twice yields everything up to the last
        /// suffix. tagId is null when nothing matches.
        /// </summary>
        protected bool TryGetObjectTagId(string textThatMayContainTheTagId, out string tagId)
        {
            var m = ObjectTagIdFindingRegex.Match(textThatMayContainTheTagId);
            if (m.Success && m.Groups[s_objectTagIdGroupName].Success)
            {
                tagId = m.Groups[s_objectTagIdGroupName].Value;
                return true;
            }

            tagId = null;
            return false;
        }

        private Regex ObjectTagIdFindingRegex
        {
            get
            {
                if (_objectTagIdFindingRegex == null)
                {
                    // Prefix and suffix are placed into the pattern as they are, so any regex
                    // metacharacters in them act as pattern syntax rather than literal text.
                    _objectTagIdFindingRegex = new Regex($@"{ObjectTagIdPrefix}(?<{s_objectTagIdGroupName}>.*){ObjectTagIdSuffix}");
                }
                return _objectTagIdFindingRegex;
            }
        }

        /// <summary>
        /// Fails when the object has no tag id yet (null property name) or when the tag's chunk
        /// count is zero or unreadable.
        /// </summary>
        public virtual bool TryGetTag(string tagName, out string tagValue)
        {
            bool result = false;
            tagValue = null;

            var documentPropertyName = GetDocumentPropertyName(tagName);
            if (documentPropertyName != null)
            {
                tagValue = GetChunkedDocumentPropertyValue(documentPropertyName);
                if (tagValue != null)
                {
                    result = true;
                }
            }

            return result;
        }

        public virtual string GetTag(string tagName)
        {
            string tagValue = null;
            if (TryGetTag(tagName, out tagValue))
            {
                return tagValue;
            }
            // Reached only when TryGetTag fails, so a missing tag throws rather than returning
            // null.
            throw new ArgumentException($"tagName {tagName} not found");
        }

        /// <summary>
        /// Overwrites any existing value, since SetChunkedDocumentProperty deletes the old chunks
        /// before writing. tagValue must not be null because its Length is read while chunking.
        /// </summary>
        public virtual void SetTag(string tagName, string tagValue)
        {
            string documentPropertyName = GetDocumentPropertyName(tagName);

            if (documentPropertyName == null)
            {
                // The "N" format gives 32 hex digits with no hyphens, which becomes the id part of
                // every property name for this object.
                string objectTagId = Guid.NewGuid().ToString("N");
                // Insert or update the objectTagId stored within this object.
                SetObjectTagId(GetObjectTagIdPattern(objectTagId));

                // Builds the name from the fresh id directly rather than calling
                // GetDocumentPropertyName(tagName) again.
                documentPropertyName = GetDocumentPropertyName(tagName, objectTagId);
            }

            SetChunkedDocumentProperty(documentPropertyName, tagValue);
        }

        public virtual bool ContainsTag(string tagName)
        {
            var documentPropertyName = GetDocumentPropertyName(tagName);
            // A count property of zero or a non-numeric count is treated as absent.
            return (documentPropertyName != null && GetChunkCount(documentPropertyName) > 0);
        }

        public virtual void DeleteTag(string tagName)
        {
            string documentPropertyName = GetDocumentPropertyName(tagName);
            if (documentPropertyName != null)
            {
                this.DeleteChunkedDocumentProperty(documentPropertyName);
            }
        }

        public virtual void ResetObjectTagId()
        {
            //Override if implementation is necessary
        }

        /// <summary>
        /// Concatenates chunks 0 to count-1 in order. If a chunk is missing, the stored count is
        /// rewritten to the number found so far and the partial text is returned: a count of 3 with
        /// chunk 1 missing returns only chunk 0 and sets the count to 1, and with chunk 0 missing
        /// the count becomes 0 and an empty string is returned. Null is returned only when the
        /// count is already zero.
        /// </summary>
        private string GetChunkedDocumentPropertyValue(string documentPropertyName)
        {
            StringBuilder value = new StringBuilder();
            int chunkCount = GetChunkCount(documentPropertyName);
            if (chunkCount > 0)
            {
                for (int i = 0; i < chunkCount; i++)
                {
                    string chunk = null;
                    if (_documentProperties.TryGetValue($"{documentPropertyName}_{i}", out chunk))
                    {
                        value.Append(chunk);
                    }
                    else
                    {
                        Logger.Default.Error($"The tag {documentPropertyName} has a count of {chunkCount} chunks but only {i} were found.  Adjusted the count.");

                        _documentProperties.Add(GetChunkCountDocumentPropertyName(documentPropertyName), i, OfficeWrapperEnums.DocProperties.msoPropertyTypeNumber);

                        break;
                    }
                }

                return value.ToString();
            }

            return null;
        }

        private void SetChunkedDocumentProperty(string documentPropertyName, string value)
        {
            // Clearing first removes chunks left over from a longer previous value, which the new
            // count would otherwise leave behind.
            DeleteChunkedDocumentProperty(documentPropertyName);

            int chunkNum = 0;
            // Runs Length / c_chunkSize + 1 times, so a length that is an exact multiple of
            // c_chunkSize ends with an empty chunk. For example, 400 characters give chunks of
            // 200, 200 and 0 with a count of 3, and an empty string gives one empty chunk with a
            // count of 1.
            for (; chunkNum <= value.Length / c_chunkSize; chunkNum++)
            {
                var chunk = value.Substring(chunkNum * c_chunkSize, Math.Min(c_chunkSize, value.Length - chunkNum * c_chunkSize));
                _documentProperties.Add($"{documentPropertyName}_{chunkNum}", chunk, OfficeWrapperEnums.DocProperties.msoPropertyTypeString);
            }

            // The loop leaves chunkNum equal to the number of chunks written, and that number is
            // stored as the count after all chunks exist.
            _documentProperties.Add(GetChunkCountDocumentPropertyName(documentPropertyName), chunkNum, OfficeWrapperEnums.DocProperties.msoPropertyTypeNumber);
        }

        /// <summary>
        /// Returns false without deleting anything when the count is zero or missing. The count
        /// property is removed first, so if a chunk deletion fails part way the tag already reads
        /// as absent.
        /// </summary>
        private bool DeleteChunkedDocumentProperty(string documentPropertyName)
        {
            int chunkCount = GetChunkCount(documentPropertyName);
            if (chunkCount > 0)
            {
                var chunkCountPropertyName = GetChunkCountDocumentPropertyName(documentPropertyName);
                _documentProperties.Delete(chunkCountPropertyName);

                for (int i = 0; i < chunkCount; i++)
                {
                    _documentProperties.Delete($"{documentPropertyName}_{i}");
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Generic and equivalent Cms legacy tag names.  New must map into legacy name when tags
        /// are being stored into document properties.
        /// </summary>
        /// <param name="tagName"></param>
        /// <returns></returns>
        private string GetDocumentPropertyName(string tagName)
        {
            // Document-level tags use the tag name itself as the base property name and never read
            // ObjectTagId, which throws for DocumentTags.
            if (this is DocumentTags)
            {
                return tagName;
            }

            var objectTagId = ObjectTagId;
            // Null means the object has no tag id yet; SetTag reacts by creating one, while the
            // read, check and delete methods treat the tag as absent.
            return objectTagId != null ? GetDocumentPropertyName(tagName, objectTagId) : null;
        }

        /// <summary>
        /// Generic and equivalent Cms legacy tag names.  New must map into legacy name when tags
        /// are being stored into document properties.
        /// </summary>
        /// <param name="tagName"></param>
        /// <returns></returns>
        private string GetDocumentPropertyName(string tagName, string objectTagId)
        {
            // For tag "Title" and id "abc" this gives "CIQTID_Title_abc", whose chunks are then
            // "CIQTID_Title_abc_0" onward and whose count is "CIQTID_Title_abc_COUNT".
            return $"CIQTID_{tagName}_{objectTagId}";
        }

        /// <summary>
        /// Returns the chunk count where 0 means that the chunked document doesn't exist.
        /// </summary>
        /// <param name="documentPropertyName"></param>
        /// <returns></returns>
        private int GetChunkCount(string documentPropertyName)
        {
            string value = null;

            // The stored value is parsed from its string form, and a parse failure also yields 0.
            if (_documentProperties.TryGetValue(GetChunkCountDocumentPropertyName(documentPropertyName), out value) && int.TryParse(value, out int chunkCount))
            {
                return chunkCount;
            }

            return 0;
        }

        private string GetChunkCountDocumentPropertyName(string documentPropertyName)
        {
            return $"{documentPropertyName}_COUNT";
        }
    }
}
