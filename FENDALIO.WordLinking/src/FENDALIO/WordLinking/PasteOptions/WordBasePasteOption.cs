using System;
using System.Collections.Generic;
using System.Linq;
using FENDALIO.Interfaces;
using FENDALIO.IPC.SharedMemory;
using FENDALIO.Linking;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.WordWrappers;
using static FENDALIO.WordWrappers.WordEnums;
using FENDALIO.Logging;

namespace FENDALIO.WordLinking.PasteOptions
{
    /// <summary>
    /// This abstract class contains the base implementation of the Paste Default, Paste Word Table, Paste Text, Paste Picture PasteOption classes.
    /// This class contains a Validator for each document type and also methods for determining the MELMEFEN object is being copied onto a compatable application.
    /// </summary>
    public abstract class WordBasePasteOption
    {
        /// <summary>
        /// This is built during static initialization of the base class. It reads each subclass's
        /// Default, which creates that singleton through EnsureDefault.
        /// </summary>
        public static Dictionary<DestinationType, WordBasePasteOption> AllValidators =
								new Dictionary<DestinationType, WordBasePasteOption>()
                                {
                                { DestinationType.Default, WordPasteAsDefaultOption.Default } ,
                                { DestinationType.Picture, WordPasteAsPictureOption.Default } ,
                                {DestinationType.Text, WordPasteAsTextOption.Default } ,
                                {DestinationType.WordTable, WordPasteAsTableOption.Default }
                                }; // construction sequence anomalies on account of this statement.

        /// <summary>
        /// The type of destination supported.
        /// </summary>
        public abstract DestinationType Type { get; }

        /// <summary>
        /// Label for the quick listener menu options
        /// </summary>
        public abstract string ButtonLabel { get; }

        protected static List<SourceType> s_emptySourceTypes = new List<SourceType>();
        protected static List<SourceType> s_allSourceTypes = new List<SourceType>() { SourceType.NotFound, SourceType.Excel, SourceType.Project, SourceType.Visio, SourceType.PowerPoint, SourceType.AdaptiveCard, SourceType.OneNote, SourceType.Word, SourceType.Access};        
        protected abstract List<SourceType> ApplicableSourceTypes { get; }  // Used by base to determine if option is applicable

        /// <summary>
        /// Determines whether the validator is applicable given the selection and contents of the clipboard.
        /// </summary>
        /// <returns>True if Applicable else false.</returns>
        public bool IsApplicable(ApplicationWrapper app)
        {
            try
            {
                // Only the clipboard of this component is read. Any exception is logged and counts
                // as not applicable, so menu building never throws.
                if (LinkClipboard.Instance.DataAvailable)
                {
                    return IsApplicable(LinkClipboard.Instance.GetClipboardData<LinkInfo[]>(), app);
                }
                return false;
            }
            catch (Exception e)
            {
                TraceLogger.Instance.TraceEvent(System.Diagnostics.TraceEventType.Error, TraceCategory.OLAutomation, TraceEventId.WordPasteOptionBaseIsApplicable, string.Format("BasePasteOption::IsApplicable() - Error: {0}", e));
                Logger.Default.Error(e.Message);
                return false;
            }
        }
        /// <summary>
        /// Checks to see if this if the validator is applicable given the selection and contents of the clipboard.
        /// </summary>
        /// <param name="lis">LinkInfo[]</param>
        /// <returns>True if Applicable else false.</returns>
        private bool IsApplicable(LinkInfo[] lis, ApplicationWrapper application)
        {
            if (lis == null)
            {
                return false;
            }

            // Each distinct source type is checked once, however many links share it.
            IEnumerable<SourceType> sourceTypes = lis.Select(t => t.SourceType).Distinct();
			
            using (var windows = application.Windows)
            {
                // With no open windows there is no active window or selection, so nothing can be
                // pasted.
                if (windows.Count != 0)
                {
                    using (var window = application.ActiveWindow)
                    {
                        if (window != null)
						{
							using (var selection = window.Selection)
							{
                                return IsApplicable(application, selection, sourceTypes, lis);
							}
						}
               		}
				}
			}
            return false;
        }

