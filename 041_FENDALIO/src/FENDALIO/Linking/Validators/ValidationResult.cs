namespace FENDALIO.Linking.Validators
{
    /// <summary>
    /// Result of validating or running a link. NotValidated is the default until a check has run.
    /// </summary>
    public enum ValidationResult
    {
        NotValidated,
        Success,
        PathNotFound,
        FileNotFound,
        InvalidFile,
        SheetNotFound,
        ObjectNotFound,
        FileInEditMode,
        UnauthorizedAccess,
        SameNameAlreadyOpen,
        WorkbookPasswordProtected,
        PresentationPasswordProtected,
        ExcelDialogWindowOpen,
        ExcelPluginDisabled,
        PowerPointPluginDisabled,
        NetworkConnectionError,
        LocalDiskNotFoundError,
        NoPrinterInstalled,
        DocumentPasswordProtected,
        ScenarioNotFound,
        FileInSharedMode,
        UnknownLinkType,
        LinkInUnsupportedOfficeVersion,
        InvalidLinkAnchors,
        UnsupportedLinkType,
        ChartLinkUnsupportedInOffice2003,
        ChartLinkUnsupportedInOffice2007Plus,
        TableLinkUnsupportedInOffice2003,
        UnsupportedShapeLink,
        UnsupportedSlideLink,
        InsertionInsideTextLink,
        ApplicationBusy,
        HiddenWorkbook,
        InvokerPreExecuteTaskError,
        LinkedObjectNotFound,
        LocationIsProtectedOrLocked,
        RequestedViewIsNotAvailable,
        PresentationInUse,
        SheetIsProtected,
        SheetIsHidden,
        LinkedObjectRefersToNonContiguousRange,
        ShapeNotFound,
        LinkedObjectRefersToEntireWorksheet,
        /// <summary>
        /// Success_SheetMoved counts as success even though the source sheet has moved.
        /// </summary>
        UnableToOpenFile,
        Success_SheetMoved,
        ChartTypeIsNotSupported
    }
}
