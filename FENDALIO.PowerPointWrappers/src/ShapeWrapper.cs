/*
 * Wraps one PowerPoint interop Shape and exposes its geometry, formatting, placeholder, chart and
 * tag members, mostly by forwarding to the COM object and converting enums by their numeric value.
 * Instances come from CreateWrapper, which reuses a pooled wrapper from WrapperPoolsManager when
 * one is available. Most sub-object properties (Tags, Table, Fill, TextFrame, PlaceholderFormat
 * and so on) return a fresh wrapper on every read, which code in this file releases with using.
 * Derived queries such as IsEmptyPlaceholder and CanRotate chain several of these reads, and each
 * tag method opens and closes its own TagsWrapper around a single call.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using FENDALIO.OfficeWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using ComWrappers = FENDALIO.ComWrappers;
using FENDALIO.Logging;
using PowerPointWrapperEnums = FENDALIO.PowerPointWrappers.EnumsWrapper;
using MITEZA.PowerPointWrappers;
using MITEZA.Utilities.Common;

namespace FENDALIO.PowerPointWrappers
{
    /// <summary>
    /// Generic implementation for a PowerPoint shape. Typical shapes include
    /// text boxes (Client Signoff Date, page number, etc.), picture containers (diagrams,
    /// with the actual object inside as a child), etc.
    /// </summary>
    public class ShapeWrapper : ComWrappers::ComWrapper<Microsoft.Office.Interop.PowerPoint.Shape>,
                                IShape<ChartWrapper>, ITags
    {
        /// <summary>
        /// Returns a pooled wrapper pointed at the given shape when the pool has one, otherwise a
        /// newly constructed wrapper.
        /// </summary>
        public static ShapeWrapper CreateWrapper(Microsoft.Office.Interop.PowerPoint.Shape wrappedObject)
        {
            // GetWrapper gives null when no pooled ShapeWrapper is free, and the as cast also
            // turns a non-ShapeWrapper result into null, so both cases fall to the constructor.
            ShapeWrapper shapeWrapper = ComWrappers::WrapperPoolsManager.GetWrapper(typeof(ShapeWrapper)) as ShapeWrapper;

            if (shapeWrapper != null)
            {
                // A reused wrapper must be re-pointed with Initialize before it is returned, or it
                // would still refer to whatever shape it wrapped before pooling.
                shapeWrapper.Initialize(wrappedObject);
            }
            else
            {
                shapeWrapper = new ShapeWrapper(wrappedObject);
            }

            return shapeWrapper;
        }

        /// <summary>
        /// Protected rather than private, so derived shape wrappers can chain to it; outside code
        /// goes through CreateWrapper.
        /// </summary>
        protected ShapeWrapper(Microsoft.Office.Interop.PowerPoint.Shape wrappedObject) : base(wrappedObject)
        {
        }

        /// <summary>
        /// Hands out the raw COM shape with no reference-count change, unlike Clone, so the caller
        /// must not use it after this wrapper is disposed or re-pooled.
        /// </summary>
        public Microsoft.Office.Interop.PowerPoint.Shape GetUnsafeShape()
        {
            return WrappedObject;
        }

        /// <summary>
        /// Adds nothing to the base disposal; sub-object wrappers handed out by the properties are
        /// not tracked here and must be disposed by their callers.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }

        public TagsWrapper Tags
        {
            // Every read creates a new TagsWrapper over the shape's Tags collection, so repeated
            // reads produce separate wrappers.
            get { return TagsWrapper.CreateWrapper(WrappedObject.Tags); }
        }

        public int ZOrderPosition //note that ZOrderPosition property itself is 1-based
        {
            get
            {
                return WrappedObject.ZOrderPosition;
            }
        }

        public float Height
        {
            get
            {
                return WrappedObject.Height;
            }
            set
            {
                WrappedObject.Height = value;
            }
        }

        public float HeightInInches
        {
            get
            {
                // Converts points to inches by dividing by DistanceConverter.PointsPerInch; the
                // setter multiplies back, so writing and then reading round-trips up to float
                // rounding.
                return WrappedObject.Height / DistanceConverter.PointsPerInch;
            }
            set
            {
                WrappedObject.Height = value * DistanceConverter.PointsPerInch;
            }
        }
        
        public float Width
        {
            get
            {
                return WrappedObject.Width;
            }
            set
            {
                WrappedObject.Width = value;
            }
        }

        public float WidthInInches
        {
            get
            {
                return WrappedObject.Width / DistanceConverter.PointsPerInch;
            }
            set
            {
                WrappedObject.Width = value * DistanceConverter.PointsPerInch;
            }
        }

        public float Top
        {
            get
            {
                return WrappedObject.Top;
            }
            set
            {
                WrappedObject.Top = value;
            }
        }

        public float TopInInches
        {
            get
            {
                return WrappedObject.Top / DistanceConverter.PointsPerInch;
            }
            set
            {
                WrappedObject.Top = value * DistanceConverter.PointsPerInch;
            }
        }

        public float Left
        {
            get
            {
                return WrappedObject.Left;
            }
            set
            {
                WrappedObject.Left = value;
            }
        }

        public float Right
        {
            get
            {
                // Derived, read-only edge: for Left 100 and Width 50 this returns 150.
                return (WrappedObject.Left + WrappedObject.Width);
            }
        }

        public float Bottom
        {
            get
            {
                // Derived, read-only edge: for Top 40 and Height 60 this returns 100.
                return ((WrappedObject.Top + WrappedObject.Height));
            }
        }

        public float LeftInInches
        {
            get
            {
                return WrappedObject.Left / DistanceConverter.PointsPerInch;
            }
            set
            {
                WrappedObject.Left = value * DistanceConverter.PointsPerInch;
            }
        }

        /// <summary>
        /// Indicates whether this shape is a child of a group or not --- if it is (value == msoTriStateTrue), then it is a shape of a group
        /// </summary>
        public PowerPointWrapperEnums.MsoTriState Child
        {
            // Casts the Office MsoTriState to the wrapper enum by numeric value, so the two enums
            // must keep matching values.
            get { return (EnumsWrapper.MsoTriState)WrappedObject.Child; }
        }

        public string AlternativeText
        {
            get { return WrappedObject.AlternativeText; }
            set { WrappedObject.AlternativeText = value; }
        }

        public bool HasTable
        {
            // Only -1 (msoTrue) counts as true; any other tri-state value, including msoCTrue (1),
            // reads as false.
            get { return ((int)WrappedObject.HasTable == -1); }
        }

        public bool HasChart
        {
            get { return ((int)WrappedObject.HasChart == -1); }
        }

        public TableWrapper Table
        {
            get { return TableWrapper.CreateWrapper(WrappedObject.Table); }
        }

        public OLEFormatWrapper OLEFormat
        {
            get { return OLEFormatWrapper.CreateWrapper(WrappedObject.OLEFormat); }
        }

        public PictureFormatWrapper PictureFormat
        {
            get { return PictureFormatWrapper.CreateWrapper(WrappedObject.PictureFormat); }
        }

        public FillFormatWrapper Fill
        {
            get { return FillFormatWrapper.CreateWrapper(WrappedObject.Fill); }
        }

        public GroupShapesWrapper GroupItems
        {
            get { return GroupShapesWrapper.CreateWrapper(WrappedObject.GroupItems); }
        }

        public LineFormatWrapper Line
        {
            get { return LineFormatWrapper.CreateWrapper(WrappedObject.Line); }
        }

        public TextFrameWrapper TextFrame
        {
            get { return TextFrameWrapper.CreateWrapper(WrappedObject.TextFrame); }
        }

        public TextFrame2Wrapper TextFrame2
        {
            get { return TextFrame2Wrapper.CreateWrapper(WrappedObject.TextFrame2); }
        }

        public LinkFormatWrapper LinkFormat
        {
            get { return LinkFormatWrapper.CreateWrapper(WrappedObject.LinkFormat); }
        }

        /// <summary>
        /// Chart property that refers to workbook currently linked to chart
        /// </summary>
        public ChartWrapper Chart
        {
            get 
            {
                // Checks HasChart first and returns null when there is no chart, so callers must
                // null-check instead of catching an exception.
                if ((int)WrappedObject.HasChart == -1)
                {
                    return ChartWrapper.CreateWrapper(WrappedObject.Chart);
                }
                return null;
            }
        }

        /// <summary>
        /// Throws an InvalidOperationException if this shape is not a placeholder.
        /// </summary>
        public PlaceholderFormatWrapper PlaceholderFormat
        {
            get
            {
                // Reads Type on every access; non-placeholder shapes throw before
                // PlaceholderFormat is touched on the COM object.
                if (Type == OfficeWrapperEnums.ShapeType.Placeholder)
                {
                    return PlaceholderFormatWrapper.CreateWrapper(WrappedObject.PlaceholderFormat);
                }
                else
                {
                    throw new InvalidOperationException("This shape is not a placeholder.");
                }
            }
        }

        /// <summary>
        /// Throws an InvalidOperationException if this shape is not a placeholder.
        /// </summary>
        public PowerPointWrapperEnums.PPTPlaceholderType PlaceholderType
        {
            get
            {
                // The temporary PlaceholderFormatWrapper is disposed as soon as its Type is read;
                // non-placeholders propagate the InvalidOperationException from PlaceholderFormat.
                using (PlaceholderFormatWrapper placeholderFormat = PlaceholderFormat)
                {
                    return placeholderFormat.Type;
                }
            }
        }

        public bool HasTextFrame
        {
            // Compares the Office tri-state directly with msoTrue, so only -1 yields true.
            get { return WrappedObject.HasTextFrame == MsoTriState.msoTrue; }
        }


        /// <summary>
        /// Application Reference
        /// </summary>
        public ApplicationWrapper Application
        {
            // The COM Application is typed as a general object on Shape, hence the explicit cast
            // to the PowerPoint Application before wrapping.
            get { return ApplicationWrapper.CreateWrapper((Microsoft.Office.Interop.PowerPoint.Application)WrappedObject.Application); }
        }

        /// <summary>
        /// HasSmartArt Property
        /// </summary>
        public bool HasSmartArt
        {
            get
            {
                // The Application wrapper is created and immediately disposed around the read, as
                // the inline comment says; the read itself does not use it.
                using (Application) //ensure we use the application so it is disposed
                {
                    return WrappedObject.HasSmartArt == MsoTriState.msoTrue;
                }
            }
        }

        /// <summary>
        /// Shape Id
        /// </summary>
        public int Id
        {
            get
            {
                return WrappedObject.Id;
            }
        }

        /// <summary>
        /// Indicates whether shape is valid or not.
        /// </summary>
        public bool IsValid
        {
            get
            {
                try
                {
                    // Reading Id is only a probe: a shape that has been deleted or detached throws
                    // a COMException here.
                    int shapeId = this.Id;
                    
                }
                catch (COMException cexc)
                {
                    uint uintErrorCode = (uint)cexc.ErrorCode;
                    // The HRESULT is compared as unsigned so the hex constants match; either of
                    // these two codes means the shape is no longer usable and yields false.
                    if ( uintErrorCode == 0x80004005u ||
                         uintErrorCode == 0x80048010u)
                    {
                        return false;
                    }

                    // Any other COMException is logged and then falls through to true; exceptions
                    // that are not COMExceptions propagate to the caller.
                    Logger.Default.Error(cexc); //unknown/unexpected exception
                }

                return true;
            }
        }

        public OfficeWrapperEnums.ShapeType Type
        {
            get
            {
                // Casts the Office shape type to the wrapper enum by numeric value.
                return (OfficeWrapperEnums.ShapeType)WrappedObject.Type;
            }
        }

        /// <summary>
        /// type of autoshape
        /// </summary>
        public OfficeWrapperEnums.AutoShapeType AutoShapeType
        {
            get
            {
                // try-catch used because if the shape is not an 
                // autoshape PowerPoint will raise a COMException 
                try
                {
                    // Any exception here, not just COMException, is replaced by an
                    // InvalidOperationException, and the original is not kept as the inner
                    // exception.
                    return (OfficeWrapperEnums.AutoShapeType)WrappedObject.AutoShapeType;
                }
                catch(Exception)
                {
                    throw new InvalidOperationException("Cannot call AutoShapeType. This shape is not an autoshape");
                }
            }
        }

        /// <summary>
        /// Shape Name
        /// </summary>
        public string Name
        {
            get
            {
                return WrappedObject.Name;
            }
            set
            {
                WrappedObject.Name = value;
            }
        }

        public float Rotation
        {
            get
            {
                return WrappedObject.Rotation;
            }
            set
            {
                WrappedObject.Rotation = value;
            }
        }

        /// <summary>
        /// Check if shape is rotable or not.
        /// </summary>
        public bool CanRotate
        {
            get
            {
                // Type is read once up front and reused by the later checks, so it costs one COM
                // call however many checks run.
                OfficeWrapperEnums.ShapeType shapeType = Type;

                // Checks run in order and the first match decides; a locked aspect ratio returns
                // false before the shape type is examined.
                if (WrappedObject.LockAspectRatio == MsoTriState.msoTrue)
                {
                    return false;
                }

                // These four shape types are never reported as rotatable, regardless of their
                // other properties.
                if (shapeType == OfficeWrapperEnums.ShapeType.Connector ||
                    shapeType == OfficeWrapperEnums.ShapeType.Freeform ||
                    shapeType == OfficeWrapperEnums.ShapeType.Line ||
                    shapeType == OfficeWrapperEnums.ShapeType.ScriptAnchor)
                {
                    return false;
                }

                // A placeholder is refused only when it holds a table, chart or SmartArt; an empty
                // or text placeholder passes on to the next check.
                if (shapeType == OfficeWrapperEnums.ShapeType.Placeholder &&
                    (HasTable || HasChart || HasSmartArt)) 
                {
                    return false;
                }

                // The ProgID prefix test ignores case, so any embedded OLE object whose ProgID
                // begins with excel.chart in any casing is refused.
                if (shapeType == OfficeWrapperEnums.ShapeType.Embedded_Ole_Object && 
                    WrappedObject.OLEFormat.ProgID.StartsWith("excel.chart", StringComparison.InvariantCultureIgnoreCase))
                {
                    return false;
                }

                return true;
            }
        }

        public PowerPointWrapperEnums.MsoTriState LockAspectRatio
        {
            get
            {
                return (EnumsWrapper.MsoTriState)WrappedObject.LockAspectRatio;
            }
            set
            {
                WrappedObject.LockAspectRatio = (Microsoft.Office.Core.MsoTriState)value;
            }
        }

        /// <summary>
        /// Compares this shape wrapper against another ShapeWrapper object
        /// </summary>
        /// <param name="sh"></param>
        /// <returns></returns>
        public bool IsEqual(ShapeWrapper sh)
        {
            // Compares the two interop references with ==, so it is true only when both wrappers
            // hold the same object reference; a null argument throws NullReferenceException.
            return WrappedObject == sh.WrappedObject;
        }

        public bool IsPlaceholder()
        {
            return (Type == OfficeWrapperEnums.ShapeType.Placeholder);
        }

        /// <summary>
        /// Returns a bool indicating if this shape is an empty placeholder. Returns false if this shape
        /// is not a placeholder.
        /// </summary>
        public bool IsEmptyPlaceholder()
        {
            // Defaults to false, which is what non-placeholder shapes return since the outer if is
            // skipped.
            bool bIsEmptyPlaceholder = false;

            if (Type == OfficeWrapperEnums.ShapeType.Placeholder)
            {
                // PlaceholderType is read through a fresh PlaceholderFormatWrapper on each call,
                // so this branch and the next may each make their own COM round trip.
                if (PlaceholderType == PowerPointWrapperEnums.PPTPlaceholderType.ppPlaceholderObject)
                {
                    // An object placeholder that already holds a chart, SmartArt or table is never
                    // empty, regardless of its text.
                    if (HasChart || HasSmartArt || HasTable)
                    {
                        bIsEmptyPlaceholder = false;
                    }
                    else
                    {
                        // Without a text frame an object placeholder counts as not empty; with
                        // one, it is empty only if TextFrameIsEmpty is true.
                        bIsEmptyPlaceholder = (HasTextFrame && TextFrameIsEmpty());
                    }
                }
                // WORKAROUND FOR A POWERPOINT BUG WHICH CAUSES THE ASSERT IPICTUREFORMAT TO FAIL
                else if (PlaceholderType == PowerPointWrapperEnums.PPTPlaceholderType.ppPlaceholderPicture)
                {
                    // Picture placeholders start as not empty and only become empty when reading
                    // the picture format throws ArgumentException.
                    try
                    {
                        using (PictureFormatWrapper pictureFormat = PictureFormat)
                        {
                            // The discard exists only to force the ColorType read; its value is
                            // not used.
                            _ = pictureFormat.ColorType;
                        }
                    }
                    catch (System.ArgumentException) { bIsEmptyPlaceholder = true; /*the PictureFormat property is actually of type PicturePlaceholder*/ }
                }
                else
                {
                    // Other placeholder types count as empty when they have no text frame at all,
                    // or a text frame with empty text.
                    bIsEmptyPlaceholder = !HasTextFrame || (HasTextFrame && TextFrameIsEmpty());
                }
            }

            return bIsEmptyPlaceholder;
        }
        

        public bool TextFrameIsEmpty()
        {
            // Both the TextFrame and TextRange wrappers are disposed in reverse order when the
            // using blocks end.
            using (TextFrameWrapper tf = TextFrame)
            using (TextRangeWrapper tr = tf.TextRange)
            {
                // Null or zero-length text counts as empty; whitespace-only text such as a single
                // space does not.
                return string.IsNullOrEmpty(tr.Text);
            }
        }

        /// <summary>
        /// Puts the shape in front of or behind other shapes.
        /// </summary>
        public void ZOrder(OfficeWrapperEnums.ZOrderCmd zOrderCmd)
        {
            // Casts the wrapper enum to the Office MsoZOrderCmd by numeric value, so the two enums
            // must keep matching values.
            WrappedObject.ZOrder((Microsoft.Office.Core.MsoZOrderCmd)zOrderCmd);
        }

        /// <summary>
        /// Parent Slide
        /// </summary>
        public object Parent
        {
            // Returns the raw COM parent without wrapping or releasing it, so the caller owns that
            // reference.
            get { return WrappedObject.Parent; }
        }

        /// <summary>
        /// Parent slide
        /// </summary>
        public SlideWrapper ParentSlide
        {
            get
            {
                // When the parent is not a Slide, the as cast yields null and that null is what
                // gets passed to SlideWrapper.CreateWrapper.
                return SlideWrapper.CreateWrapper(WrappedObject.Parent as Microsoft.Office.Interop.PowerPoint.Slide);
            }
        }



        /// <summary>
        /// Select
        /// </summary>
        public void Select()
        {
            // Passes msoCTrue as the replace flag, so this shape replaces the current selection
            // instead of being added to it.
            WrappedObject.Select(MsoTriState.msoCTrue);
        }

        /// <summary>
        /// Select with replace
        /// </summary>
        public void Select(OfficeWrapperEnums.TriState replace)
        {
            WrappedObject.Select((Microsoft.Office.Core.MsoTriState)replace);
        }

        /// <summary>
        /// Copy
        /// </summary>
        public void Copy()
        {
            WrappedObject.Copy();
        }

        /// <summary>
        /// Cut
        /// </summary>
        public void Cut()
        {
            WrappedObject.Cut();
        }

        /// <summary>
        /// Delete
        /// </summary>
        public void Delete()
        {
            WrappedObject.Delete();
        }

        /// <summary>
        /// Visibility in slide
        /// </summary>
        public OfficeWrapperEnums.TriState Visible
        {
            get
            {
                return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState)WrappedObject.Visible;
            }
            set
            {
                WrappedObject.Visible = (Microsoft.Office.Core.MsoTriState)value;
            }
        }

        /// <summary>
        /// Clone a shape
        /// </summary>
        /// <returns>the cloned shape.</returns>
        public ShapeWrapper Clone()
        {
            // A wrapper whose COM object is already null clones to null rather than throwing.
            if (WrappedObject == null)
            {
                return null;
            }

            Microsoft.Office.Interop.PowerPoint.Shape shape = WrappedObject;

            // The new wrapper is constructed directly instead of taken from the pool, over the
            // result of IncrementRuntimeCallableWrapperReferenceCount, so the clone gets its own
            // reference-count increment on the same shape.
            return new ShapeWrapper((Microsoft.Office.Interop.PowerPoint.Shape)ComWrappers::ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(shape));
        }

        /// <summary>
        /// TryGetTag
        /// </summary>
        public bool TryGetTag(string tagName, out string tagValue)
        {
            // Each tag method opens a TagsWrapper for one call and disposes it right after, so no
            // tag state is cached on the shape wrapper.
            using (TagsWrapper tags = Tags)
            {
                return tags.TryGetTag(tagName, out tagValue);
            }
        }

        /// <summary>
        /// GetTag
        /// </summary>
        /// <param name="tagName"></param>
        /// <returns></returns>
        public string GetTag(string tagName)
        {
            using (TagsWrapper tags = Tags)
            {
                return tags.GetTag(tagName);
            }
        }

        /// <summary>
        /// SetTag
        /// </summary>
        /// <param name="tagName"></param>
        /// <param name="tagValue"></param>
        public void SetTag(string tagName, string tagValue)
        {
            using (TagsWrapper tags = Tags)
            {
                tags.SetTag(tagName, tagValue);
            }
        }

        /// <summary>
        /// GetTagCount
        /// </summary>
        /// <returns></returns>
        public int GetTagCount()
        {
            using (TagsWrapper tags = Tags)
            {
                // Count comes from the freshly opened TagsWrapper, which is disposed once the
                // value is read.
                return tags.Count;
            }
        }

        /// <summary>
        /// ContainsTag
        /// </summary>
        /// <param name="tagName"></param>
        /// <returns></returns>
        public bool ContainsTag(string tagName)
        {
            using (TagsWrapper tags = Tags)
            {
                return tags.ContainsTag(tagName);
            }
        }

        public void DeleteTag(string tagName)
        {
            using (TagsWrapper tags = Tags)
            {
                tags.DeleteTag(tagName);
            }
        }

        /// <summary>
        /// Scales the height of the shape by the given factor.
        /// </summary>
        public void ScaleHeight(float factor, PowerPointWrapperEnums.MsoTriState relativeToOriginalSize, PowerPointWrapperEnums.MsoScaleFrom scalePosition)
        {
            // Both enum arguments are cast to their Office counterparts by numeric value;
            // ScaleWidth below follows the same pattern.
            WrappedObject.ScaleHeight(factor, (Microsoft.Office.Core.MsoTriState)relativeToOriginalSize, (Microsoft.Office.Core.MsoScaleFrom)scalePosition);
        }

        /// <summary>
        /// Scales the width of the shape by the given factor.
        /// </summary>
        public void ScaleWidth(float factor, PowerPointWrapperEnums.MsoTriState relativeToOriginalSize, PowerPointWrapperEnums.MsoScaleFrom scalePosition)
        {
            WrappedObject.ScaleWidth(factor, (Microsoft.Office.Core.MsoTriState)relativeToOriginalSize, (Microsoft.Office.Core.MsoScaleFrom)scalePosition);
        }


        /// <summary>
        /// PickUp stores this shape's formatting so that a later Apply on another shape copies it;
        /// the two calls only make sense in that order.
        /// </summary>
        public void PickUp()
        {
            WrappedObject.PickUp();
        }

        public void UnGroup()
        {
            WrappedObject.Ungroup();
        }

        public void Apply()
        {
            WrappedObject.Apply();
        }

        public MITEZA.PowerPointWrappers.ShadowWrapper Shadow
        {
            // Shadow is wrapped by the MITEZA ShadowWrapper rather than a type from this
            // namespace; each read returns a new wrapper.
            get { return MITEZA.PowerPointWrappers.ShadowWrapper.CreateWrapper(WrappedObject.Shadow); }
        }
    }
}
