/*
 * Wraps a PowerPoint Tags collection behind the ITags interface, with reads, writes and deletes by
 * tag name and indexed access to names and values. Instances come from the same pooling factory
 * used by the other wrappers.
 */
using System;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;

namespace FENDALIO.PowerPointWrappers
{
    /// <summary>
    /// https://docs.microsoft.com/en-us/office/vba/api/powerpoint.slide.tags
    /// </summary>
    public class TagsWrapper : ComWrapper<Microsoft.Office.Interop.PowerPoint.Tags>, ITags
    {
        /// <summary>
        /// Reuses a pooled wrapper when WrapperPoolsManager returns one, and constructs a new one
        /// otherwise.
        /// </summary>
        public static TagsWrapper CreateWrapper(Microsoft.Office.Interop.PowerPoint.Tags wrappedObject)
        {
            TagsWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(TagsWrapper)) as TagsWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new TagsWrapper(wrappedObject);
            }

            return wrapper;
        }

        private TagsWrapper(Microsoft.Office.Interop.PowerPoint.Tags wrappedObject)
            : base(wrappedObject)
        {

        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public bool TryGetTag(string tagName, out string tagValue)
        {
            throw new NotImplementedException();
        }


        public void DeleteTag(string tagName)
        {
            this.WrappedObject.Delete(tagName);
        }

        /// <summary>
        /// SetTag and Add both call the interop Add with the same arguments.
        /// </summary>
        public void SetTag(string tagName, string tagValue)
        {
            this.WrappedObject.Add(tagName, tagValue);
        }

        /// <summary>
        /// A null, DBNull or empty value all count as the tag being absent.
        /// </summary>
        public bool ContainsTag(string tagName)
        {
            string tagValue = this.WrappedObject[tagName];
            return tagValue != null && !Convert.IsDBNull(tagValue) && tagValue != string.Empty;
        }

        public int Count { get { return this.WrappedObject.Count; } }
        public void Add(string tagName, string tagValue)
        {
            this.WrappedObject.Add(tagName, tagValue);
        }

        public string GetTag(string tagName)
        {
            return this.WrappedObject[tagName];
        }

        /// <summary>
        /// Takes a 0-based index and converts it to the interop's 1-based index, so Name(0) reads
        /// the first tag. Value does the same.
        /// </summary>
        public string Name(int index)
        {
            return this.WrappedObject.Name(index + 1);
        }

        public string Value(int index)
        {
            return this.WrappedObject.Value(index + 1);
        }

    }
}
