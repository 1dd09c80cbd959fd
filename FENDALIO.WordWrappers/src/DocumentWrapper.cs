/*
 * Wraps a Word Document so callers work through pooled wrapper objects rather than the raw COM
 * interface. Instances come from CreateWrapper, which reuses a pooled DocumentWrapper when one is
 * available. Most properties build a fresh child wrapper from the matching CreateWrapper on every
 * read, and the callers in this file dispose those with using. The tag collection is the only
 * child kept in a field: it is created lazily and released in Dispose. When CloseOnDispose is set,
 * Dispose also closes the document without saving before handing off to the base class.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using FENDALIO.ComWrappers;
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.WordWrappers.Tags;
using MITEZA.Localization;
using FENDALIO.Utilities;
using Microsoft.Office.Interop.Word;
using WdInformation = Microsoft.Office.Interop.Word.WdInformation;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;


namespace FENDALIO.WordWrappers
{
    /// <summary>
    /// Provides a safe wrapper around a Word Document, which can optionally be responsible
    /// for closing the document.
    /// </summary>
    public class DocumentWrapper : ComWrapper<Document>, IPage<ApplicationWrapper>
    {
        private CustomDocumentPropertiesWrapper _documentProperties;

        /// <summary>
        /// Created on the first read of Tags and shared by every later read until Dispose releases
        /// it and sets it back to null.
        /// </summary>
        private DocumentTags _tags;

        #region Static members

        /// <summary>
        /// Gets the new DocumentWrapper instance.
        /// </summary>
        /// <param name="wrappedObject">Wrapped Object.</param>
        /// <returns>New DocumentWrapper instance.</returns>
        public static DocumentWrapper CreateWrapper(Document wrappedObject)
        {
            // A recycled wrapper from the pool is re-pointed at the new document through
            // Initialize. The private constructor runs only when the pool yields nothing of this
            // type.
            if (WrapperPoolsManager.GetWrapper(typeof(DocumentWrapper)) is DocumentWrapper wrapper)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new DocumentWrapper(wrappedObject);
            }

            return wrapper;
        }

        #endregion

        /// <summary>
        /// Order matters here: the tag collection is released first, then the document is closed
        /// while WrappedObject is still set, and only then does base.Dispose run.
        /// </summary>
        public override void Dispose()
        {
            if (_tags != null)
            {
                _tags.Dispose();
                _tags = null;
            }

            if (_documentProperties != null)
            {
                _documentProperties = null;
            }

            if (CloseOnDispose)
            {
                // Closes with wdDoNotSaveChanges, so unsaved edits are discarded and Word has no
                // save question to ask.
                Algorithm.Try(() => { Close(WdSaveOptions.wdDoNotSaveChanges); });
                // Clearing the flag keeps it from carrying over if this instance is initialized
                // again for a different document.
                CloseOnDispose = false;
            }

            base.Dispose();
        }

        #region Constructors

        private DocumentWrapper(Document wrappedObject)
            : base(wrappedObject)
        {
        }

        #endregion

        #region Public instance methods

        public DocumentWrapper Clone()
        {
            // The same Document is passed through
            // ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount before
            // wrapping, so the clone is a separate wrapper over the same document object and is
            // disposed on its own.
            return CreateWrapper((Document)ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(WrappedObject));
        }

        #endregion

        public CustomDocumentPropertiesWrapper CustomProperties
        {
            get
            {
                // Each read creates a new properties wrapper, which the caller disposes, as
                // CleanUpDocumentProperties does.
                return CustomDocumentPropertiesWrapper.CreateWrapper(WrappedObject.CustomDocumentProperties);
            }
        }

        public IWordTags Tags
        {
            get
            {
                // The cached instance is returned on every later read, so callers share one
                // DocumentTags per wrapper.
                if (_tags == null)
                {
                    _tags = new DocumentTags(this);
                }

                return _tags;
            }
        }

        public WindowWrapper ActiveWindow => WindowWrapper.CreateWrapper(WrappedObject.ActiveWindow);

        public SelectionWrapper Selection
        {
            get
            {
                // The window wrapper is needed only to reach the selection. It is disposed on
                // leaving the using block, after the selection wrapper has already been created
                // for return.
                using (var windowWrapper = ActiveWindow)
                {
                    return windowWrapper.Selection;
                }
            }
        }

        public TablesWrapper Tables => TablesWrapper.CreateWrapper(WrappedObject.Tables);

        public ApplicationWrapper Application => ApplicationWrapper.CreateWrapper(WrappedObject.Application);

        public bool CloseOnDispose { get; set; }

        public PageSetupWrapper PageSetup => PageSetupWrapper.CreateWrapper(WrappedObject.PageSetup);

        public FloatingShapesWrapper Shapes => FloatingShapesWrapper.CreateWrapper(WrappedObject.Shapes);

        public InlineShapesWrapper InlineShapes => InlineShapesWrapper.CreateWrapper(WrappedObject.InlineShapes);

        public BookmarksWrapper Bookmarks => BookmarksWrapper.CreateWrapper(WrappedObject.Bookmarks);

        public MITEZA.OfficeWrappers.ThemeWrapper DocumentTheme => MITEZA.OfficeWrappers.ThemeWrapper.CreateWrapper(WrappedObject.DocumentTheme);

        public FootnotesWrapper Footnotes => FootnotesWrapper.CreateWrapper(WrappedObject.Footnotes);

        public SectionsWrapper Sections => SectionsWrapper.CreateWrapper(WrappedObject.Sections);

        public EndnotesWrapper Endnotes => EndnotesWrapper.CreateWrapper(WrappedObject.Endnotes);

        public ContentControlsWrapper ContentControls => ContentControlsWrapper.CreateWrapper(WrappedObject.ContentControls);

        public FieldsWrapper Fields => FieldsWrapper.CreateWrapper(WrappedObject.Fields);

        /// <summary>
        /// Gives false when Word returns no collection or an empty one. ContentControls is read
        /// twice, once for the null test and once for Count.
        /// </summary>
        public bool HasContentControls => WrappedObject.ContentControls != null && WrappedObject.ContentControls.Count > 0;

        public bool Saved
        {
            get => WrappedObject.Saved;
            set => WrappedObject.Saved = value;
        }

        public StylesWrapper Styles => StylesWrapper.CreateWrapper(WrappedObject.Styles);

        public string Path => WrappedObject.Path;

        public string Name => WrappedObject.Name;

        public void CleanUpDocumentProperties(HashSet<string> existingTagIds)
        {
            // A temporary properties wrapper runs CleanUp against the given tag ids and is
            // disposed afterwards.
            using (var properties = CustomProperties)
            {
                properties.CleanUp(existingTagIds);
            }
        }

        public int ComputeStatistics(WordEnums.WordStatistic statistic, bool includeFootnotesAndEndnotes)
        {
            // The wrapper enum is cast to WdStatistic by numeric value, so both enums must keep
            // matching values.
            return WrappedObject.ComputeStatistics((Microsoft.Office.Interop.Word.WdStatistic)statistic, includeFootnotesAndEndnotes);
        }

        public void Close(WdSaveOptions saveOptions)
        {
            object saveOption = saveOptions; // Callers pass an explicit option so Word does not need to show the save/discard dialog
            object missing = Type.Missing;
            object missing2 = Type.Missing;
            WrappedObject.Close(ref saveOption, ref missing, ref missing2);
        }

        public void SaveAs(string fullFilePath, OfficeWrapperEnums.WordFileFormat fileformat)
        {
            // Every COMException from Word's SaveAs becomes a CannotSaveAsException, whatever its
            // cause. Its message is the localized text followed directly by the path. The fifteen
            // Type.Missing locals fill the remaining by-ref optional parameters, so Word uses its
            // defaults for them.
            try
            {
                object unknown = fullFilePath;
                object fileFormat = fileformat;
                object missing = Type.Missing;
                object missing2 = Type.Missing;
                object missing3 = Type.Missing;
                object missing4 = Type.Missing;
                object missing5 = Type.Missing;
                object missing6 = Type.Missing;
                object missing7 = Type.Missing;
                object missing8 = Type.Missing;
                object missing9 = Type.Missing;
                object missing10 = Type.Missing;
                object missing11 = Type.Missing;
                object missing12 = Type.Missing;
                object missing13 = Type.Missing;
                object missing14 = Type.Missing;
                object missing15 = Type.Missing;

                WrappedObject.SaveAs(ref unknown, ref fileFormat,
                    ref missing, ref missing2, ref missing3, ref missing4, ref missing5, ref missing6, ref missing7, ref missing8, ref missing9,
                    ref missing10, ref missing11, ref missing12, ref missing13, ref missing14, ref missing15);
            }
            catch (COMException)
            {
                throw new CannotSaveAsException(ResourceStrings.Word_UserSelectedCannotOverwrite + fullFilePath);
            }
        }

        public WordEnums.WordProtectionType ProtectionType => (WordEnums.WordProtectionType)WrappedObject.ProtectionType;

        public bool ReadOnly => WrappedObject.ReadOnly;

        public bool Final => WrappedObject.Final;

        public void Activate()
        {
            WrappedObject.Activate();
        }

        public void Select()
        {
            WrappedObject.Select();
        }

        public void Undo()
        {
            object missing = Type.Missing;
            WrappedObject.Undo(ref missing);
        }

        public RangeWrapper GoTo(WordEnums.WordGoToItem what, WordEnums.WordGoToDirection which, int count)
        {
            // The wrapper enums are cast to WdGoToItem and WdGoToDirection by numeric value. The
            // name argument is passed as Missing, and the range Word returns is wrapped.
            object whatArg = (WdGoToItem)what;
            object whichArg = (WdGoToDirection)which;
            object countArg = count;
            object name = Type.Missing;
            return RangeWrapper.CreateWrapper(WrappedObject.GoTo(ref whatArg, ref whichArg, ref countArg, ref name));
        }

        public RangeWrapper Range(int start, int end)
        {
            // Word's Range takes its positions as by-ref objects, so the ints are boxed into
            // locals first.
            object startIndex = start;
            object endIndex = end;
            return RangeWrapper.CreateWrapper(WrappedObject.Range(ref startIndex, ref endIndex));
        }

        public RangeWrapper Content => RangeWrapper.CreateWrapper(WrappedObject.Content);

        public StoryRangesWrapper StoryRanges =>
            // StoryRanges interface is not supported on Word 2016, 2013 Mso
            WrappedObject.StoryRanges == null ? null : StoryRangesWrapper.CreateWrapper(WrappedObject.StoryRanges);
    }
}
