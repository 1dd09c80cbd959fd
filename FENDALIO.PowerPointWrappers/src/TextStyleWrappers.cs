/*
 * Wraps the PowerPoint text style hierarchy: a styles collection, each style, its collection of
 * levels, and each level. You move down the hierarchy through TextStylesWrapper, a
 * TextStyleWrapper's Levels, the level indexer, and finally a level's Font and ParagraphFormat.
 * Every step returns a new pooled wrapper from its type's CreateWrapper factory. Only the level
 * indexer checks its index before calling the interop.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using FENDALIO.ComWrappers;
using MITEZA.Localization;

namespace FENDALIO.PowerPointWrappers
{
    public class TextStyleLevelsWrapper : ComWrapper<Microsoft.Office.Interop.PowerPoint.TextStyleLevels>
    {
        /// <summary>
        /// Asks WrapperPoolsManager for a pooled instance and re-initializes it if one is returned.
        /// Otherwise it constructs a new wrapper. The other three classes follow the same pattern.
        /// </summary>
        public static TextStyleLevelsWrapper CreateWrapper(Microsoft.Office.Interop.PowerPoint.TextStyleLevels wrappedObject)
        {
            TextStyleLevelsWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(TextStyleLevelsWrapper)) as TextStyleLevelsWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new TextStyleLevelsWrapper(wrappedObject);
            }

            return wrapper;
        }

        private TextStyleLevelsWrapper(Microsoft.Office.Interop.PowerPoint.TextStyleLevels wrappedObject)
            : base(wrappedObject)
        {

        }

        /// <summary>
        /// get a text style level according to the index
        /// </summary>
        /// <param name="index">1 - indicating the first text style level</param>
        public TextStyleLevelWrapper this[int index]
        {
            get 
            {
                // Valid indices run from 1 to Count. With 5 levels, index 0 or 6 throws a
                // localized IndexOutOfRangeException built from the index, the count and the
                // Levels resource string. Count is read from COM for the check and again for the
                // message.
                if (index < 1 || index > this.Count)
                    throw new IndexOutOfRangeException(string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage,index,Count,ResourceStrings.Levels));
                return TextStyleLevelWrapper.CreateWrapper(this.WrappedObject[index]);
            }
        }

        /// <summary>
        /// count of text style levels
        /// </summary>
        public int Count { get { return this.WrappedObject.Count; } }

    }

    /// <summary>
    /// Wraps a single text style level and exposes its Font and ParagraphFormat as new pooled
    /// wrappers.
    /// </summary>
    public class TextStyleLevelWrapper : ComWrapper<Microsoft.Office.Interop.PowerPoint.TextStyleLevel>
    {
        public static TextStyleLevelWrapper CreateWrapper(Microsoft.Office.Interop.PowerPoint.TextStyleLevel wrappedObject)
        {
            TextStyleLevelWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(TextStyleLevelWrapper)) as TextStyleLevelWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new TextStyleLevelWrapper(wrappedObject);
            }

            return wrapper;
        }

        private TextStyleLevelWrapper(Microsoft.Office.Interop.PowerPoint.TextStyleLevel wrappedObject)
            : base(wrappedObject)
        {

        }

        public FontWrapper Font { get { return FontWrapper.CreateWrapper(this.WrappedObject.Font); } }
        public ParagraphFormatWrapper ParagraphFormat { get { return ParagraphFormatWrapper.CreateWrapper(this.WrappedObject.ParagraphFormat); } }

    }

    
    
    /// <summary>
    /// Can be iterated with foreach through ComWrapperEnumerator, and offers lookup either by
    /// integer or by PpTextStyleType.
    /// </summary>
    public class TextStylesWrapper : ComWrapper<Microsoft.Office.Interop.PowerPoint.TextStyles>, IEnumerable<TextStyleWrapper>, IEnumerableComWrapper<TextStyleWrapper>
    {
        public static TextStylesWrapper CreateWrapper(Microsoft.Office.Interop.PowerPoint.TextStyles wrappedObject)
        {
            TextStylesWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(TextStylesWrapper)) as TextStylesWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new TextStylesWrapper(wrappedObject);
            }

            return wrapper;
        }

        private TextStylesWrapper(Microsoft.Office.Interop.PowerPoint.TextStyles wrappedObject)
            : base(wrappedObject)
        {

        }

        /// <summary>
        /// The integer is cast directly to PpTextStyleType, so it must be one of that enum's values
        /// and is not treated as a position.
        /// </summary>
        public TextStyleWrapper this[int index] { get { return TextStyleWrapper.CreateWrapper(this.WrappedObject[(Microsoft.Office.Interop.PowerPoint.PpTextStyleType)index]); } }
        public TextStyleWrapper this[Microsoft.Office.Interop.PowerPoint.PpTextStyleType type] { get { return TextStyleWrapper.CreateWrapper(this.WrappedObject[type]); } }
        public int Count { get { return this.WrappedObject.Count; } }
        public IEnumerator<TextStyleWrapper> GetEnumerator() { return new ComWrapperEnumerator<TextStyleWrapper>(this); }
        /// <summary>
        /// The non-generic enumerator forwards to the generic one, so both yield the same
        /// TextStyleWrapper sequence.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() { return this.GetEnumerator(); }
    }

    public class TextStyleWrapper : ComWrapper<Microsoft.Office.Interop.PowerPoint.TextStyle>
    {
        public static TextStyleWrapper CreateWrapper(Microsoft.Office.Interop.PowerPoint.TextStyle wrappedObject)
        {
            TextStyleWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(TextStyleWrapper)) as TextStyleWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new TextStyleWrapper(wrappedObject);
            }

            return wrapper;
        }

        private TextStyleWrapper(Microsoft.Office.Interop.PowerPoint.TextStyle wrappedObject)
            : base(wrappedObject)
        {

        }

        /// <summary>
        /// Each read wraps the style's Levels collection in a new TextStyleLevelsWrapper, which the
        /// caller disposes.
        /// </summary>
        public TextStyleLevelsWrapper Levels { get { return TextStyleLevelsWrapper.CreateWrapper(this.WrappedObject.Levels); } }
        public TextFrameWrapper TextFrame { get { return TextFrameWrapper.CreateWrapper(this.WrappedObject.TextFrame); } }
    }
}
