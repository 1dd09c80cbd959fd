namespace FENDALIO.OfficeWrappers.OfficeWrapperEnums
{
    // Enums shared by the Office wrappers. The wrappers cast these to and from the Office
    // (Microsoft.Office.Core) enums by number, so every value equals the Office constant; the
    // other spellings that callers use stand beside the Office name with the same value.

    public enum TriState
    {
        /// <summary>
        /// msoTrue is -1 and msoCTrue is 1; a test that only compares with True (msoTrue) treats a
        /// value of 1 as not true.
        /// </summary>
        msoTrue = -1,
        msoFalse = 0,
        msoCTrue = 1,
        msoTriStateToggle = -3,
        msoTriStateMixed = -2,
        True = msoTrue,
        False = msoFalse
    }

    /// <summary>
    /// Same numbers as TriState, but a separate type, so values move between them only by explicit
    /// cast.
    /// </summary>
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0,
        msoCTrue = 1,
        msoTriStateToggle = -3,
        msoTriStateMixed = -2
    }

    public enum AggregatedBoolResult
    {
        False = 0,
        /// <summary>
        /// True is 1 here, not -1: casting AggregatedBoolResult.True to TriState gives msoCTrue.
        /// Mixed (2) has no TriState name at all, since TriState's mixed is -2.
        /// </summary>
        True = 1,
        Mixed = 2,
        ConsistentFalse = False
    }

    public enum LineStyle
    {
        /// <summary>
        /// -2 is the Office "mixed" number in every enum of this file that has one.
        /// </summary>
        msoLineStyleMixed = -2,
        msoLineSingle = 1,
        msoLineThinThin = 2,
        msoLineThinThick = 3,
        msoLineThickThin = 4,
        msoLineThickBetweenThin = 5
    }

    public enum LineDashStyle
    {
        msoLineDashStyleMixed = -2,
        msoLineSolid = 1,
        msoLineSquareDot = 2,
        msoLineRoundDot = 3,
        msoLineDash = 4,
        msoLineDashDot = 5,
        msoLineDashDotDot = 6,
        msoLineLongDash = 7,
        msoLineLongDashDot = 8,
        msoLineLongDashDotDot = 9
    }

    public enum ShapeType
    {
        /// <summary>
        /// Every member of ExcelShapeType has the same number here (msoChart 3, msoGroup 6,
        /// msoPicture 13 and so on), so a cast between the two keeps those members.
        /// </summary>
        msoShapeTypeMixed = -2,
        msoAutoShape = 1,
        msoCallout = 2,
        msoChart = 3,
        msoComment = 4,
        msoFreeform = 5,
        msoGroup = 6,
        msoEmbeddedOLEObject = 7,
        msoFormControl = 8,
        msoLine = 9,
        msoLinkedOLEObject = 10,
        msoLinkedPicture = 11,
        msoOLEControlObject = 12,
        msoPicture = 13,
        msoPlaceholder = 14,
        msoTextEffect = 15,
        msoMedia = 16,
        msoTextBox = 17,
        msoScriptAnchor = 18,
        msoTable = 19,
        msoCanvas = 20,
        msoDiagram = 21,
        msoInk = 22,
        msoInkComment = 23,
        msoSmartArt = 24,
        msoSlicer = 25,
        msoWebVideo = 26,
        msoContentApp = 27,
        msoGraphic = 28,
        msoLinkedGraphic = 29,
        /// <summary>
        /// WordArt is the same value as msoTextEffect (15), so the two cannot be told apart.
        /// </summary>
        msoWordArt = msoTextEffect,
        AutoShape = msoAutoShape,
        Autoshape = msoAutoShape,
        Chart = msoChart,
        Freeform = msoFreeform,
        Group = msoGroup,
        Embedded_Ole_Object = msoEmbeddedOLEObject,
        Line = msoLine,
        /// <summary>
        /// Connector is an alias of msoLine (9); a shape reported as 9 may be either.
        /// </summary>
        Connector = msoLine,
        Picture = msoPicture,
        Placeholder = msoPlaceholder,
        TextBox = msoTextBox,
        ScriptAnchor = msoScriptAnchor,
        Table = msoTable,
        Canvas = msoCanvas,
        Diagram = msoDiagram,
        SmartArt = msoSmartArt,
        PPShapeTypeAutoShape = msoAutoShape,
        PPShapeTypeFreeform = msoFreeform,
        PPShapeTypeEmbeddedOLEObject = msoEmbeddedOLEObject,
        PPShapeTypeLinkedPicture = msoLinkedPicture,
        PPShapeTypePicture = msoPicture,
        PPShapeTypeTextEffect = msoTextEffect,
        PPShapeTypeTextBox = msoTextBox,
        PPShapeTypeTable = msoTable,
        PPShapeTypeSmartArt = msoSmartArt,
        ShapeTextBox = msoTextBox,
        TextBoxShape = msoTextBox
    }

    public enum AutoShapeType
    {
        msoShapeMixed = -2,
        msoShapeRectangle = 1,
        msoShapeRoundedRectangle = 5,
        msoShapeOval = 9,
        /// <summary>
        /// Gaps in the numbers are Office values this enum does not name; a cast of such a value
        /// still succeeds but has no name.
        /// </summary>
        msoShapeNotPrimitive = 138
    }

    public enum MsoFillType
    {
        msoFillMixed = -2,
        msoFillSolid = 1,
        msoFillPatterned = 2,
        msoFillGradient = 3,
        msoFillTextured = 4,
        msoFillBackground = 5,
        msoFillPicture = 6
    }

    public enum MsoThemeColorSchemeIndex
    {
        msoThemeDark1 = 1,
        msoThemeLight1 = 2,
        msoThemeDark2 = 3,
        msoThemeLight2 = 4,
        msoThemeAccent1 = 5,
        msoThemeAccent2 = 6,
        msoThemeAccent3 = 7,
        msoThemeAccent4 = 8,
        msoThemeAccent5 = 9,
        msoThemeAccent6 = 10,
        msoThemeHyperlink = 11,
        msoThemeFollowedHyperlink = 12
    }

    public enum MsoTextOrientation
    {
        msoTextOrientationMixed = -2,
        msoTextOrientationHorizontal = 1,
        msoTextOrientationUpward = 2,
        msoTextOrientationDownward = 3,
        msoTextOrientationVerticalFarEast = 4,
        msoTextOrientationVertical = 5,
        msoTextOrientationHorizontalRotatedFarEast = 6
    }

    public enum MsoHyperlinkType
    {
        msoHyperlinkRange = 0,
        msoHyperlinkShape = 1,
        msoHyperlinkInlineShape = 2
    }

    public enum MsoPresetTextEffect
    {
        msoTextEffectMixed = -2,
        /// <summary>
        /// msoTextEffect1 is 0, one below the number in its name.
        /// </summary>
        msoTextEffect1 = 0,
        msoTextEffect2 = 1,
        msoTextEffect3 = 2
    }

    public enum MsoScaleFrom
    {
        msoScaleFromTopLeft = 0,
        msoScaleFromMiddle = 1,
        msoScaleFromBottomRight = 2
    }

    public enum ZOrderCmd
    {
        msoBringToFront = 0,
        msoSendToBack = 1,
        msoBringForward = 2,
        msoSendBackward = 3,
        msoBringInFrontOfText = 4,
        msoSendBehindText = 5,
        BringToFront = msoBringToFront
    }

    public enum PPTShadowType
    {
        msoShadowMixed = -2,
        msoShadow1 = 1,
        msoShadow2 = 2,
        msoShadow3 = 3,
        Mixed = msoShadowMixed
    }

    public enum DocProperties
    {
        msoPropertyTypeNumber = 1,
        msoPropertyTypeBoolean = 2,
        msoPropertyTypeDate = 3,
        msoPropertyTypeString = 4,
        msoPropertyTypeFloat = 5,
        Number = msoPropertyTypeNumber
    }

    public enum FileDialogType
    {
        msoFileDialogOpen = 1,
        msoFileDialogSaveAs = 2,
        msoFileDialogFilePicker = 3,
        msoFileDialogFolderPicker = 4
    }

    public enum ControlType
    {
        msoControlCustom = 0,
        msoControlButton = 1,
        msoControlEdit = 2,
        msoControlDropdown = 3,
        msoControlComboBox = 4,
        /// <summary>
        /// Popup jumps to 10; 5 to 9 are unnamed here.
        /// </summary>
        msoControlPopup = 10,
        CommandControl = msoControlButton
    }

    public enum BarPosition
    {
        msoBarLeft = 0,
        msoBarTop = 1,
        msoBarRight = 2,
        msoBarBottom = 3,
        msoBarFloating = 4,
        msoBarPopup = 5,
        msoBarMenuBar = 6
    }

    public enum ButtonStyle
    {
        msoButtonAutomatic = 0,
        msoButtonIcon = 1,
        msoButtonCaption = 2,
        msoButtonIconAndCaption = 3,
        msoButtonIconAndWrapCaption = 7,
        msoButtonIconAndCaptionBelow = 11,
        msoButtonWrapCaption = 14,
        msoButtonIconAndWrapCaptionBelow = 15
    }

    public enum ComboStyle
    {
        msoComboNormal = 0,
        msoComboLabel = 1
    }

    public enum CTPDockPosition
    {
        msoCTPDockPositionLeft = 0,
        msoCTPDockPositionTop = 1,
        msoCTPDockPositionRight = 2,
        msoCTPDockPositionBottom = 3,
        msoCTPDockPositionFloating = 4
    }

    public enum CTPDocPositionRestrict
    {
        msoCTPDockPositionRestrictNone = 0,
        msoCTPDockPositionRestrictNoChange = 1,
        msoCTPDockPositionRestrictNoHorizontal = 2,
        msoCTPDockPositionRestrictNoVertical = 3
    }
}
