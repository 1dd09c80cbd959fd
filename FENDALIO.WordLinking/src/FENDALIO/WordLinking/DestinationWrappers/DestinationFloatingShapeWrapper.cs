/*
 * Wraps a floating Word shape that acts as a link destination, and recovers the shape when its COM
 * object stops answering. The constructor reads the display tag and the destination id from the
 * shape's link info tag. Every read of WrappedObject first probes the shape's Type. If the probe
 * fails with one of two specific COM error codes, either directly or inside a
 * TargetInvocationException, the wrapper searches the main document shapes and then every header
 * and footer of every section for a shape with the same destination id. It swaps that shape in
 * through ReplaceWrappedComObject, and throws ShapeDeletedException carrying the display id when
 * no shape matches.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Word;
using FENDALIO.ComWrappers;
using FENDALIO.Exceptions;
using FENDALIO.Linking;
using System.Linq;
using FENDALIO.WordWrappers;
using static FENDALIO.WordWrappers.WordEnums;


namespace FENDALIO.WordLinking.DestinationWrappers
{
    public class DestinationFloatingShapeWrapper : FloatingShapeWrapper, IDestinationShapeWrapper
    {
        private readonly string _shapeDisplayTag;
        /// <summary>
        /// Reentrancy guard for the WrappedObject getter: while it is false, reads skip the probe
        /// and return the base object directly, so reads made during the probe or the recovery
        /// search cannot start another probe.
        /// </summary>
        private bool _isWrappedObjectValidationOn;
        /// <summary>
        /// Destination id parsed from the link info tag when the wrapper is built; it is the only
        /// key HasMatchingId uses to find a replacement shape.
        /// </summary>
        private long _linkId;

        public DestinationFloatingShapeWrapper(Shape wrappedObject)
            : base(wrappedObject)
        {
            _shapeDisplayTag = GetTag("MELMEFENId");
            LinkInfo linkInfo = new LinkInfo(GetTag(LinkInfo.TagName));
            _linkId = linkInfo.DestinationId;
            // The flag stays at its default of false until here, so any WrappedObject read made by
            // the GetTag calls above skips the probe.
            _isWrappedObjectValidationOn = true;
        }

        public DestinationFloatingShapeWrapper Clone()
        {
            // Takes an extra reference on the runtime callable wrapper before handing it to the
            // new instance, which then re-reads the tags itself.
            return new DestinationFloatingShapeWrapper(ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(WrappedObject) as Shape);
        }

        public string DestinationDisplayId
        {
            get
            {
                return _shapeDisplayTag;
            }
        }

        protected override Shape WrappedObject
        {
            get
            {
                if (_isWrappedObjectValidationOn)
                {
                    _isWrappedObjectValidationOn = false;
                    // Reading Type serves only as a liveness probe and its value is discarded;
                    // only the two listed COM error codes trigger recovery, and any other COM
                    // error is rethrown.
                    try
                    {
                        //override the wrapped object with the shape that has the id in it,
                        //which gets the contained textbox from a group
                        //only do it if we don't have a valid shape first

                        //check for a valid shape
                        Microsoft.Office.Core.MsoShapeType shapeType = base.WrappedObject.Type;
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
                        // The same two error codes are accepted when the COM error arrives wrapped
                        // as the inner exception of a reflection call; anything else is rethrown
                        // unchanged.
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
                        // Restores the guard even when recovery throws, for example when
                        // GetShapeById raises ShapeDeletedException, so later reads are still
                        // validated.
                        _isWrappedObjectValidationOn = true;
                    }
                }

                // Returns the replaced object after a successful recovery, otherwise the original
                // one.
                return base.WrappedObject;
            }
        }
        private FloatingShapeWrapper GetShapeById()
        {
            FloatingShapeWrapper shape; 
            // Main document shapes are searched first, so a match in the body wins over any match
            // in a header or footer.
            if (TryGetShape(Document.Shapes, out shape))
            {
                return shape;
            }

            using (SectionsWrapper sections = Document.Sections)
            {
                foreach (SectionWrapper section in sections)
                {
                    // For each section and each header/footer index value, the header shapes are
                    // checked before the footer shapes, and the first match ends the search.
                    foreach (WordHeaderFooterIndex index in Enum.GetValues(typeof(WdHeaderFooterIndex)))
                    {
                        using (var headers = section.Headers)
                        using (var header = headers[index])
                        {
                            using (var headerShapes = header.Shapes)
                            {
                                if (TryGetShape(headerShapes, out shape))
                                {
                                    return shape;
                                }
                            }
                        }
                        using (var footers = section.Footers)
                        using (var footer = footers[index])
                        {
                            using (var footerShapes = footer.Shapes)
                            {
                                if (TryGetShape(footerShapes, out shape))
                                {
                                    return shape;
                                }
                            }
                        }
                    }
                }
            }
            // Reached only after the body and every header and footer collection have failed to
            // match.
            throw new ShapeDeletedException(DestinationDisplayId);
        }

        private bool TryGetShape(IEnumerable<FloatingShapeWrapper> shapes, out FloatingShapeWrapper shape)
        {
            // Takes the first shape in enumeration order whose tags match; shapes later in the
            // collection are not examined once a match is found.
            shape = shapes.Where(HasMatchingId).FirstOrDefault();
            return shape != null;
        }

        private bool HasMatchingId(IShapeWrapper shapeToCheck)
        {
            string shapeDisplayTag;
            // A shape needs a MELMEFENId tag and link info with the same destination id; the display
            // tag's value itself is not compared.
            return shapeToCheck.TryGetTag("MELMEFENId", out shapeDisplayTag)
                   && new LinkInfo(shapeToCheck.GetTag(LinkInfo.TagName)).DestinationId == _linkId;
        }

        public static DestinationFloatingShapeWrapper GetTopLevelDestinationFloatingShapeWrapperFromFloatingShapeWrapper(FloatingShapeWrapper wordShape)
        {
            // Unwraps the given shape, takes an extra reference on it and builds a new destination
            // wrapper, which reads its tags from the shape.
            return new DestinationFloatingShapeWrapper(ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(wordShape.GetUnsafeFloatingShapeWrapper()) as Shape);
        }
    }
}
