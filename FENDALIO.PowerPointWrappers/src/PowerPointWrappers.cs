/*
 * Wraps PowerPoint interop objects (document windows, fills, fonts, shape groups, hyperlinks,
 * chart parts and legend entries) in wrapper classes that expose typed properties and cast between
 * interop enums and the library's own enums. Each wrapper class other than EnumsWrapper is
 * obtained through a static CreateWrapper. That method first asks WrapperPoolsManager for an
 * instance of its exact type and rebinds it to the new COM object, constructing a new one only
 * when the pool gives none. Properties that return other interop objects wrap them again through
 * the matching CreateWrapper, so walking from a window to its panes or from a fill to its colors
 * yields a chain of wrappers. Collection wrappers take zero-based indexes, add one before calling
 * the one-based COM collection, and enumerate through ComWrapperEnumerator.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using MITEZA.Localization;
using Excel=Microsoft.Office.Interop.Excel;
using PPT=Microsoft.Office.Interop.PowerPoint;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Core;
using FENDALIO.ComWrappers;
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.PowerPointWrappers
{
    /// <summary>
    /// Exposes one PowerPoint document window; the view, selection and pane properties hand back
    /// wrappers rather than raw COM objects.
    /// </summary>
    public class DocumentWindowWrapper : ComWrapper<PPT.DocumentWindow>, IWindow
    {
        /// <summary>
        /// Asks the pool for a DocumentWindowWrapper and rebinds it to wrappedObject with
        /// Initialize. When GetWrapper returns null or another type, the as cast gives null, the is
        /// test fails and a new wrapper is constructed instead. Every CreateWrapper in this file
        /// follows the same pattern.
        /// </summary>
        public static DocumentWindowWrapper CreateWrapper(PPT.DocumentWindow wrappedObject)
        {
            DocumentWindowWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(DocumentWindowWrapper)) as DocumentWindowWrapper;
            if ( wrapper is DocumentWindowWrapper )
            {
                wrapper.Initialize( wrappedObject );
            }
            else
            {
                wrapper = new DocumentWindowWrapper( wrappedObject );
            }
            return wrapper;
        }
        /// <summary>
        /// Private, so instances come only through CreateWrapper, where pooled ones can be reused.
        /// </summary>
        private DocumentWindowWrapper(PPT.DocumentWindow wrappedObject) : base( wrappedObject ) 
        {
        }
        /// <summary>
        /// Each read asks ViewWrapper.CreateWrapper for a wrapper around the view the window
        /// returns at that moment.
        /// </summary>
        public ViewWrapper View
        {
            get
            {
                return ViewWrapper.CreateWrapper(WrappedObject.View);
            }
        }
        /// <summary>
        /// Cast by number in both directions: 9 read from PowerPoint comes back as ppViewNormal
        /// (9). Setting PPTViewType.Outline sends 6, the same number as ppViewOutline.
        /// </summary>
        public EnumsWrapper.PPTViewType ViewType
        {
            get { return (EnumsWrapper.PPTViewType)WrappedObject.ViewType; }
            set { WrappedObject.ViewType = (PPT.PpViewType)value; }
        }
        /// <summary>
        /// Like View, each read goes through SelectionWrapper.CreateWrapper with the window's
        /// current Selection object.
        /// </summary>
        public SelectionWrapper Selection
        {
            get
            {
                return SelectionWrapper.CreateWrapper(WrappedObject.Selection);
            }
        }
        public void Activate()
        {
            WrappedObject.Activate();
        }
        /// <summary>
        /// Only msoTrue (-1) counts as active; any other tri-state value, msoCTrue (1) included,
        /// reads as false.
        /// </summary>
        public bool Active
        {
            get
            {
                return WrappedObject.Active == Microsoft.Office.Core.MsoTriState.msoTrue;
            }
        }
        public string Caption
        {
            get { return WrappedObject.Caption; }
        }
        /// <summary>
        /// Panes and ActivePane each wrap the COM object fetched at read time.
        /// </summary>
        public PanesWrapper Panes
        {
            get { return PanesWrapper.CreateWrapper( WrappedObject.Panes ); }
        }
        public PaneWrapper ActivePane
        {
            get { return PaneWrapper.CreateWrapper( WrappedObject.ActivePane ); }
        }
        /// <summary>
        /// Converted by number like ViewType: ppWindowMaximized is 3 on both sides of the cast.
        /// </summary>
        public EnumsWrapper.PPTWindowState WindowState
        {
            get { return ( EnumsWrapper.PPTWindowState )WrappedObject.WindowState; }
            set { WrappedObject.WindowState = ( PPT.PpWindowState )value; }

        }
        /// <summary>
        /// Width and Height are read-only here; the window's size cannot be changed through this
        /// wrapper.
        /// </summary>
        public float Width
        {
            get { return WrappedObject.Width; }
        }
        public float Height
        {
            get { return WrappedObject.Height; }
        }
        /// <summary>
        /// Held only in this wrapper: it is never passed to the PowerPoint window, and nothing in
        /// this class reads it.
        /// </summary>
        public bool Focusable { get; set; }
    }
    /// <summary>
    /// Gives access to a chart's down bars, only through their format.
    /// </summary>
    public class DownBarsWrapper : ComWrapper<PPT.DownBars>
    {
        public static DownBarsWrapper CreateWrapper( PPT.DownBars wrappedObject )
        {
            DownBarsWrapper wrapper = WrapperPoolsManager.GetWrapper( typeof( DownBarsWrapper ) ) as DownBarsWrapper;
            if ( wrapper is DownBarsWrapper )
            {
                wrapper.Initialize( wrappedObject );
            }
            else
            {
                wrapper = new DownBarsWrapper( wrappedObject );
            }
            return wrapper;
        }
        private DownBarsWrapper( PPT.DownBars wrappedObject ) : base( wrappedObject ) { }
        /// <summary>
        /// Each read requests a ChartFormatWrapper around the bars' current Format object.
        /// </summary>
        public ChartFormatWrapper Format
        {
            get { return ChartFormatWrapper.CreateWrapper( WrappedObject.Format ); }
        }
    }
    /// <summary>
    /// Numeric enums that the wrapper properties cast to and from interop enums. The casts carry
    /// only the number, so each member's value has to equal its interop counterpart for the
    /// conversion to keep its meaning. Renumbering or sorting members by value would change what
    /// PowerPoint receives.
    /// </summary>
    public class EnumsWrapper
    {
        public enum ExcelAxisGroup
        {
            xlPrimary = 1,
            xlSecondary = 2,
        }
        public enum ExcelAxisType
        {
            xlCategory = 1,
            xlSeriesAxis = 3,
            xlValue = 2,
        }

        public enum ExcelCategoryType
        {
            xlAutomaticScale = -4105,
            xlCategoryScale = 2,
            xlTimeScale = 3,
        }
        public enum ExcelLegendPosition
        {
            xlLegendPositionBottom = -4107,
            xlLegendPositionCorner = 2,
            xlLegendPositionCustom = -4161,
            xlLegendPositionLeft = -4131,
            xlLegendPositionRight = -4152,
            xlLegendPositionTop = -4160,
        }
        public enum ExcelRowCol
        {
            xlColumns = 2,
            xlRows = 1,
        }
        public enum ExcelTickLabelPosition
        {
            xlTickLabelPositionHigh = -4127,
            xlTickLabelPositionLow = -4134,
            xlTickLabelPositionNextToAxis = 4,
            xlTickLabelPositionNone = -4142,
        }
        public enum MsoScaleFrom
        {
            msoScaleFromMiddle = 1,
            msoScaleFromBottomRight = 2,
            msoScaleFromTopLeft = 0,
        }
        public enum MsoShapeType
        {
            msoAutoShape = 1,
            msoCallout = 2,
            msoCanvas = 20,
            msoChart = 3,
            msoComment = 4,
            msoDiagram = 21,
            msoEmbeddedOLEObject = 7,
            msoFormControl = 8,
            msoFreeform = 5,
            msoGroup = 6,
            msoInk = 22,
            msoInkComment = 23,
            msoLine = 9,
            msoLinkedOLEObject = 10,
            msoLinkedPicture = 11,
            msoMedia = 16,
            msoOLEControlObject = 12,
            msoPicture = 13,
            msoPlaceholder = 14,
            msoScriptAnchor = 18,
            msoShapeTypeMixed = -2,
            msoSlicer = 25,
            msoSmartArt = 24,
            msoTable = 19,
            msoTextBox = 17,
            msoTextEffect = 15,
        }
        /// <summary>
        /// Holds both true forms, msoTrue (-1) and msoCTrue (1), so code that compares against one
        /// of them misses the other. HyperlinkWrapper.ShowAndReturn returns this type.
        /// </summary>
        public enum MsoTriState
        {
            msoTrue = -1,
            msoFalse = 0,
            msoCTrue = 1,
            msoTriStateMixed = -2,
            msoTriStateToggle = -3,
        }
        public enum PPTActionType
        {
            ppActionMixed = -2,
            ppActionNone = 0,
            ppActionNextSlide = 1,
            ppActionPreviousSlide = 2,
            ppActionFirstSlide = 3,
            ppActionLastSlide = 4,
            ppActionLastSlideViewed = 5,
            ppActionEndShow = 6,
            ppActionHyperlink = 7,
            ppActionRunMacro = 8,
            ppActionRunProgram = 9,
            ppActionNamedSlideShow = 10,
            ppActionOLEVerb = 11,
            ppActionPlay = 12,
        }
        public enum PPTAlertLevel
        {
            ppAlertsAll = 2,
            ppAlertsNone = 1,
        }
        /// <summary>
        /// Because alias members share a value, Enum.ToString or Enum.GetName on such a value may
        /// print either name; compare values, not names.
        /// </summary>
        public enum PPTAutoSize
        {
            ppAutoSizeMixed = -2,
            ppAutoSizeNone = 0,
            ppAutoSizeShapeToFitText = 1,
            // Other spellings of the same values, as callers name them.
            None = ppAutoSizeNone,
        }
        public enum PPTDisplayAlert
        {
            pptDisplayAlertAll = 2,
            pptDisplayAlertNone = 1,
        }
        public enum PPTMouseActivation
        {
            ppMouseClick = 1,
            ppMouseOver = 2,
        }
        public enum PPTParagraphAlignment
        {
            ppAlignCenter = 2,
            ppAlignDistribute = 5,
            ppAlignJustify = 4,
            ppAlignJustifyLow = 7,
            ppAlignLeft = 1,
            ppAlignmentMixed = -2,
            ppAlignRight = 3,
            ppAlignThaiDistribute = 6,
        }
        /// <summary>
        /// The two alias names below share 3 and 1 with ppPlaceholderCenterTitle and
        /// ppPlaceholderTitle, so a placeholder read as 3 matches both names.
        /// </summary>
        public enum PPTPlaceholderType
        {
            ppPlaceholderBitmap = 9,
            ppPlaceholderBody = 2,
            ppPlaceholderCenterTitle = 3,
            ppPlaceholderChart = 8,
            ppPlaceholderDate = 16,
            ppPlaceholderFooter = 15,
            ppPlaceholderHeader = 14,
            ppPlaceholderMediaClip = 10,
            ppPlaceholderMixed = -2,
            ppPlaceholderObject = 7,
            ppPlaceholderOrgChart = 11,
            ppPlaceholderPicture = 18,
            ppPlaceholderSlideNumber = 13,
            ppPlaceholderSubtitle = 4,
            ppPlaceholderTable = 12,
            ppPlaceholderTitle = 1,
            ppPlaceholderVerticalBody = 6,
            ppPlaceholderVerticalObject = 17,
            ppPlaceholderVerticalTitle = 5,
            // Other spellings of the same values, as callers name them.
            PlaceholderType_CenteredTitle = ppPlaceholderCenterTitle,
            PlaceholderType_Title = ppPlaceholderTitle,
        }
        public enum PPTPrintRangeType
        {
            ppPrintAll = 1,
            ppPrintCurrent = 3,
            ppPrintNamedSlideShow = 5,
            ppPrintSection = 6,
            ppPrintSelection = 2,
            ppPrintSlideRange = 4,
        }
        /// <summary>
        /// A slide-only selection read back as 1 matches ppSelectionSlides, PPTSelectionSlides and
        /// View alike; 2 matches ppSelectionShapes, ShapesRange and PPTSelectionShapes.
        /// </summary>
        public enum PPTSelectionType
        {
            ppSelectionNone = 0,
            ppSelectionShapes = 2,
            ppSelectionSlides = 1,
            ppSelectionText = 3,
            // Other spellings of the same values, as callers name them.
            None = ppSelectionNone,
            ShapesRange = ppSelectionShapes,
            Text = ppSelectionText,
            PPTSelectionNone = ppSelectionNone,
            PPTSelectionShapes = ppSelectionShapes,
            PPTSelectionSlides = ppSelectionSlides,
            PPTSelectionText = ppSelectionText,
            // The slide itself selected (no shape), as the text placeholder navigation names it.
            View = ppSelectionSlides,
        }
        public enum PPTShapeFormat
        {
            ppShapeFormatBMP = 3,
            ppShapeFormatEMF = 5,
            ppShapeFormatGIF = 0,
            ppShapeFormatJPG = 1,
            ppShapeFormatPNG = 2,
            ppShapeFormatWMF = 4,
        }
        public enum PPTSlideLayout
        {
            ppLayoutBlank = 12,
            ppLayoutChart = 8,
            ppLayoutChartAndText = 6,
            ppLayoutClipartAndText = 10,
            ppLayoutClipArtAndVerticalText = 26,
            ppLayoutComparison = 34,
            ppLayoutContentWithCaption = 35,
            ppLayoutCustom = 32,
            ppLayoutFourObjects = 24,
            ppLayoutLargeObject = 15,
            ppLayoutMediaClipAndText = 18,
            ppLayoutMixed = -2,
            ppLayoutObject = 16,
            ppLayoutObjectAndText = 14,
            ppLayoutObjectAndTwoObjects = 30,
            ppLayoutObjectOverText = 19,
            ppLayoutOrgchart = 7,
            ppLayoutPictureWithCaption = 36,
            ppLayoutSectionHeader = 33,
            ppLayoutTable = 4,
            ppLayoutText = 2,
            ppLayoutTextAndChart = 5,
            ppLayoutTextAndClipart = 9,
            ppLayoutTextAndMediaClip = 17,
            ppLayoutTextAndObject = 13,
            ppLayoutTextAndTwoObjects = 21,
            ppLayoutTextOverObject = 20,
            ppLayoutTitle = 1,
            ppLayoutTitleOnly = 11,
            ppLayoutTwoColumnText = 3,
            ppLayoutTwoObjects = 29,
            ppLayoutTwoObjectsAndObject = 31,
            ppLayoutTwoObjectsAndText = 22,
            ppLayoutTwoObjectsOverText = 23,
            ppLayoutVerticalText = 25,
            ppLayoutVerticalTitleAndText = 27,
            ppLayoutVerticalTitleAndTextOverChart = 28,
        }
        public enum PPTUpdateOption
        {
            ppUpdateOptionMixed = -2,
            ppUpdateOptionManual = 1,
            ppUpdateOptionAutomatic = 2,
        }
        /// <summary>
        /// Three of the aliases, Outline, OutlineView and PPTViewOutline, all equal 6; Normal
        /// equals 9.
        /// </summary>
        public enum PPTViewType
        {
            ppViewHandoutMaster = 4,
            ppViewMasterThumbnails = 12,
            ppViewNormal = 9,
            ppViewNotesMaster = 5,
            ppViewNotesPage = 3,
            ppViewOutline = 6,
            ppViewPrintPreview = 10,
            ppViewSlide = 1,
            ppViewSlideMaster = 2,
            ppViewSlideSorter = 7,
            ppViewThumbnails = 11,
            ppViewTitleMaster = 8,
            // Other spellings of the same values, as callers name them.
            Normal = ppViewNormal,
            Outline = ppViewOutline,
            OutlineView = ppViewOutline,
            PPTViewOutline = ppViewOutline,
            PPTViewSlideSorter = ppViewSlideSorter,
        }
        public enum PPTWindowState
        {
            ppWindowMaximized = 3,
            ppWindowMinimized = 2,
            ppWindowNormal = 1,
        }
        /// <summary>
        /// Uses the same four numbers as PPTSelectionType's base members under other names, so a
        /// cast between the two enums maps SelectionText (3) to ppSelectionText (3).
        /// </summary>
        public enum Type
        {
            SelectionNone = 0,
            SelectionShapes = 2,
            SelectionSlides = 1,
            SelectionText = 3,
        }
    }
    /// <summary>
    /// Reads and changes a shape's fill through the IFill interface; color access goes through
    /// ColorFormatWrapper.
    /// </summary>
    public class FillFormatWrapper : ComWrapper<PPT.FillFormat>, IFill
    {
        public static FillFormatWrapper CreateWrapper(PPT.FillFormat wrappedObject)
        {
            FillFormatWrapper wrapper = WrapperPoolsManager.GetWrapper( typeof( FillFormatWrapper ) ) as FillFormatWrapper;
            if ( wrapper is FillFormatWrapper )
            {
                wrapper.Initialize( wrappedObject );
            }
            else
            {
                wrapper = new FillFormatWrapper( wrappedObject );
            }
            return wrapper;
        }
        private FillFormatWrapper(PPT.FillFormat wrappedObject) : base( wrappedObject ) { }
        /// <summary>
        /// Converted by number between the library TriState and the interop MsoTriState in both
        /// directions.
        /// </summary>
        public OfficeWrapperEnums.TriState Visible
        {
            get { return ( OfficeWrapperEnums.TriState )WrappedObject.Visible; }
            set { WrappedObject.Visible = ( MsoTriState )value; }
        }
        public float Transparency
        {
            get { return WrappedObject.Transparency; }
            set { WrappedObject.Transparency = value; }
        }
        public ColorFormatWrapper ForeColor
        {
            get { return ColorFormatWrapper.CreateWrapper( WrappedObject.ForeColor ); }
            // The setter takes the COM color format out of the given wrapper with
            // GetUnsafeColorFormat and assigns it. A null value throws NullReferenceException
            // before PowerPoint is called.
            set { WrappedObject.ForeColor = value.GetUnsafeColorFormat(); }
        }

        /// <summary>
        /// Works through a temporary ColorFormatWrapper that the using block disposes once RGB has
        /// been read or written, so the caller gets a plain int and has nothing to dispose.
        /// ColorInt uses ForeColor and BackColorInt uses BackColor.
        /// </summary>
        public int ColorInt
        {
            get
            {
                using ( ColorFormatWrapper colorFormat = ColorFormatWrapper.CreateWrapper( WrappedObject.ForeColor ) )
                {
                    return colorFormat.RGB;
                }
            }
            set
            {
                using ( ColorFormatWrapper colorFormat = ColorFormatWrapper.CreateWrapper( WrappedObject.ForeColor ) )
                {
                    colorFormat.RGB = value;
                }
            }
        }
        public int BackColorInt
        {
            get
            {
                using ( ColorFormatWrapper colorFormat = ColorFormatWrapper.CreateWrapper( WrappedObject.BackColor ) )
                {
                    return colorFormat.RGB;
                }
            }
            set
            {
                using ( ColorFormatWrapper colorFormat = ColorFormatWrapper.CreateWrapper( WrappedObject.BackColor ) )
                {
                    colorFormat.RGB = value;
                }
            }
        }
        /// <summary>
        /// Solid, Background, PresetGradient and Patterned pass straight to the COM fill; the
        /// read-only properties below report the fill's state as PowerPoint returns it afterwards.
        /// </summary>
        public void Solid()
        {
            WrappedObject.Solid();
        }
        public void Background()
        {
            WrappedObject.Background();
        }

        /// <summary>
        /// Arguments pass unchanged to FillFormat.PresetGradient; any check on variant is left to
        /// PowerPoint.
        /// </summary>
        public void PresetGradient(Microsoft.Office.Core.MsoGradientStyle style, int variant, Microsoft.Office.Core.MsoPresetGradientType presetGradientType)
        {
            WrappedObject.PresetGradient(style, variant, presetGradientType);
        }
        public Microsoft.Office.Core.MsoPatternType Pattern
        {
            get { return WrappedObject.Pattern; }
        }

        public void Patterned(Microsoft.Office.Core.MsoPatternType pattern)
        {
            WrappedObject.Patterned(pattern);
        }

        /// <summary>
        /// Fill type cast by number into the library's MsoFillType; the gradient properties below
        /// return interop enums directly, without a cast.
        /// </summary>
        public OfficeWrapperEnums.MsoFillType Type
        {
            get { return ( OfficeWrapperEnums.MsoFillType )WrappedObject.Type; }
        }

        public MsoGradientStyle GradientStyle
        {
            get { return WrappedObject.GradientStyle; }
        }

        public int GradientVariant
        {
            get { return WrappedObject.GradientVariant; }
        }

        public MsoPresetGradientType PresetGradientType
        {
            get { return WrappedObject.PresetGradientType; }
        }

        public MsoGradientColorType GradientColorType
        {
            get { return WrappedObject.GradientColorType; }
        }
    }
    /// <summary>
    /// Text font wrapper. The flag properties use the interop MsoTriState itself rather than
    /// EnumsWrapper.MsoTriState, so values pass through without a cast.
    /// </summary>
    public class FontWrapper : ComWrapper<PPT.Font>
    {
        public static FontWrapper CreateWrapper(PPT.Font wrappedObject)
        {
            FontWrapper wrapper = WrapperPoolsManager.GetWrapper( typeof( FontWrapper ) ) as FontWrapper;
            if ( wrapper is FontWrapper )
            {
                wrapper.Initialize( wrappedObject );
            }
            else
            {
                wrapper = new FontWrapper( wrappedObject );
            }
            return wrapper;
        }
        private FontWrapper(PPT.Font wrappedObject) : base( wrappedObject ) { }
        /// <summary>
        /// Color has no setter; change the color through the returned ColorFormatWrapper instead.
        /// </summary>
        public ColorFormatWrapper Color
        {
            get { return ColorFormatWrapper.CreateWrapper( WrappedObject.Color ); }
        }
        public MsoTriState Bold
        {
            get { return WrappedObject.Bold; }
            set { WrappedObject.Bold = value; }
        }
        public MsoTriState Italic
        {
            get { return WrappedObject.Italic; }
            set { WrappedObject.Italic = value; }
        }
        public MsoTriState Shadow
        {
            get { return WrappedObject.Shadow; }
            set { WrappedObject.Shadow = value; }
        }
        public MsoTriState Emboss
        {
            get { return WrappedObject.Emboss; }
            set { WrappedObject.Emboss = value; }
        }
        public MsoTriState Subscript
        {
            get { return WrappedObject.Subscript; }
            set { WrappedObject.Subscript = value; }
        }
        public MsoTriState Superscript
        {
            get { return WrappedObject.Superscript; }
            set { WrappedObject.Superscript = value; }
        }
        public MsoTriState Underline
        {
            get { return WrappedObject.Underline; }
            set { WrappedObject.Underline = value; }
        }
        public string Name
        {
            get { return WrappedObject.Name; }
            set { WrappedObject.Name = value; }
        }
        public float Size
        {
            get { return WrappedObject.Size; }
            set { WrappedObject.Size = value; }
        }
    }
    /// <summary>
    /// Zero-based, enumerable view of the shapes inside a group.
    /// </summary>
    public class GroupShapesWrapper : ComWrapper<PPT.GroupShapes>, IEnumerable<ShapeWrapper>, IEnumerableComWrapper<ShapeWrapper>
    {
        public static GroupShapesWrapper CreateWrapper(PPT.GroupShapes wrappedObject)
        {
            GroupShapesWrapper wrapper = WrapperPoolsManager.GetWrapper( typeof( GroupShapesWrapper ) ) as GroupShapesWrapper;
            if ( wrapper is GroupShapesWrapper )
            {
                wrapper.Initialize( wrappedObject );
            }
            else
            {
                wrapper = new GroupShapesWrapper( wrappedObject );
            }
            return wrapper;
        }
        private GroupShapesWrapper(PPT.GroupShapes wrappedObject) : base( wrappedObject ) { }
        public int Count
        {
            get { return WrappedObject.Count; }
        }
        /// <summary>
        /// Turns a zero-based index into the one-based index the COM collection uses. With Count 3,
        /// index 0 reads WrappedObject[1] and index 2 reads WrappedObject[3], while 3 or -1 throws.
        /// With Count 0 every index throws.
        /// </summary>
        public ShapeWrapper this[int index]
        {
            get
            {
                if ( index < 0 || index > Count - 1 )
                {
                    // The message is filled with the index, the count and the localized collection
                    // name, in that order; Count is read from COM again for it.
                    throw new IndexOutOfRangeException( string.Format( ResourceStrings.IndexOutOfRangeExceptionMessage, index, this.Count, ResourceStrings.Shapes ) );
                }
                return ShapeWrapper.CreateWrapper( WrappedObject[index + 1] );
            }
        }
        public ShapeRangeWrapper Range
        {
            // Passes null as Range's index argument and wraps whatever range PowerPoint returns.
            get { return ShapeRangeWrapper.CreateWrapper( WrappedObject.Range( null ) ); }
        }

        #region IEnumerator<ShapeWrapper> Members

        /// <summary>
        /// Hands this wrapper itself to ComWrapperEnumerator, which yields ShapeWrapper items.
        /// </summary>
        public IEnumerator<ShapeWrapper> GetEnumerator()
        {
            return new ComWrapperEnumerator<ShapeWrapper>( this );
        }

        #endregion

        #region IEnumerator Members

        /// <summary>
        /// The non-generic form forwards to the generic GetEnumerator, so both kinds of foreach use
        /// the same enumerator type.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
           return GetEnumerator();
        }

        #endregion
    }

    /// <summary>
    /// Chart high-low lines, reachable through their format and border.
    /// </summary>
    public class HiLoLinesWrapper : ComWrapper<PPT.HiLoLines>
    {
        public static HiLoLinesWrapper CreateWrapper( PPT.HiLoLines wrappedObject )
        {
            HiLoLinesWrapper wrapper = WrapperPoolsManager.GetWrapper( typeof( HiLoLinesWrapper ) ) as HiLoLinesWrapper;
            if ( wrapper is HiLoLinesWrapper )
            {
                wrapper.Initialize( wrappedObject );
            }
            else
            {
                wrapper = new HiLoLinesWrapper( wrappedObject );
            }
            return wrapper;
        }
        private HiLoLinesWrapper( PPT.HiLoLines wrappedObject ) : base( wrappedObject ) { }
            /// <summary>
            /// Format and Border each request a new wrapper on every read.
            /// </summary>
            public ChartFormatWrapper Format
        {
            get { return ChartFormatWrapper.CreateWrapper( WrappedObject.Format ); }
        }
        public ChartBorderWrapper Border
        {
            get { return ChartBorderWrapper.CreateWrapper( WrappedObject.Border ); }
        }
    }
    /// <summary>
    /// Same zero-based indexing and enumeration as GroupShapesWrapper, over hyperlinks.
    /// </summary>
    public class HyperlinksWrapper : ComWrapper<PPT.Hyperlinks> ,IEnumerable<HyperlinkWrapper>, IEnumerableComWrapper<HyperlinkWrapper>
    {
        public static HyperlinksWrapper CreateWrapper(PPT.Hyperlinks wrappedObject)
        {
            HyperlinksWrapper wrapper = WrapperPoolsManager.GetWrapper( typeof( HyperlinksWrapper ) ) as HyperlinksWrapper;
            if ( wrapper is HyperlinksWrapper )
            {
                wrapper.Initialize( wrappedObject );
            }
            else
            {
                wrapper = new HyperlinksWrapper( wrappedObject );
            }
            return wrapper;
        }
        private HyperlinksWrapper(PPT.Hyperlinks wrappedObject) : base( wrappedObject ) { }
        public int Count
        {
            get { return WrappedObject.Count; }
        }
        /// <summary>
        /// For example, index 1 reads the second hyperlink, WrappedObject[2]; indexes at or past
        /// Count throw IndexOutOfRangeException.
        /// </summary>
        public HyperlinkWrapper this[int index]
        {
            get
            {
                if ( index < 0 || index > Count - 1 )
                {
                    throw new IndexOutOfRangeException( string.Format( ResourceStrings.IndexOutOfRangeExceptionMessage, index, this.Count, ResourceStrings.Hyperlinks ) );
                }
                return HyperlinkWrapper.CreateWrapper( WrappedObject[index + 1] );
            }
        }
        #region IEnumerator<HyperlinkWrapper> Members

        /// <summary>
        /// Hands this wrapper to ComWrapperEnumerator, which yields HyperlinkWrapper items.
        /// </summary>
        public IEnumerator<HyperlinkWrapper> GetEnumerator()
        {
            return new ComWrapperEnumerator<HyperlinkWrapper>( this );
        }

        #endregion

        #region IEnumerator Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
    /// <summary>
    /// Read-only view of one hyperlink: address, sub-address, display text, screen tip, type and
    /// parent.
    /// </summary>
    public class HyperlinkWrapper : ComWrapper<PPT.Hyperlink>
    {
        public static HyperlinkWrapper CreateWrapper(PPT.Hyperlink wrappedObject)
        {
            HyperlinkWrapper wrapper = WrapperPoolsManager.GetWrapper( typeof( HyperlinkWrapper ) ) as HyperlinkWrapper;
            if ( wrapper is HyperlinkWrapper )
            {
                wrapper.Initialize( wrappedObject );
            }
            else
            {
                wrapper = new HyperlinkWrapper( wrappedObject );
            }
            return wrapper;
        }
        private HyperlinkWrapper(PPT.Hyperlink wrappedObject) : base( wrappedObject ) { }
        public string Address
        {
            get { return WrappedObject.Address; }
        }
        /// <summary>
        /// The COM Parent is only wrapped when it is a PPT.ActionSetting. A hyperlink with any
        /// other kind of parent gives null, so callers have to handle null here.
        /// </summary>
        public ActionSettingWrapper Parent
        {
            get
            {
                // Parent is fetched from COM twice, once for the type test and once for the cast.
                if ( WrappedObject.Parent is PPT.ActionSetting )
                {
                    return ActionSettingWrapper.CreateWrapper( WrappedObject.Parent as PPT.ActionSetting );
                }
                else
                {
                    return null;
                }
            }
        }
        public string TextToDisplay
        {
            get { return WrappedObject.TextToDisplay; }
        }
        public string SubAddress
        {
            get { return WrappedObject.SubAddress; }
        }
        public string ScreenTip
        {
            get { return WrappedObject.ScreenTip; }
        }
        /// <summary>
        /// Both enum properties are cast by number; for example, ShowAndReturn msoTrue (-1) comes
        /// back as EnumsWrapper.MsoTriState.msoTrue.
        /// </summary>
        public OfficeWrapperEnums.MsoHyperlinkType Type
        {
            get { return ( OfficeWrapperEnums.MsoHyperlinkType )WrappedObject.Type; }
        }
        public EnumsWrapper.MsoTriState ShowAndReturn
        {
            get { return ( EnumsWrapper.MsoTriState )WrappedObject.ShowAndReturn; }
        }
    }
    /// <summary>
    /// Chart interior wrapper. Its COM properties return object and may return DBNull, which each
    /// member below handles separately.
    /// </summary>
    public class InteriorWrapper : ComWrapper<PPT.Interior> ,IInterior
    {
        public static InteriorWrapper CreateWrapper( PPT.Interior wrappedObject )
        {
            InteriorWrapper wrapper = WrapperPoolsManager.GetWrapper( typeof( InteriorWrapper ) ) as InteriorWrapper;
            if ( wrapper is InteriorWrapper )
            {
                wrapper.Initialize( wrappedObject );
            }
            else
            {
                wrapper = new InteriorWrapper( wrappedObject );
            }
            return wrapper;
        }
        private InteriorWrapper( PPT.Interior wrappedObject ) : base( wrappedObject ) { }
        /// <summary>
        /// Compares as ints against Excel's xlColorIndexNone, borrowing the Excel enum only for its
        /// number. Convert.ToInt32 throws on DBNull, which IsColorIndexNull tests for.
        /// </summary>
        public bool IsColorIndexNone()
        {
            return Convert.ToInt32( WrappedObject.ColorIndex ) == Convert.ToInt32( Microsoft.Office.Interop.Excel.XlColorIndex.xlColorIndexNone );
        }
        public bool IsColorIndexNull()
        {
            return WrappedObject.ColorIndex is DBNull;
        }

        /// <summary>
        /// DBNull reads as Color.Empty; otherwise the OLE color int is turned into a Color, so
        /// ColorTranslator.ToOle(Color.Red) is 255 and 255 reads back as red. Writing Color.Empty
        /// does nothing, so Empty cannot be used to clear the color.
        /// </summary>
        public Color Color
        {
            get
            {
                Color color = Color.Empty;
                if ( !Convert.IsDBNull( WrappedObject.Color ) )
                {
                    color = ColorTranslator.FromOle( Convert.ToInt32( WrappedObject.Color ) );
                }
                return color;
            }
            set
            {
                if ( value != Color.Empty )
                {
                    WrappedObject.Color = ColorTranslator.ToOle( value );
                }
            }
        }

        /// <summary>
        /// Any exception while reading yields null, not only DBNull, so null can mean either no
        /// single value or a failed read.
        /// </summary>
        public OfficeWrapperEnums.ExcelColorIndex? PatternColorIndex
        {
            get
            {
                try
                {
                    // The COM object is unboxed straight to the enum; a value that cannot be
                    // unboxed that way throws, and the catch turns it into null.
                    return Convert.IsDBNull( WrappedObject.PatternColorIndex ) ? null : ( OfficeWrapperEnums.ExcelColorIndex? )( OfficeWrapperEnums.ExcelColorIndex )WrappedObject.PatternColorIndex;
                }
                catch {
                    return null;
                }
            }
            // A null value is skipped rather than written. Exceptions from PowerPoint are
            // swallowed, so a failed write leaves the old value with no sign to the caller.
            set
            {
                try
                {
                    if ( value != null )
                    {
                        // A nullable with a value boxes as the plain enum, so COM receives the
                        // enum value itself, not a Nullable.
                        WrappedObject.PatternColorIndex = value;
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// Same null and error handling as PatternColorIndex, applied to the interior's own color
        /// index.
        /// </summary>
        public OfficeWrapperEnums.ExcelColorIndex? ColorIndex
        {
            get
            {
                try
                {
                    return Convert.IsDBNull( WrappedObject.ColorIndex ) ? null : ( OfficeWrapperEnums.ExcelColorIndex? )( OfficeWrapperEnums.ExcelColorIndex )WrappedObject.ColorIndex;
                }
                catch {
                    return null;
                }
            }
            set
            {
                try
                {
                    if ( value != null )
                    {
                        WrappedObject.ColorIndex = value;
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// Same conversion and Empty rule as Color, applied to the pattern color.
        /// </summary>
        public Color PatternColor
        {
            get
            {
                Color color = Color.Empty;
                if ( !Convert.IsDBNull( WrappedObject.PatternColor ) )
                {
                    color = ColorTranslator.FromOle( Convert.ToInt32( WrappedObject.PatternColor ) );
                }
                return color;
            }
            set
            {
                if ( value != Color.Empty )
                {
                    WrappedObject.PatternColor = ColorTranslator.ToOle( value );
                }
            }
        }
        /// <summary>
        /// Passed through as a raw object: null stands for DBNull or a failed read, writing null is
        /// skipped, and write errors are swallowed.
        /// </summary>
        public object InvertIfNegative
        {
            get
            {
                try
                {
                    return Convert.IsDBNull( WrappedObject.InvertIfNegative ) ? null : WrappedObject.InvertIfNegative;
                }
                catch {
                    return null;
                }
            }
            set
            {
                try
                {
                    if ( value != null )
                    {
                        WrappedObject.InvertIfNegative = value;
                    }
                }
                catch { }
            }
        }
    }
    /// <summary>
    /// Only Count is exposed; entries cannot be indexed or enumerated through this wrapper.
    /// </summary>
    public class LegendEntriesWrapper : ComWrapper<PPT.LegendEntries> ,ILegendEntries
    {
        public static LegendEntriesWrapper CreateWrapper(PPT.LegendEntries wrappedObject)
        {
            LegendEntriesWrapper wrapper = WrapperPoolsManager.GetWrapper( typeof( LegendEntriesWrapper ) ) as LegendEntriesWrapper;
            if ( wrapper is LegendEntriesWrapper )
            {
                wrapper.Initialize( wrappedObject );
            }
            else
            {
                wrapper = new LegendEntriesWrapper( wrappedObject );
            }
            return wrapper;
        }
        private LegendEntriesWrapper(PPT.LegendEntries wrappedObject) : base( wrappedObject ) { }
        /// <summary>
        /// The COM count is widened to long to match ILegendEntries.
        /// </summary>
        public long Count
        {
            get { return WrappedObject.Count; }
        }
    }
    /// <summary>
    /// One legend entry; Font and Format come back through the IFont and IChartFormat interfaces
    /// rather than concrete types.
    /// </summary>
    public class LegendEntryWrapper : ComWrapper<PPT.LegendEntry> ,ILegendEntry
    {
        public static LegendEntryWrapper CreateWrapper(PPT.LegendEntry wrappedObject)
        {
            LegendEntryWrapper wrapper = WrapperPoolsManager.GetWrapper( typeof( LegendEntryWrapper ) ) as LegendEntryWrapper;
            if ( wrapper is LegendEntryWrapper )
            {
                wrapper.Initialize( wrappedObject );
            }
            else
            {
                wrapper = new LegendEntryWrapper( wrappedObject );
            }
            return wrapper;
        }
        private LegendEntryWrapper(PPT.LegendEntry wrappedObject) : base( wrappedObject ) { }
        /// <summary>
        /// Deletes the entry through COM; the wrapper itself is not returned to any pool here.
        /// </summary>
        public void Delete()
        {
            WrappedObject.Delete();
        }
        /// <summary>
        /// Wraps the entry's font as a ChartFontWrapper and hands it out as IFont.
        /// </summary>
        public IFont Font 
        {
            get { return ChartFontWrapper.CreateWrapper( WrappedObject.Font ); }
        }
        public IChartFormat Format
        {
            get { return ChartFormatWrapper.CreateWrapper( WrappedObject.Format ); }
        }
    }
}
