/*
 * Wraps a Word View and switches its seek view so that a given range can be edited where it lives.
 * SetCorrectSeekView walks from the range to its document's active window, pane and view, all
 * disposed at the end, and acts only in print layout. It first uses the range's header/footer
 * type, and otherwise picks by story type. For a text frame story it searches the first section's
 * headers, then its footers, for a text box that contains the range. Setting the seek view
 * tolerates one COM error code, which is logged, while any other COM error propagates.
 */
using System;
using System.Runtime.InteropServices;
using FENDALIO.ComWrappers;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers;
using Microsoft.Office.Interop.Word;
using static FENDALIO.WordWrappers.WordEnums;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.WordWrappers
{
    public class ViewWrapper : ComWrapper<Microsoft.Office.Interop.Word.View>
    {
        /// <summary>
        /// Compared against COMException.ErrorCode in SetCorrectSeekView; that one error is logged
        /// instead of rethrown.
        /// </summary>
        private const int RangeNotInCorrectSeekViewErrorCode = -2146823683;

        public static ViewWrapper CreateWrapper(Microsoft.Office.Interop.Word.View wrappedObject)
        {
            ViewWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(ViewWrapper)) as ViewWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new ViewWrapper(wrappedObject);
            }
            return wrapper;
        }

        private ViewWrapper(Microsoft.Office.Interop.Word.View wrappedObject) : base(wrappedObject) { }

        public WordSeekView SeekView
        {
            // The casts between the wrapper enums and the interop enums rely on both sharing the
            // same numeric values.
            get { return (WordEnums.WordSeekView)WrappedObject.SeekView; }
            set { WrappedObject.SeekView = (Microsoft.Office.Interop.Word.WdSeekView)value; }
        }

        public bool FullScreen
        {
            get { return WrappedObject.FullScreen; }
        }

        public bool ReadingLayout
        {
            get { return WrappedObject.ReadingLayout; }
            set { WrappedObject.ReadingLayout = value; }
        }

        public WordSpecialPane SplitSpecial
        {
            get { return (WordEnums.WordSpecialPane)WrappedObject.SplitSpecial; }
            set { WrappedObject.SplitSpecial = (Microsoft.Office.Interop.Word.WdSpecialPane)value; }
        }

        public WordViewType Type 
        {
            get { return (WordEnums.WordViewType)WrappedObject.Type; }
            set { WrappedObject.Type = (Microsoft.Office.Interop.Word.WdViewType)value; }
        }

        public static void SetCorrectSeekView(RangeWrapper range)
        {
            using (var docWrapper = range.Document)
            using (var windowWrapper = docWrapper.ActiveWindow)
            using (var paneWrapper = windowWrapper.ActivePane)
            using (var viewWrapper = paneWrapper.View)
            {
                // Outside print layout the method returns without changing anything.
                if (viewWrapper.Type != WordViewType.wdPrintView)
                {
                    return;
                }

                WordSeekView newSeekView;
                // Values 0 to 5 each map to a header or footer seek view, so for example 3 selects
                // the primary footer; any other value falls through to the story type.
                var hfType = (int)range.GetInformation(WordInformation.wdHeaderFooterType);
                var storyType = range.StoryType;

                switch (hfType)
                {
                    case 0:
                        newSeekView = WordSeekView.wdSeekEvenPagesHeader;
                        break;
                    case 1:
                        newSeekView = WordSeekView.wdSeekPrimaryHeader;
                        break;
                    case 2:
                        newSeekView = WordSeekView.wdSeekEvenPagesFooter;
                        break;
                    case 3:
                        newSeekView = WordSeekView.wdSeekPrimaryFooter;
                        break;
                    case 4:
                        newSeekView = WordSeekView.wdSeekFirstPageHeader;
                        break;
                    case 5:
                        newSeekView = WordSeekView.wdSeekFirstPageFooter;
                        break;
                    default:
                        switch (storyType)
                        {
                            case WordStoryType.wdTextFrameStory:
                                // A text box range not found in any header or footer of the first
                                // section is treated as main-document text.
                                if (!TryGetCorrectSeekViewForTextBoxMember(range, out newSeekView))
                                {
                                    newSeekView = WordSeekView.wdSeekMainDocument;
                                }
                                break;
                            case WordStoryType.wdEndnotesStory:
                            case WordStoryType.wdEndnoteSeparatorStory:
                            case WordStoryType.wdEndnoteContinuationSeparatorStory:
                            case WordStoryType.wdEndnoteContinuationNoticeStory:
                                newSeekView = WordSeekView.wdSeekEndnotes;
                                break;
                            case WordStoryType.wdFootnotesStory:
                            case WordStoryType.wdFootnoteSeparatorStory:
                            case WordStoryType.wdFootnoteContinuationSeparatorStory:
                            case WordStoryType.wdFootnoteContinuationNoticeStory:
                                newSeekView = WordSeekView.wdSeekFootnotes;
                                break;
                            default:
                                newSeekView = WordSeekView.wdSeekMainDocument;
                                break;
                        }
                        break;
                }

                // Only the error matching RangeNotInCorrectSeekViewErrorCode is swallowed, in
                // which case the view keeps its previous seek view.
                try
                {
                    viewWrapper.SeekView = newSeekView;
                }
                catch (COMException ex)
                {
                    if (ex.ErrorCode == RangeNotInCorrectSeekViewErrorCode)
                    {
                        Logger.Default.Error(ex);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Only the section at index 0 of the range's Sections is examined. Headers are searched
        /// before footers, and the || stops at the first hit, so footers are searched only when no
        /// header holds the range.
        /// </summary>
        private static bool TryGetCorrectSeekViewForTextBoxMember(RangeWrapper range, out WordSeekView correctSeekView)
        {
            using (var sectionsWrapper = range.Sections)
            using (var sectionWrapper = sectionsWrapper[0])
            using (var headersWrapper = sectionWrapper.Headers)
            using (var footersWrapper = sectionWrapper.Footers)
            {
                if (TryGetSeekViewForTextBoxesWithinHeaderFooter(headersWrapper, range, out correctSeekView) ||
                    TryGetSeekViewForTextBoxesWithinHeaderFooter(footersWrapper, range, out correctSeekView,
                        checkHeaders: false))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks first-page, then primary, then even-pages, and returns on the first that holds
        /// the range; checkHeaders only selects whether a header or a footer seek view is reported.
        /// The collection passed in is disposed here, so callers must not use it afterwards. On
        /// false, correctSeekView is left at main document.
        /// </summary>
        private static bool TryGetSeekViewForTextBoxesWithinHeaderFooter(HeadersFootersWrapper headersFootersWrapper,
            RangeWrapper range,
            out WordSeekView correctSeekView,
            bool checkHeaders = true)
        {
            correctSeekView = WordSeekView.wdSeekMainDocument;

            using (headersFootersWrapper)
            {
                if (CheckTextBoxShapes(headersFootersWrapper[WordHeaderFooterIndex.wdHeaderFooterFirstPage], range))
                {
                    correctSeekView = checkHeaders ? WordSeekView.wdSeekFirstPageHeader : WordSeekView.wdSeekFirstPageFooter;
                    return true;
                }
                if (CheckTextBoxShapes(headersFootersWrapper[WordHeaderFooterIndex.wdHeaderFooterPrimary], range))
                {
                    correctSeekView = checkHeaders ? WordSeekView.wdSeekPrimaryHeader : WordSeekView.wdSeekPrimaryFooter;
                    return true;
                }
                if (CheckTextBoxShapes(headersFootersWrapper[WordHeaderFooterIndex.wdHeaderFooterEvenPages], range))
                {
                    correctSeekView = checkHeaders ? WordSeekView.wdSeekEvenPagesHeader : WordSeekView.wdSeekEvenPagesFooter;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Takes ownership of hf and disposes it; hf.Range is read before Exists is checked. Only
        /// text box shapes are examined, and the result is true when the range lies within one
        /// box's text. The using blocks dispose each shape and text wrapper even on an early
        /// return.
        /// </summary>
        private static bool CheckTextBoxShapes(HeaderFooterWrapper hf, RangeWrapper range)
        {
            using (hf)
            using (var hfRange = hf.Range)
            {
                if (!hf.Exists)
                {
                    return false;
                }

                using (var fsrw = hfRange.ShapeRange)
                {
                    foreach (var fsw in fsrw)
                    {
                        using (fsw)
                        {
                            if (fsw.Type == OfficeWrapperEnums.ShapeType.msoTextBox)
                            {
                                using (var textFrameWrapper = fsw.TextFrame)
                                using (var tfTextRangeWrapper = textFrameWrapper.TextRange)
                                {
                                    if (range.InRange(tfTextRangeWrapper))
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
    }
}
