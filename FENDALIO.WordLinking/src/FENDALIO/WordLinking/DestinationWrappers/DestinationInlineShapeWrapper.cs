/*
 * Pooled wrapper for an inline shape that acts as a link destination, with the same self-healing
 * WrappedObject getter as the floating-shape wrapper. CreateWrapper reuses an instance from
 * WrapperPoolsManager when one is available and otherwise constructs one; a document passed in is
 * stored in a static field that is shared by every instance and used whenever a wrapper's own
 * Document is null. Initialize reads the display tag and the destination id. When probing Type
 * fails with one of two COM codes, GetShapeById searches, in this order, body inline shapes, each
 * header and footer range, inline shapes in text boxes nested inside header and footer shapes, and
 * then the chain of text-frame stories. If none of these matches, it throws ShapeDeletedException.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Word;
using FENDALIO.ComWrappers;
using FENDALIO.Exceptions;
using FENDALIO.Linking;
using FENDALIO.WordWrappers;
using static FENDALIO.WordWrappers.WordEnums;
using System.Linq;

namespace FENDALIO.WordLinking.DestinationWrappers
{
    /// <summary>
    /// This wrapper is used to wrap inline shape which are contained (directly or indirectly) in a
    /// floating shape.
    /// </summary>
    public class DestinationInlineShapeWrapper : InlineShapeWrapper, IDestinationShapeWrapper
    {
        private string _shapeDisplayTag;
        /// <summary>
        /// Reentrancy guard for the WrappedObject getter; while it is false, reads return the base
        /// object without probing.
        /// </summary>
        private bool _isWrappedObjectValidationOn;
        /// <summary>
        /// Destination id taken from the link info tag in Initialize; it is the key used to
        /// recognise the replacement shape.
        /// </summary>
        private long _linkId;
        /// <summary>
        /// Static, so it is shared by every instance: the last non-null document passed to
        /// CreateWrapper serves as the fallback for all wrappers.
        /// </summary>
        private static DocumentWrapper _sharedDocument;

        public static DestinationInlineShapeWrapper CreateWrapper(InlineShape wrappedObject, DocumentWrapper docWrapper = null)
        {
            if (docWrapper != null)
            {
                // A null argument leaves any earlier shared document in place.
                _sharedDocument = docWrapper;
            }

            // A pooled instance is re-pointed at the new shape and re-initialised; a new instance
            // is constructed only when the pool returns nothing of this type.
            DestinationInlineShapeWrapper returnValue = WrapperPoolsManager.GetWrapper(typeof(DestinationInlineShapeWrapper)) as DestinationInlineShapeWrapper;
            if (returnValue != null)
            {
                returnValue.Initialize(wrappedObject);
            }
            else
            {
                returnValue = new DestinationInlineShapeWrapper(wrappedObject);
            }

            return returnValue;
        }

        /// <summary>
        /// Private, so instances come only from CreateWrapper.
        /// </summary>
        private DestinationInlineShapeWrapper(InlineShape wrappedObject)
            : base(wrappedObject)
        {}

        /// <summary>
        /// Runs for both new and pooled instances, so the display tag and destination id always
        /// describe the shape currently wrapped.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            _shapeDisplayTag = GetTag("MELMEFENId");
            LinkInfo linkInfo = new LinkInfo(GetTag(LinkInfo.TagName));
            _linkId = linkInfo.DestinationId;
            // The guard is switched on last, so reads of WrappedObject made while the tags are
            // being read skip the probe.
            _isWrappedObjectValidationOn = true;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public DestinationInlineShapeWrapper Clone()
        {
            // No document is passed, so the clone depends on the static _sharedDocument already set if it
            // has to fall back.
            return CreateWrapper(ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(WrappedObject) as InlineShape);
        }

        public string DestinationDisplayId
        {
            get
            {
                return _shapeDisplayTag;
            }
        }

        protected override InlineShape WrappedObject
        {
            get
            {
                if (_isWrappedObjectValidationOn)
                {
                    _isWrappedObjectValidationOn = false;
                    // Reading Type serves only as a probe; only the two listed COM codes, bare or
                    // wrapped in a TargetInvocationException, lead to a search, and other errors
                    // propagate.
                    try
                    {
                        //override the wrapped object with the shape that has the id in it,
                        //which gets the contained textbox from a group
                        //only do it if we don't have a valid shape first

                        //check for a valid shape
                        WdInlineShapeType shapeType = base.WrappedObject.Type;
                    }
                    catch (COMException ex)
                    {
                        // For local doc wrapper.
                        // General shape in SDT table cell meet -2147467259, when copy a table.
                        // Local header/footer shape meets -2146822463 or -2147467259. General shape in SDT table cell meet -2147467259, when copy a table.
                        if (-2147467259 == ex.ErrorCode || -2146822463 == ex.ErrorCode)
                        {
                            ReplaceWrappedComObject(GetShapeById());
                        }
                        else throw;
                    }
                    catch (TargetInvocationException ex)
                    {
                        COMException cex = ex.InnerException as COMException;
                        if (cex != null && (-2147467259 == cex.ErrorCode || -2146822463 == cex.ErrorCode))
                        {
                            ReplaceWrappedComObject(GetShapeById());
                        }
                        else
                            throw;
                    }
                    finally
                    {
                        // Restored even when GetShapeById throws, so the next read validates
                        // again.
                        _isWrappedObjectValidationOn = true;
                    }
                }

                return base.WrappedObject;
            }
        }

        public DestinationRangeWrapper DestinationRange
        {
            get
            {
                // Each read builds a new range wrapper and goes through the validating
                // WrappedObject getter first.
                return DestinationRangeWrapper.CreateWrapper(WrappedObject.Range);
            }
        }

        /// <summary>
        /// get the correct wrapped inline shape
        /// </summary>
        /// <returns></returns>
        private InlineShapeWrapper GetShapeById()
        {
            InlineShapeWrapper shape = null;
            // Falls back to the static shared document when this wrapper has no document of its
            // own.
            DocumentWrapper currentDoc = Document != null ? Document : _sharedDocument;
            using (var inlineShapes = currentDoc.InlineShapes)
            {
                // Body inline shapes are searched before anything in headers, footers or text
                // frames.
                if (TryGetShape(inlineShapes, out shape))
                {
                    return shape;
                }
            }

            using (SectionsWrapper sections = currentDoc.Sections)
            {
                foreach (SectionWrapper section in sections)
                {
                    // For each section and index, the order is: header range inline shapes, footer
                    // range inline shapes, text boxes inside header shapes, then text boxes inside
                    // footer shapes. The first match returns.
                    foreach (WordHeaderFooterIndex index in Enum.GetValues(typeof(WdHeaderFooterIndex)))
                    {
                        using (var headers = section.Headers)
                        using (var header = headers[index])
                        using (var headerRange = header.Range)
                        using (var headerShapes = headerRange.InlineShapes)
                        {
                            if (TryGetShape(headerShapes, out shape))
                            {
                                return shape;
                            }
                        }
                        using(var footers = section.Footers)
                        using (var footer = footers[index])
                        using(var footerRange = footer.Range)
                        using (var footerShapes = footerRange.InlineShapes)
                        {
                            if (TryGetShape(footerShapes, out shape))
                            {
                                return shape;
                            }
                        }
                        // Headers and footers are reopened here for the nested text-box search,
                        // after their direct inline shapes have already failed to match.
                        using (var headers = section.Headers)
                        using (var header = headers[index])
                        {
                            if (TryGetShapeFromHeadersFooters(header, out shape))
                            {
                                return shape;
                            }
                        }
                        using (var footers = section.Footers)
                        using (var footer = footers[index])
                        {
                            if (TryGetShapeFromHeadersFooters(footer, out shape))
                            {
                                return shape;
                            }
                        }
                    }
                }
            }

            // Text-frame stories are searched only after every section has failed, starting at the
            // first text-frame story and following the chain.
            using (var storyRanges = currentDoc.StoryRanges)
            using (var currentStoryRange = storyRanges[WordStoryType.wdTextFrameStory])
            {
                shape = GetShapeFromStoryRanges(currentStoryRange);
            }

            // A null result from the story chain is the only case that reaches
            // ShapeDeletedException.
            if (shape == null)
            {
                throw new ShapeDeletedException(DestinationDisplayId);
            }
            return shape;
        }

        /// <summary>
        /// Searches one story range, then recurses into NextStoryRange until a match is found or
        /// the chain ends, so the recursion depth equals the number of linked text-frame stories
        /// visited.
        /// </summary>
        private InlineShapeWrapper GetShapeFromStoryRanges(RangeWrapper currentStoryRange)
        {
            InlineShapeWrapper shape = null;
            using (var inlineShapes = currentStoryRange.InlineShapes)
            {
                if (TryGetShape(inlineShapes, out shape))
                {
                    return shape;
                }
            }

            using (RangeWrapper nextStoryRange = currentStoryRange.NextStoryRange)
            {
                // A null next story marks the end of the chain; the shape stays null and is
                // returned that way.
                if (nextStoryRange != null)
                {
                    shape = GetShapeFromStoryRanges(nextStoryRange);
                }
            }

            return shape;
        }

        /// <summary>
        /// Searches two levels of shapes: the shapes in the header or footer range, then the shapes
        /// inside each of those, and finally the inline shapes in each inner shape's text frame.
        /// </summary>
        private bool TryGetShapeFromHeadersFooters(HeaderFooterWrapper headerFooterWrapper, out InlineShapeWrapper shape)
        {
            shape = null;
            using (var shapeRange = headerFooterWrapper.Range.ShapeRange)
            {
                foreach (var item in shapeRange)
                {
                    // Each enumerated shape is disposed even when the search returns early from
                    // inside the loop.
                    using (item)
                    {
                        using (var textFrameRange = item.Range)
                        using (var innerShapeRange = textFrameRange.ShapeRange)
                        {
                            foreach (var innerItem in innerShapeRange)
                            {
                                using (innerItem)
                                using (var textFrame = innerItem.TextFrame)
                                using (var textFrameTextRange = textFrame.TextRange)
                                using (var wordinnerShapes = textFrameTextRange.InlineShapes)
                                {
                                    // Returns on the first match; otherwise later text boxes in
                                    // the same header or footer are checked too.
                                    if (TryGetShape(wordinnerShapes, out shape))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        private bool TryGetShape(IEnumerable<InlineShapeWrapper> shapes, out InlineShapeWrapper shape)
        {
            // Returns the first matching shape in enumeration order, or null together with false.
            shape = shapes.Where(HasMatchingId).FirstOrDefault();
            return shape != null;
        }

        private bool HasMatchingId(IShapeWrapper shapeToCheck)
        {
            string shapeDisplayTag;
            // Unlike the floating wrapper, this matches on the link info tag alone and needs no
            // MELMEFENId tag.
            return shapeToCheck.TryGetTag(LinkInfo.TagName, out shapeDisplayTag)
                   && new LinkInfo(shapeDisplayTag).DestinationId == _linkId;
        }

        internal static DestinationInlineShapeWrapper GetTopLevelDestinationInlineShapeWrapperFromInlineShapeWrapper(InlineShapeWrapper inlineShape)
        {
            // Passes the inline shape's own document, so a non-null document also becomes the
            // shared fallback for every instance.
            return CreateWrapper(ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(inlineShape.GetUnsafeInlineShapeWrapper()) as InlineShape, inlineShape.Document);
        }
    }
}
