namespace LanbeLio.OfficeFormula.UI.Windows.Forms.Toolbar
{
    /// <summary>
    /// Enumeration <c>ToolbarBitmap</c> denotes all the required images that 
    /// needs to be cut from ToolbarControl16X16 bitmap resource.
    /// </summary>
    public enum ToolbarBitmap 
    {
        /// <summary>Enumeration <c>LogoBanner</c> Row:0 Col:0</summary>
        LogoBanner, 
        /// <summary>Enumeration <c>ScreenCriteriaClose</c> Row:0 Col:1</summary>
        ScreenCriteriaClose, 
        /// <summary>Enumeration <c>Banner</c> Row:0 Col:2</summary>
        Banner, 
        /// <summary>Enumeration <c>RedBand</c> Row:0 Col:3</summary>
        RedBand, 
        /// <summary>Enumeration <c>AnnotateChart</c> Row:0 Col:4</summary>
        AnnotateChart, 
        /// <summary>Enumeration <c>EditChart</c> Row:0 Col:5</summary>
        EditChart, 
        /// <summary>Enumeration <c>UpdateChart</c> Row:0 Col:6</summary>
        UpdateChart, 
        /// <summary>Enumeration <c>RibbonSettings</c> Row:0 Col:7</summary>
        RibbonSettings, 
        /// <summary>Enumeration <c>RibbonBinocs</c> Row:0 Col:8</summary>
        RibbonBinocs, 
        /// <summary>Enumeration <c>RibbonAudit</c> Row:0 Col:9</summary>
        RibbonAudit, 
        /// <summary>Enumeration <c>RibbonEnabled</c> Row:0 Col:10</summary>
        RibbonEnabled, 
        /// <summary>Enumeration <c>RibbonDisabled</c> Row:0 Col:11</summary>
        RibbonDisabled, 
        /// <summary>Enumeration <c>RibbonFromMenuEnabled</c> Row:0 Col:12</summary>
        RibbonFromMenuEnabled, 
        /// <summary>Enumeration <c>DoubleLine</c> Row:12 Col:1</summary>
        DoubleLine = 13, 
        /// <summary>Enumeration <c>DashedLine</c> Row:12 Col:2</summary>
        DashedLine = 14, 
        /// <summary>Enumeration <c>DashDot</c> Row:13 Col:0</summary>
        DashDot = 15, 
        /// <summary>Enumeration <c>DashDotDot</c> Row:13 Col:1</summary>
        DashDotDot = 16, 
        /// <summary>Enumeration <c>SlantedDash</c> Row:13 Col:2</summary>
        SlantedDash = 17, 
        /// <summary>Enumeration <c>ThinLine</c> Row:13 Col:3</summary>
        ThinLine = 18, 
        /// <summary>Enumeration <c>DottedLine</c> Row:13 Col:4</summary>
        DottedLine = 19, 
        /// <summary>Enumeration <c>DashDotThick</c> Row:13 Col:5</summary>
        DashDotThick = 20, 
        /// <summary>Enumeration <c>DashThick</c> Row:13 Col:6</summary>
        DashThick = 21, 
        /// <summary>Enumeration <c>DashDotDotThick</c> Row:13 Col:7</summary>
        DashDotDotThick = 22, 
        /// <summary>Enumeration <c>MediumLine</c> Row:14 Col:0</summary>
        MediumLine = 23, 
        /// <summary>Enumeration <c>ThickLine</c> Row:14 Col:1</summary>
        ThickLine = 24, 
        /// <summary>Enumeration <c>HairLine</c> Row:14 Col:2</summary>
        HairLine = 25, 
        /// <summary>Enumeration <c>PowerPointAboutLogo2003</c> Row:16 Col:1</summary>
        PowerPointAboutLogo2003 = 26, 
        /// <summary>Enumeration <c>PowerPointAboutLogo2007</c> Row:16 Col:2</summary>
        PowerPointAboutLogo2007 = 27, 
        /// <summary>Enumeration <c>ExcelAboutLogo2003</c> Row:16 Col:3</summary>
        ExcelAboutLogo2003 = 28, 
        /// <summary>Enumeration <c>ExcelAboutLogo2007</c> Row:17 Col:0</summary>
        ExcelAboutLogo2007 = 29, 
        /// <summary>Enumeration <c>WordAboutLogo2003</c> Row:17 Col:1</summary>
        WordAboutLogo2003 = 30, 
        /// <summary>Enumeration <c>WordAboutLogo2007</c> Row:17 Col:2</summary>
        WordAboutLogo2007 = 31, 
        /// <summary>Enumeration <c>Settings</c> Row:2 Col:0</summary>
        Settings = 32, 
        /// <summary>Enumeration <c>SettingsSmall</c> Row:2 Col:1</summary>
        SettingsSmall = 33, 
        /// <summary>Enumeration <c>HelpSmall</c> Row:2 Col:2</summary>
        HelpSmall = 34, 
        /// <summary>Enumeration <c>About</c> Row:2 Col:3</summary>
        About = 35, 
        /// <summary>Enumeration <c>CheckForNewVersion</c> Row:2 Col:4</summary>
        CheckForNewVersion = 36, 
        /// <summary>Enumeration <c>FormulaBuilder</c> Row:2  Col:5</summary>
        FormulaBuilder = 37, 
        /// <summary>Enumeration <c>Screening</c> Row:2 Col:6</summary>
        Screening = 38, 
        /// <summary>Enumeration <c>ScreeningSmall</c> Row:2 Col:7</summary>
        ScreeningSmall = 39, 
        /// <summary>Enumeration <c>Refresh</c> Row:4 Col:0</summary>
        Refresh = 40, 
        /// <summary>Enumeration <c>GetUpdatedTemplates</c> Row:4 Col:1</summary>
        GetUpdatedTemplates = 41, 
        /// <summary>Enumeration <c>QuickKeysManagerSmall</c> Row:4 Col:2</summary>
        QuickKeysManagerSmall = 42, 
        /// <summary>Enumeration <c>CyclesEditor</c> Row:4 Col:3</summary>
        CyclesEditor = 43, 
        /// <summary>Enumeration <c>StylesEditor</c> Row:4 Col:4</summary>
        StylesEditor = 44, 
        /// <summary>Enumeration <c>QuickKeysSettings</c> Row:4 Col:5</summary>
        QuickKeysSettings = 45, 
        /// <summary>Enumeration <c>Auditing</c> Row:4 Col:6</summary>
        Auditing = 46, 
        /// <summary>Enumeration <c>Navigation</c> Row:4 Col:7</summary>
        Navigation = 47, 
        /// <summary>Enumeration <c>Productivity</c> Row:4 Col:8</summary>
        Productivity = 48, 
        /// <summary>Enumeration <c>View</c> Row:5 Col:0</summary>
        View = 49, 
        /// <summary>Enumeration <c>Templates</c> Row:5 Col:1</summary>
        Templates = 50, 
        /// <summary>Enumeration <c>Upload</c> Row:5 Col:2</summary>
        Upload = 51, 
        /// <summary>Enumeration <c>QuickChart</c> Row:5 Col:3</summary>
        QuickChart = 52, 
        /// <summary>Enumeration <c>Chart</c> Row:5 Col:4</summary>
        Chart = 53, 
        /// <summary>Enumeration <c>ChartSmall</c> Row:5 Col:5</summary>
        ChartSmall = 54, 
        /// <summary>Enumeration <c>PresLink</c> Row:5 Col:6</summary>
        PresLink = 55, 
        /// <summary>Enumeration <c>Filings</c> Row:5 Col:7</summary>
        Filings = 56, 
        /// <summary>Enumeration <c>Home</c> Row:5 Col:8</summary>
        Home = 57, 
        /// <summary>Enumeration <c>Unlink</c> Row:6 Col:0</summary>
        Unlink = 58, 
        /// <summary>Enumeration <c>UnlinkWorksheet</c> Row:6 Col:1</summary>
        UnlinkWorksheet = 59, 
        /// <summary>Enumeration <c>UnlinkSelection</c> Row:6 Col:2</summary>
        UnlinkSelection = 60, 
        /// <summary>Enumeration <c>UnlinkWorkbook</c> Row:6 Col:3</summary>
        UnlinkWorkbook = 61, 
        /// <summary>Enumeration <c>Update</c> Row:6 Col:4</summary>
        Update = 62,
        /// <summary>Enumeration <c>UpdateWorksheet</c> Row:6 Col:5</summary>
        UpdateWorksheet = 63, 
        /// <summary>Enumeration <c>UpdateWorkbook</c> Row:6 Col:6</summary>
        UpdateWorkbook = 64, 
        /// <summary>Enumeration <c>SlideLibrary</c> Row:6 Col:7</summary>
        SlideLibrary = 65, 
        /// <summary>Enumeration <c>LinkedItemManager</c> Row:6 Col:8</summary>
        LinkedItemManager = 66, 
        /// <summary>Enumeration <c>GoToSource</c> Row:7 Col:0</summary>
        GoToSource = 67, 
        /// <summary>Enumeration <c>QuickKeysManager</c> Row:7 Col:1</summary>
        QuickKeysManager = 68, 
        /// <summary>Enumeration <c>NewWorkbook</c> Row:7 Col:2</summary>
        NewWorkbook = 69, 
        /// <summary>Enumeration <c>CustomizeWorkbook</c> Row:7 Col:3</summary>
        CustomizeWorkbook = 70, 
        /// <summary>Enumeration <c>UploadWorksheet</c> Row:7 Col:4</summary>
        UploadWorksheet = 71, 
        /// <summary>Enumeration <c>UploadSelection</c> Row:7 Col:5</summary>
        UploadSelection = 72, 
        /// <summary>Enumeration <c>UploadWorkbook</c> Row:7 Col:6</summary>
        UploadWorkbook = 73, 
        /// <summary>Enumeration <c>UploadFormulaBuilder</c> Row:7 Col:7</summary>
        UploadFormulaBuilder = 74, 
        /// <summary>Enumeration <c>RefreshWorksheet</c> Row:8 Col:0</summary>
        RefreshWorksheet = 75, 
        /// <summary>Enumeration <c>RefreshSelection</c> Row:8 Col:1</summary>
        RefreshSelection = 76, 
        /// <summary>Enumeration <c>RefreshWorkbook</c> Row:8 Col:2</summary>
        RefreshWorkbook = 77, 
        /// <summary>Enumeration <c>RefreshWorksheetWithout</c> Row:8 Col:3</summary>
        RefreshWorksheetWithout = 78, 
        /// <summary>Enumeration <c>RefreshWorkbookWithout</c> Row:8 Col:4</summary>
        RefreshWorkbookWithout = 79, 
        /// <summary>Enumeration <c>RowAndColumn</c> Row:8 Col:5</summary>
        RowAndColumn = 80, 
        /// <summary>Enumeration <c>FormatCells</c> Row:8 Col:6</summary>
        FormatCells = 81, 
        /// <summary>Enumeration <c>StyleCycles</c> Row:8 Col:7</summary>
        StyleCycles = 82, 
        /// <summary>Enumeration <c>FormulaQuickKeys</c> Row:8 Col:8</summary>
        FormulaQuickKeys = 83, 
        /// <summary>Enumeration <c>CopyPaste</c> Row:9 Col:0</summary>
        CopyPaste = 84, 
        /// <summary>Enumeration <c>Customize</c> Row:9 Col:1</summary>
        Customize = 85, 
        /// <summary>Enumeration <c>FitToPPTShape</c> Row:9 Col:2</summary>
        FitToPPTShape = 86, 
        /// <summary>Enumeration <c>PPT_TOC_Main_Button</c> Row:9 Col:3</summary>
        PPT_TOC_Main_Button = 87, 
        /// <summary>Enumeration <c>PPT_TOC_Add_Section</c> Row:9 Col:4</summary>
        PPT_TOC_Add_Section = 88, 
        /// <summary>Enumeration <c>PPT_TOC_Generate_TOC</c> Row:9 Col:5</summary>
        PPT_TOC_Generate_TOC = 89, 
        /// <summary>Enumeration <c>PPT_TOC_Make_Section</c> Row:9 Col:6</summary>
        PPT_TOC_Make_Section = 90, 
        /// <summary>Enumeration <c>PPT_TOC_Manage</c> Row:9 Col:7</summary>
        PPT_TOC_Manage = 91, 
        /// <summary>Enumeration <c>PPT_TemplateManagement</c> Row:9 Col:8</summary>
        PPT_TemplateManagement = 92, 
        /// <summary>Enumeration <c>UpdatePresentation</c> Row:10 Col:0</summary>
        UpdatePresentation = 93,
        /// <summary>Enumeration <c>PasteAsPowerPointTable</c> Row:10 Col:1</summary>
        PasteAsPowerPointTable = 94,
        /// <summary>Enumeration <c>PasteAsChart</c> Row:10 Col:2</summary>
        PasteAsChart = 95,
        /// <summary>Enumeration <c>UpdateSelection</c> Row:10 Col:3</summary>
        UpdateSelection = 96,
        /// <summary>Enumeration <c>UpdatePage</c> Row:10 Col:4</summary>
        UpdatePage = 97,
        /// <summary>Enumeration <c>UpdateDocument</c> Row:10 Col:5</summary>
        UpdateDocument = 98
    }
}