        /// <summary>
        /// Validates if the the clipboard is applicable based on the selection and the clip board Source MELMEFEN type.
        /// </summary>
        /// <param name="selection">Selection.</param>
        /// <param name="lis">The lis.</param>
        /// <returns></returns>
        /// <example>(selection.Type.Equals(WordSelectionType.wdSelectionIP) &&  // Table type
        ///                   (sourceType.Equals(SourceType.Excel) || sourceType.Equals(SourceType.Project) || sourceType.Equals(SourceType.Visio))))</example>
        protected virtual bool IsApplicable(ApplicationWrapper application, SelectionWrapper selection, IEnumerable<SourceType> sourceTypes, LinkInfo[] lis)
        {
            // All source types must be supported, so one unsupported type in a mixed clipboard
            // turns the option off.
            foreach (SourceType sourceType in sourceTypes)
            {
                if (!ApplicableSourceTypes.Contains(sourceType))
                {
                    if (TraceLogger.Instance.ShouldTrace(System.Diagnostics.TraceEventType.Verbose))
                    {
                        LogNotApplicable(string.Format("BasePasteOption::IsApplicableWord() - {0} Menu Item not applicable because source type {1} not supported.", this.GetType(), sourceType.ToString()));
                    }
                    return false;
                }
            }

            if (IsQuickPartSelected(selection))
            {
                return false;
            }

            if (TraceLogger.Instance.ShouldTrace(System.Diagnostics.TraceEventType.Verbose))
            {
                LogApplicable(string.Format("BasePasteOption::IsApplicableWord() - {0} Menu item applicable because source types are supported.", this.GetType()));
            }

            // Inside a text box, a paste is allowed only when at least one link can be pasted as
            // inline text.
            if (IsSelectionInsideTextBoxWord(selection))
            {
                if (!lis.Any(l => l.CanPasteAsInlineText()))
                {
                    return false;
                }
            }

            if (WordUtils.IsSelectionRightOutsideOfTable(selection))
            {
                return false;
            }

            return true;
        }

        private bool IsSelectionInsideTextBoxWord(SelectionWrapper selection)
        {
            if (selection.HasShapeRange())
            {
                if (selection.Type == WordSelectionType.wdSelectionIP)
                {
                    // Only the last shape in the selection's shape range is checked.
                    using (FloatingShapeRangeWrapper shapeRange = selection.ShapeRange)
                    using (var shapeWrapper = shapeRange[shapeRange.Count - 1])
                    {
                        if (shapeWrapper.Type == ShapeType.TextBox || shapeWrapper.Type == ShapeType.AutoShape ||
                            IsSelectionTextPlaceholderWord(selection))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        protected bool IsSelectionTextPlaceholderWord(SelectionWrapper selection)
        {
            if (selection.HasShapeRange())
            {
                using (FloatingShapeRangeWrapper shapeRange = selection.ShapeRange)
                using (var shapeWrapper = shapeRange[shapeRange.Count - 1])
                {
                    return shapeWrapper.IsPlaceholder();
                }
            }

            return false;
        }

		/// <summary>
		/// Entire Table is Selected
		/// </summary>
		/// <param name="selection"></param>
		/// <returns></returns>
        public static bool IsEntireTableSelected(SelectionWrapper selection)
        {
            // The whole table counts as selected only for a row selection whose row count equals
            // the first table's RowCount.
            if (selection.Type == WordSelectionType.wdSelectionRow)
            {
                using (TablesWrapper tables = selection.Tables)
                using (TableWrapper firstTable = tables[0])
                using (RowsWrapper rows = selection.Rows)
                {
                    return (rows.Count == firstTable.RowCount);
                }
            }
            return false;
        }

        protected static void LogApplicable(string message)
        {
            TraceLogger.Instance.TraceEvent(System.Diagnostics.TraceEventType.Verbose, TraceCategory.OLAutomation, TraceEventId.WordPasteOptionBaseCanPaste, message);
        }

        protected static void LogNotApplicable(string message)
        {
            TraceLogger.Instance.TraceEvent(System.Diagnostics.TraceEventType.Verbose, TraceCategory.OLAutomation, TraceEventId.WordPasteOptionBaseCannotPaste, message);
        }

        protected bool IsQuickPartSelected(SelectionWrapper selection)
        {
            // A return value of 0 from the native check means the caret or normal selection is
            // treated as inside a quick part.
            return (selection.Type == WordSelectionType.wdSelectionIP ||
                     selection.Type == WordSelectionType.wdSelectionNormal) &&
                    NativeImports.CheckIfSelectionIsQuickPartMember(selection.GetUnsafeSelection()) == 0;
        }
    }
}
