using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.PowerPoint;
using rs = MITEZA.Localization.ResourceStrings;

namespace FENDALIO.PowerPointWrappers
{
    public class SlidesWrapper : ComWrapper<Slides>, IEnumerable<SlideWrapper>, IEnumerableComWrapper<SlideWrapper>
    {
        public static SlidesWrapper CreateWrapper(Slides wrappedObject)
        {
            SlidesWrapper slidesWrapper = WrapperPoolsManager.GetWrapper(typeof(SlidesWrapper)) as SlidesWrapper;

            if (slidesWrapper != null)
            {
                slidesWrapper.Initialize(wrappedObject);
            }
            else
            {
                slidesWrapper = new SlidesWrapper(wrappedObject);
            }

            return slidesWrapper;
        }

        private SlidesWrapper(Slides wrappedObject) : base(wrappedObject)
        {
        }

        /// <summary>
        /// Gets the slide with the specified index from the collection.
        /// </summary>
        public SlideWrapper this[int index]
        {
            get
            {
                // Indexes are 0-based, from 0 to Count-1, and a value outside that range throws
                // before PowerPoint is called. Index 0 reads PowerPoint slide 1.
                if (index < 0 || index > Count - 1)
                {
                    throw new IndexOutOfRangeException(string.Format(rs.IndexOutOfRangeExceptionMessage, index, Count, rs.Slides));
                }
                return SlideWrapper.CreateWrapper(WrappedObject[index + 1]);
            }
        }

        /// <summary>
        /// Returns a SlideWrapper for a slide whose ID attribute is the specified slideID. 
        /// Returns null if the specified ID is not valid.
        /// </summary>
        /// <param name="slideID">the slide ID to search for</param>
        /// <returns></returns>
        public SlideWrapper FindBySlideID(int slideID)
        {
            try
            {
                return SlideWrapper.CreateWrapper(WrappedObject.FindBySlideID(slideID));
            }
            catch (COMException cex)
            {
                // Returns null only when both the error code and the message text match. Any other
                // COMException is rethrown, so a localized message would also rethrow.
                if (cex.ErrorCode == -2147188160 && cex.Message.Contains("Invalid Slide ID"))
                {
                    return null;
                }
                throw;
            }
        }

        public int Count { get { return WrappedObject.Count; } }

        public SlideWrapper AddSlide(int index, CustomLayoutWrapper customLayout)
        {
            // The index is 1-based and passed straight to PowerPoint. A null customLayout throws
            // NullReferenceException.
            return SlideWrapper.CreateWrapper(WrappedObject.AddSlide(index, customLayout.GetUnsafeCustomLayout()));
        }

        /// <summary>
        /// Loops through the collection of slides to find a slide whose name is the specified name.
        /// </summary>
        /// <param name="slideName">the name for which to search</param>
        /// <param name="slide">the slide with the specified name</param>
        /// <returns>true if a slide with the specified name was found; otherwise, false.</returns>
        public bool TryGetSlideByName(string slideName, out SlideWrapper slide)
        {
            slide = null;

            // A matching slide is returned undisposed and the caller owns it. Every slide wrapper
            // that does not match is disposed during the loop.
            foreach (SlideWrapper wrapper in this)
            {
                if (wrapper.Name.Equals(slideName))
                {
                    slide = wrapper;
                    return true;
                }
                wrapper.Dispose();
            }

            return false;
        }

        public IComparable Version
        {
            get { return 0; }
        }

        public void Paste()
        {
            // -1 passes PowerPoint's default paste position to Paste.
            WrappedObject.Paste(-1);
        }

        public ApplicationWrapper Application
        {
            get { return ApplicationWrapper.CreateWrapper(WrappedObject.Application); }
        }


        public IEnumerator<SlideWrapper> GetEnumerator()
        {
            return new ComWrapperEnumerator<SlideWrapper>(this);
        }
        

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
