/*
 * Static helpers that find linked objects in a Word document and keep the bookmarks that anchor
 * linked text and linked table regions in repair. Links are found in four forms: a link tag on
 * floating shapes, inline shapes and tables, and bookmarks whose names match the text-link pattern
 * and whose ranges carry the link tag. The checks and gathering methods walk the body, headers,
 * footers, footnotes, endnotes and text frames, and pass each tag to WordLinkInfoHelper to build
 * ILinkDestination objects. Table links hang on a top-left and a bottom-right anchor bookmark;
 * GetLinkedTableObjects moves, recreates or deletes these when the anchors no longer sit in the
 * same table. Bookmark walks set ShowHidden to true and restore it afterwards, and document-wide
 * scans restore doc.Saved in a finally block. The only shared state is the compiled regexes and a
 * small cache of document-level yes/no answers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using FENDALIO.ComWrappers;
using FENDALIO.Linking;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.WordLinking.LinkDestinations;
using FENDALIO.WordLinking.Validators;
using FENDALIO.WordWrappers;
using FENDALIO.WordWrappers.Tags;
using static FENDALIO.WordWrappers.WordEnums;
using WordUnits = FENDALIO.WordWrappers.WordEnums.WordUnits;
using WordHeaderFooterIndex = FENDALIO.WordWrappers.WordEnums.WordHeaderFooterIndex;
using WordStoryType = FENDALIO.WordWrappers.WordEnums.WordStoryType;
using MITEZA.Caching;

namespace FENDALIO.WordLinking
{
  /// <summary>
  /// All members are static. The only state that outlives a call is DocumentLinkedObjectCache and
  /// the regex fields, so callers need no instance and no setup order.
  /// </summary>
  public class WordUtils
  {
    #region Constants

    /// <summary>
    /// Floating shapes whose AlternativeText contains this prefix are treated as charts by
    /// IsPresCenterChart. The shape checks that call it skip such shapes, even when they carry a
    /// link tag.
    /// </summary>
    const string CHARTING_SERIALIZATION_PREFIX = "CapIQChartStart|";
    /// <summary>
    /// Zero-width space looked for in a cell's text. IsMarkAtCellInTable and the cut/paste check in
    /// GetLinkedTableObjects treat a cell containing it as a valid anchor position.
    /// </summary>
    public const string MARK = "\u200B";

    #region Bookmark tag strings

    /// <summary>
    /// A text-link bookmark name is this prefix, then a destination id, then cPostCIQIDBookmarkTag.
    /// For example, prefix + "42" + postfix gives a name from which the regex below extracts "42"
    /// as the DestinationID group. CleanupLinkedObject, GetMELMEFENBookmark and
    /// OverlapExistsInRange match on the prefix alone.
    /// </summary>
    private const string cPreCIQIDBookmarkTag = "_CIQX";
    private const string cPostCIQIDBookmarkTag = "X";
    private const string cDestinationIDGroupName = "DestinationID";
    /// <summary>
    /// A table anchor name is this prefix, the destination id and a two-letter suffix: TL for the
    /// top-left anchor cell, BR for the bottom-right one. ConvertBookmarkNameToTopLeft and
    /// GetDestinationIDFromBookmark depend on both suffixes having the same length of two.
    /// </summary>
    public const string PreMelmefenTableIdBookmarkTag = "_CIQT";
    public const string PostMelmefenTableIdBookmarkTagTopLeft = "TL";
    public const string PostMelmefenTableIdBookmarkTagBottomRight = "BR";
    /// <summary>
    /// ContainsLinkedObjects(DocumentWrapper) stores its answer here under the document's Path
    /// combined with its Name. A later call for the same key takes the stored answer instead of
    /// walking the document again. The cache is created with room for 3 entries and a 5000 ms
    /// timeout.
    /// </summary>
    private static readonly int DOCUMENT_CACHE_SIZE = 3;
    private static readonly int DOCUMENT_CACHE_TIMEOUT_MILLISECONDS = 5000;
    private static SimpleCache<string, bool> DocumentLinkedObjectCache = new SimpleCache<string, bool>(DOCUMENT_CACHE_SIZE,
      DOCUMENT_CACHE_TIMEOUT_MILLISECONDS);

    #endregion

    #region regex strings

    /// <summary>
    /// The pattern is unanchored and the group is greedy. A name only has to contain the prefix
    /// followed later by an X. With text "1X2" between prefix and postfix, the group captures
    /// "1X2".
    /// </summary>
    private static string cCIQIDBookmarkTagRegex = String.Format("{0}(?<{1}>.*){2}", cPreCIQIDBookmarkTag,
      cDestinationIDGroupName, cPostCIQIDBookmarkTag);
    private static System.Text.RegularExpressions.Regex s_destinationIDBookmarkFindingRegex =
      new System.Text.RegularExpressions.Regex(cCIQIDBookmarkTagRegex);
    /// <summary>
    /// Matches whole-table bookmarks built from literal "_CIQTB" and "TB" text rather than the
    /// constants. The same form is used when CleanupLinkedTableObject deletes the whole-table
    /// bookmark.
    /// </summary>
    static readonly string MelmefenTableIdBookmarkTagRegex = string.Format(
      "{0}(?<{1}>.*){2}", "_CIQTB", cDestinationIDGroupName, @"TB");

    static readonly string СiqTableIdBookmarkTlTagRegex = string.Format(
      "{0}(?<{1}>.*){2}", PreMelmefenTableIdBookmarkTag, cDestinationIDGroupName, PostMelmefenTableIdBookmarkTagTopLeft);

    static readonly string MelmefenTableIdBookmarkBrTagRegex = string.Format(
      "{0}(?<{1}>.*){2}", PreMelmefenTableIdBookmarkTag, cDestinationIDGroupName, PostMelmefenTableIdBookmarkTagBottomRight);

    /// <summary>
    /// Compiled once and shared by every call. FixMultipleTableLinks, FindTableBookmark and
    /// GetLinkedTableObjects classify bookmarks with these three table regexes.
    /// </summary>
    static readonly System.Text.RegularExpressions.Regex DestinationIdTableBookmarkFindingRegex =
      new System.Text.RegularExpressions.Regex(MelmefenTableIdBookmarkTagRegex);

    static readonly System.Text.RegularExpressions.Regex DestinationIdTableBookmarkTlFindingRegex =
      new System.Text.RegularExpressions.Regex(СiqTableIdBookmarkTlTagRegex);

    static readonly System.Text.RegularExpressions.Regex DestinationIdTableBookmarkBrFindingRegex =
      new System.Text.RegularExpressions.Regex(MelmefenTableIdBookmarkBrTagRegex);

    #endregion

    #endregion
    
    #region Selection Shape Emptiness

    /// <summary>
    /// The selection's range is wrapped in using, so the COM wrapper is released once the range
    /// overload returns.
    /// </summary>
    public static bool ContainsLinkedObjects(SelectionWrapper selection)
    {
      using (var range = selection.Range)
      {
        return ContainsLinkedObjects(range);
      }
    }

    /// <summary>
    /// The || chain short-circuits: bookmarked text is checked first, then floating shapes, inline
    /// shapes and tables. The first hit ends the check. Unlike the document overload, nothing is
    /// cached and doc.Saved is not touched.
    /// </summary>
    public static bool ContainsLinkedObjects(RangeWrapper range)
    {
      return ContainsInlineTextLinks(range) || FloatingShapesContainLinks(range) || InlineShapesContainLinks(range)
        || WordTablesContainLinks(range);
    }

    #endregion

    #region shape helpers

    private static bool InlineShapesContainLinks(RangeWrapper range)
    {
      using (var inlineShapes = range.InlineShapes)
      {
        return InlineShapesContainLinks(inlineShapes);
      }
    }

    /// <summary>
    /// This is a plain substring test, so the prefix counts anywhere in the alternative text, not
    /// only at its start.
    /// </summary>
    private static bool IsPresCenterChart(FloatingShapeWrapper shape)
    {
      return shape.AlternativeText.Contains(CHARTING_SERIALIZATION_PREFIX);
    }

    /// <summary>
    /// Each enumerated shape is disposed by the inner using, including the one that triggers the
    /// early break. Chart shapes are skipped before their tag is read.
    /// </summary>
    private static bool FloatingShapesContainLinks(RangeWrapper range)
    {
      using (var shapes = range.ShapeRange)
      {
        bool found = false;

        foreach (FloatingShapeWrapper shape in shapes)
        {
          using (shape)
          {
            if (IsPresCenterChart(shape))
              continue;

            if (shape.ContainsTag(LinkInfo.TagName))
            {
              found = true;
              break;
            }
          }
        }

        return found;
      }
    }
    
    #endregion

    #region helper functions
    #region word doc containing selected items?

    private static bool WordTablesContainLinks(DocumentWrapper doc)
    {
      using (var tables = doc.Tables)
      {
        return WordTablesContainLinks(tables);
      }
    }

    private static bool WordTablesContainLinks(RangeWrapper range)
    {
      using (var tables = range.Tables)
      {
        return WordTablesContainLinks(tables);
      }
    }

    /// <summary>
    /// Only the presence of the link tag matters; the tag's content is not parsed here.
    /// </summary>
    private static bool WordTablesContainLinks(TablesWrapper tables)
    {
      bool found = false;

      foreach (TableWrapper tableWrapper in tables)
      {
        using (tableWrapper)
        {
          if (tableWrapper.ContainsTag(LinkInfo.TagName))
          {
            found = true;
            break;
          }
        }
      }

      return found;
    }

    /// <summary>
    /// The answer is cached as true or false. For an unsaved document with an empty Path,
    /// Path.Combine returns the Name alone as the key. The scan runs in two stages: bookmarks,
    /// headers/footers, footnotes and endnotes first; body floating shapes, inline shapes and
    /// tables only when the first stage found nothing.
    /// </summary>
    public static bool ContainsLinkedObjects(DocumentWrapper document)
    {
      bool currentDocumentWasSaved = document.Saved;
      bool containsLinkedObjects = false;
      try
      {
        var fileName = System.IO.Path.Combine(document.Path, document.Name);

        if (!DocumentLinkedObjectCache.TryGetItem(fileName, out containsLinkedObjects))
        {
          containsLinkedObjects = (ContainsInlineTextLinks(document) || SectionWrapperContainsLinks(document)
            || FootnotesContainLinks(document) || EnotesContainLinks(document));
          if (containsLinkedObjects == false)
          {
            containsLinkedObjects = FloatingShapesContainLinks(document) || InlineShapesContainLinks(document) || WordTablesContainLinks(document);
          }
          DocumentLinkedObjectCache.Add(fileName, containsLinkedObjects);
        }

      }
      finally
      {
        // Runs even when a COM call throws, so the check leaves the document's saved state as it
        // found it.
        document.Saved = currentDocumentWasSaved;
      }

      return containsLinkedObjects;
    }

    /// <summary>
    /// Only inline shapes inside footnotes are checked here; bookmarked text and floating shapes in
    /// footnotes are not. Count is read once before the loop, and each footnote and its range are
    /// disposed per iteration.
    /// </summary>
    private static bool FootnotesContainLinks(DocumentWrapper document)
    {
      using (var footnotes = document.Footnotes)
      {
        bool found = false;

        for (int notesIndex = footnotes.Count, i = 0; i < notesIndex; ++i)
        {
          using (var footnote = footnotes[i])
          {
            using (var footNoteRange = footnote.Range)
            {
              if (InlineShapesContainLinks(footNoteRange))
              {
                found = true;
                break;
              }
            }
          }
        }

        return found;
      }
    }

    /// <summary>
    /// This mirrors FootnotesContainLinks for endnotes: inline shapes only, with Count read once.
    /// </summary>
    private static bool EnotesContainLinks(DocumentWrapper document)
    {
      using (var enotes = document.Endnotes)
      {
        bool found = false;

        for (int notesIndex = enotes.Count, i = 0; i < notesIndex; ++i)
        {
          using (var enote = enotes[i])
          {
            using (var footNoteRange = enote.Range)
            {
              if (InlineShapesContainLinks(footNoteRange))
              {
                found = true;
                break;
              }
            }
          }
        }

        return found;
      }
    }

    /// <summary>
    /// For each section, headers are tested before footers, and the loop stops at the first section
    /// where either reports a link.
    /// </summary>
    private static bool SectionWrapperContainsLinks(DocumentWrapper document)
    {
      using (var sections = document.Sections)
      {
        bool found = false;

        for (int sectionIndex = sections.Count, i = 0; i < sectionIndex; ++i)
        {
          using (var section = sections[i])
          {
            if (HeadersContainLinks(section) || FootersContainLinks(section))
            {
              found = true;
              break;
            }
          }
        }

        return found;
      }
    }

    private static bool HeadersContainLinks(SectionWrapper section)
    {
      using (var headersFooters = section.Headers)
      {
        return HeaderFootersContainLinks(headersFooters);
      }
    }

    private static bool FootersContainLinks(SectionWrapper section)
    {
      using (var headersFooters = section.Footers)
      {
        return HeaderFootersContainLinks(headersFooters);
      }
    }

    /// <summary>
    /// Every value of WordHeaderFooterIndex is tried in both collections. Each header or footer
    /// range gets the full range check (bookmarks, floating shapes, inline shapes, tables), so
    /// links anywhere in it count.
    /// </summary>
    private static bool HeaderFootersContainLinks(HeadersFootersWrapper headersFooters)
    {
      bool found = false;

      foreach (WordHeaderFooterIndex index in Enum.GetValues(typeof(WordHeaderFooterIndex)))
      {
        using (var headerFooter = headersFooters[index])
        {
          using (var range = headerFooter.Range)
          {
            if (ContainsLinkedObjects(range))
            {
              found = true;
              break;
            }
          }
        }
      }

      return found;
    }

    private static bool InlineShapesContainLinks(DocumentWrapper document)
    {
      using (var inlineShapes = document.InlineShapes)
      {
        return InlineShapesContainLinks(inlineShapes);
      }
    }

    /// <summary>
    /// The loop indexes from 0 to Count-1, with Count read once. Each inline shape wrapper is
    /// disposed inside the loop, including the one that ends the search.
    /// </summary>
    private static bool InlineShapesContainLinks(InlineShapesWrapper inlineShapes)
    {
      bool found = false;
      for(int i = 0, shapesCount = inlineShapes.Count; i < shapesCount; ++i)
      {
        using (var shape = inlineShapes[i])
        {
          if (shape.ContainsTag(LinkInfo.TagName))
          {
            found = true;
            break;
          }
        }
      }
      return found;
    }

    /// <summary>
    /// Document-wide floating shapes, with charts skipped in the same way as the range overload.
    /// </summary>
    private static bool FloatingShapesContainLinks(DocumentWrapper document)
    {
      using (var shapes = document.Shapes)
      {
        bool found = false;

        foreach (FloatingShapeWrapper shape in shapes)
        {
          using (shape)
          {
            if (IsPresCenterChart(shape))
              continue;

            if (shape.ContainsTag(LinkInfo.TagName))
            {
              found = true;
              break;
            }
          }
        }

        return found;
      }
    }

    #endregion
    #endregion

    #region selection containing linked objects

    /// <summary>
    /// The selection's first character position is passed down so IsValidTextLink can tell whether
    /// the cursor lies inside a text link. The range overload defaults this to -1, which means
    /// "inside".
    /// </summary>
    public static bool CanGoToSource(SelectionWrapper selection, ref bool isSingleLinkedObject,
                                     ref bool multipleLinksInSingleTextBox, ref bool isAnyUnlinkedShape)
    {

      using (RangeWrapper range = selection.Range)
      {
        int firstCharPos = selection.FirstCharacterPos;
        return CanGoToSource(range, ref isSingleLinkedObject, ref multipleLinksInSingleTextBox, ref isAnyUnlinkedShape, firstCharPos);
      }
    }

    /// <summary>
    /// Returns true when foundCount &gt; 0. foundCount adds up tagged floating shapes, tagged
    /// inline shapes, text-link destinations and tagged tables; tables count only when the
    /// selection is inside the anchor area. Example: two floating shapes, one tagged, and nothing
    /// else gives foundCount 1 and unlinkedShapeCount 1, so isSingleLinkedObject and
    /// isAnyUnlinkedShape are both true.
    /// </summary>
    public static bool CanGoToSource(RangeWrapper range, ref bool isSingleLinkedObject,
                                     ref bool multipleLinksInSingleTextBox, ref bool isAnyUnlinkedShape,
                                     int firstCharPos = -1)
    {
      int foundCount = 0;
      int unlinkedShapeCount = 0;
      // Reset here and then overwritten by each non-chart floating shape in the loop. The final
      // value is the one reported by the last shape examined.
      multipleLinksInSingleTextBox = false;
      using (var shapeRange = range.ShapeRange)
      {
        try
        {
          int shapeCount = shapeRange.Count;
          // Every floating shape starts as unlinked, and each tagged one is subtracted. Chart
          // shapes skipped below stay in the count and so make isAnyUnlinkedShape true.
          unlinkedShapeCount += shapeCount;
          if (shapeCount > 0)
          {
            foreach (FloatingShapeWrapper shape in shapeRange)
            {
              using (shape)
              {
                if (IsPresCenterChart(shape))
                  continue;

                if (shape.ContainsTag(LinkInfo.TagName))
                {
                  foundCount++;
                  unlinkedShapeCount--;
                }
                // Text links inside a text box or canvas are gathered only to set
                // multipleLinksInSingleTextBox. The list is disposed at once and adds nothing to
                // foundCount.
                BaseLinkDestination.Dispose(GetLinkedInlineTextObjects(shape, out multipleLinksInSingleTextBox));
              }
            }
          }
        }
        catch (COMException com)
        {
          //Just means there are no shapes to check
          const int oracleMissingInlineReference1 = unchecked((int)0x800A1066);
          // Only these two COM error codes are swallowed; any other COMException propagates to the
          // caller.
          const int oracleMissingInlineReference2 = unchecked((int)0x800A16DC);
          if (oracleMissingInlineReference1 != com.ErrorCode &&
              oracleMissingInlineReference2 != com.ErrorCode)
            throw;
        }

        using (var inlineShapeRange = range.InlineShapes)
        {
          int inlineShapeCount = inlineShapeRange.Count;
          unlinkedShapeCount += inlineShapeCount;

          for (int shapeIndex = 0; shapeIndex < inlineShapeCount; ++shapeIndex)
          {
            using (var inlineShape = inlineShapeRange[shapeIndex])
            {
              if (inlineShape.ContainsTag(LinkInfo.TagName))
              {
                foundCount++;
                unlinkedShapeCount--;
              }
            }
          }
          List<ILinkDestination> string_links = null;
          try
          {
            // When the range text is exactly "/", bookmarked text is searched only if the range
            // holds no inline shapes, and no cursor position is passed. Any other text is searched
            // with firstCharPos, so links the cursor lies before are filtered out.
            if ("/".Equals(range.Text))
            {
              if (inlineShapeCount == 0)
              {
                using (var app = range.Application)
                  string_links = GetLinkedInlineTextObjects(app, range);
                foundCount += string_links.Count;
              }
            }
            else
            {
              using (var app = range.Application)
                string_links = GetLinkedInlineTextObjects(app, range, null, firstCharPos);
              foundCount += string_links.Count;
            }
          }
          finally
          {
            // The destinations are disposed in finally even if counting or the lookup throws,
            // since only their count is needed.
            DisposableListManager.DisposeAndClear(string_links);
          }
        }

        // Tables count only when the selection lies between the table's TL and BR anchors. That
        // check can also prune extra MELMEFEN bookmarks in the table.
        if (range.IsWithinTable && IsSelectionWithinLinkedTableArea(range))
        {
          using (var tables = range.Tables)
          {
            foreach (TableWrapper table in tables)
            {
              using (table)
              {
                if (table.ContainsTag(LinkInfo.TagName))
                {
                  foundCount++;
                }
              }
            }
          }
        }

        // Both flags are set after all counting. isSingleLinkedObject stays false when two or more
        // links are found.
        isSingleLinkedObject = false;
        isAnyUnlinkedShape = unlinkedShapeCount != 0;

        switch (foundCount)
        {
          case 0:
            try
            {
              // If reading Count throws a COMException, the flag keeps its false value.
              isSingleLinkedObject = shapeRange.Count == 1; //need this here for when text boxes contain a picture only
            }
            catch (COMException)
            {
            }
            break;
          case 1:
            isSingleLinkedObject = true;
            break;
        }
      }

      return (foundCount > 0);
    }

    #endregion

    #region linked objects

    /// <summary>
    /// Shape collections, inline shapes and the document are taken from the range and released when
    /// the call returns. No selection is passed, so bookmarked text is not filtered to selected
    /// table cells.
    /// </summary>
    public static List<ILinkDestination> GetLinkedObjects(ApplicationWrapper app, RangeWrapper range)
    {
      using (var shapeRange = range.ShapeRange)
      {
        using (var inlineShapeRange = range.InlineShapes)
        {
          using (var doc = range.Document)
          {
            return GetLinkedObjects(app, doc, shapeRange, inlineShapeRange, range, true);
          }
        }
      }
    }

    /// <summary>
    /// Passing the selection makes the bookmark scan keep only links inside the selected table
    /// cells when the selection has cells.
    /// </summary>
    public static List<ILinkDestination> GetLinkedObjects(ApplicationWrapper app, SelectionWrapper selection)
    {
      using (var shapeRange = selection.ShapeRange)
      {
        using (var doc = selection.Document)
        {
          using (var inlineShapeRange = selection.InlineShapes)
          {
            using (var selectionRange = selection.Range)
            {
              return GetLinkedObjects(app, doc, shapeRange, inlineShapeRange, selectionRange, false, selection);
            }
          }
        }
      }
    }

    /// <summary>
    /// Collects destinations in this order: tagged floating shapes, tagged inline shapes, text
    /// links in selectionRange, then tagged tables in selectionRange. Nothing is deduplicated here,
    /// unlike the whole-document overload. Null shape collections and a null selectionRange are
    /// skipped, and doc.Saved is restored in finally.
    /// </summary>
    public static List<ILinkDestination> GetLinkedObjects(ApplicationWrapper app, DocumentWrapper doc,
                                                          IEnumerable<FloatingShapeWrapper> shapeRange,
                                                          IEnumerable<InlineShapeWrapper> inlineShapeRange, RangeWrapper selectionRange,
                                                          bool checkTextBoxLinks = false,
                                                          SelectionWrapper selection = null)
    {
      bool saved = doc.Saved;
      var foundObjects = new List<ILinkDestination>();
      try
      {
        if (shapeRange != null)
          foreach (FloatingShapeWrapper shape in shapeRange)
          {
            string tags = null;
            if (shape.TryGetTag(LinkInfo.TagName, out tags))
            {
              // The raw tag string is parsed into a LinkInfo, and WordLinkInfoHelper turns it into
              // one or more destinations tied to this shape.
              var li = new LinkInfo(tags);
              foundObjects.AddRange(WordLinkInfoHelper.GetLinkDestinations(app, li, shape));
            }
          }

        if (inlineShapeRange != null)
          foreach (InlineShapeWrapper shape in inlineShapeRange)
          {
            using (shape)
            {
              string tags = null;
              if (shape.TryGetTag(LinkInfo.TagName, out tags))
              {
                var li = new LinkInfo(tags);
                foundObjects.AddRange(WordLinkInfoHelper.GetLinkDestinations(app, li, shape));
              }
            }
          }

        // When selectionRange is null, the called overload returns an empty list, so AddRange adds
        // nothing.
        foundObjects.AddRange(GetLinkedInlineTextObjects(app, selectionRange, selection));

        if (selectionRange != null)
        {
          using (var tables = selectionRange.Tables)
          {
            foreach (TableWrapper table in tables)
            {
              using (table)
              {
                string tags = null;
                if (table.TryGetTag(LinkInfo.TagName, out tags))
                {
                  var li = new LinkInfo(tags);
                  foundObjects.AddRange(WordLinkInfoHelper.GetLinkDestinations(li, table));
                }
              }
            }
          }
        }
      }
      finally
      {
        doc.Saved = saved;
      }

      return foundObjects;
    }

    public static List<ILinkDestination> GetLinkedObjects(ApplicationWrapper app, DocumentWrapper doc)
    {
      return GetLinkedObjects(app, doc, LinkedItemsToGet.All);
    }

    /// <summary>
    /// Works in two phases. First every floating and inline shape wrapper is gathered into two
    /// lists from the body, unlinked headers and footers, footnotes, endnotes and text-frame
    /// contents. Then the tagged ones are turned into destinations. Results go into a Dictionary
    /// keyed by long through AddWithUpdate, so at most one destination per key is returned.
    /// foundTags records alternative texts seen so far, so a repeated one gets fresh tags.
    /// </summary>
    public static List<ILinkDestination> GetLinkedObjects(ApplicationWrapper app, DocumentWrapper doc,
      LinkedItemsToGet toGet)
    {
      bool saved = doc.Saved;
      var foundObjects = new Dictionary<long, ILinkDestination>();
      var foundTags = new List<string>();
      var inlineShapes = new List<InlineShapeWrapper>();
      var floatingShapes = new List<FloatingShapeWrapper>();

      try
      {
        // Declared outside the section loop, so header shapes are deduplicated across all sections
        // and added to floatingShapes once, after the loop.
        var headerFooterShapes = new List<FloatingShapeWrapper>();

        using (var shapeRange = doc.Shapes)
        {
          // The lists take ownership of every wrapper added to them; all are disposed together in
          // the finally block.
          floatingShapes.AddRange(shapeRange);
        }

        using (var shapeRange = doc.InlineShapes)
        {
          inlineShapes.AddRange(shapeRange);
        }

        using (var sections = doc.Sections)
        {
          foreach (SectionWrapper section in sections)
          {
            using (section)
            {
              // For each header/footer index, the Headers and Footers collections are opened anew
              // and released after that index.
              foreach (WordHeaderFooterIndex index in Enum.GetValues(typeof(WordHeaderFooterIndex)))
              {
                using (var headersFooters = section.Headers)
                {
                  using (var headerFooter = headersFooters[index])
                  {
                    using (var range = headerFooter.Range)
                    {
                      // A header marked LinkToPrevious shows the previous section's content, so
                      // scanning it again would gather the same shapes twice.
                      if (!headerFooter.LinkToPrevious)
                      {
                        using (var shapeRange = headerFooter.Shapes)
                        {
                          foreach (FloatingShapeWrapper shape in shapeRange)
                          {
                            // Header shapes are deduplicated by ID across all sections. For
                            // example, shapes with IDs 5 and 6 followed by 5 and 7 leave 5, 6 and
                            // 7 in headerFooterShapes. filteredList never holds more than the
                            // current shape.
                            if (headerFooterShapes.Count == 0)
                              headerFooterShapes.Add(shape);
                            else
                            {
                              var filteredList = new List<FloatingShapeWrapper>();

                              if (
                                !headerFooterShapes.Any(
                                  s => s.ID == shape.ID))
                              {
                                filteredList.Add(shape);
                              }

                              headerFooterShapes.AddRange(filteredList);
                              filteredList.Clear();
                            }
                          }
                        }
                        using (var inlineShapesRange = range.InlineShapes)
                        {
                          inlineShapes.AddRange(inlineShapesRange);

                        }
                      }
                    }
                  }
                }

                // Only inline shapes are gathered from footers; their floating shapes are not read
                // here.
                using (var headersFooters = section.Footers)
                {
                  using (var headerFooter = headersFooters[index])
                  {
                    if (!headerFooter.LinkToPrevious)
                    {
                      using (var range = headerFooter.Range)
                      {
                        using (var inlineShapesRange = range.InlineShapes)
                        {
                          inlineShapes.AddRange(inlineShapesRange);

                        }
                      }
                    }
                  }
                }
              }

            }
          }
        }
        // Appended after the section loop so each distinct header shape is processed and disposed
        // once, together with the body shapes.
        floatingShapes.AddRange(headerFooterShapes);

        using (var footnotes = doc.Footnotes)
        {
          foreach (FootnoteWrapper footnote in footnotes)
          {
            using (footnote)
            {
              using (var footNoteRange = footnote.Range)
              {
                inlineShapes.AddRange(footNoteRange.InlineShapes);
              }
            }
          }
        }

        using (var enotes = doc.Endnotes)
        {
          foreach (EndnoteWrapper enote in enotes)
          {
            using (enote)
            {
              using (var footNoteRange = enote.Range)
              {
                inlineShapes.AddRange(footNoteRange.InlineShapes);
              }
            }
          }
        }

        // Each floating shape is handled twice over: a tagged shape yields destinations, and a
        // text box or AutoShape contributes the tagged inline shapes in its text frame to the
        // inline list, which the next loop processes.
        foreach (FloatingShapeWrapper shape in floatingShapes)
        {
          if (shape.ContainsTag(LinkInfo.TagName))
          {
            List<ILinkDestination> linkedObjects =  GetLinkedObjectsImpl(app, doc, toGet, ref foundTags, shape);
            foundObjects.AddWithUpdate(linkedObjects);
          }

          var type = shape.Type;
          if ((type == ShapeType.TextBox) || (type == ShapeType.AutoShape))
          {
            using (var textRange = shape.TextFrame)
            {
              using (var shapeRange = textRange.TextRange)
              {
                using (var innerLinks = shapeRange.InlineShapes)
                {
                    inlineShapes.AddRange(innerLinks.Where(ns => ns.ContainsTag(LinkInfo.TagName)));
                }
              }
            }
          }
        }

        foreach (InlineShapeWrapper shape in inlineShapes)
        {
          if (shape.ContainsTag(LinkInfo.TagName))
          {
            List<ILinkDestination> linkedObjects = GetLinkedObjectsImpl(app, doc, toGet, ref foundTags, shape);
            foundObjects.AddWithUpdate(linkedObjects);
          }
        }

        // Bookmarked text links and table anchors are added last, after all shapes, through the
        // same keyed dictionary.
        foundObjects.AddWithUpdate(GetLinkedInlineTextObjects(app, doc));
        foundObjects.AddWithUpdate(GetLinkedTableObjects(doc));
      }
      finally
      {
        DisposableListManager.DisposeAndClear(floatingShapes);
        DisposableListManager.DisposeAndClear(inlineShapes);
        // Disposes every gathered shape, including header shapes and text-frame inline shapes, and
        // restores the saved flag even on failure.
        doc.Saved = saved;
      }
      return foundObjects.Values.ToList();
    }
    
    /// <summary>
    /// The LinkInfo is parsed before any reset, so a duplicate shape gets its link tag rewritten
    /// from the same data. Example: two shapes whose AlternativeText is "T1": the first is
    /// recorded; the second is found in foundTags and gets a cleared AlternativeText and a new
    /// MELMEFENId.
    /// </summary>
    private static List<ILinkDestination> GetLinkedObjectsImpl(ApplicationWrapper app, 
      DocumentWrapper doc, LinkedItemsToGet toGet, ref List<string> foundTags, FloatingShapeWrapper shape)
    {
      var foundObjects = new List<ILinkDestination>();
      LinkInfo li = new LinkInfo(shape.GetTag(LinkInfo.TagName));

      if (!foundTags.Contains(shape.AlternativeText))
      {
        foundTags.Add(shape.AlternativeText);
      }
      else
      {
        ResetLinkedObjectTags(doc, shape, li);
      }

      if (ItemFitsCriteria(li, toGet) == true)
      {
        foundObjects.AddRange(WordLinkInfoHelper.GetLinkDestinations(app, li, shape));
      }

      return foundObjects;
    }

    /// <summary>
    /// Same duplicate handling as the floating-shape version. In addition, destinations whose
    /// DestinationId is 0 or negative get a generated id written back through UpdateLinkInfo. The
    /// list used for that repair is disposed in finally, and a second GetLinkDestinations call
    /// supplies the list that is returned.
    /// </summary>
    private static List<ILinkDestination> GetLinkedObjectsImpl(ApplicationWrapper app,
     DocumentWrapper doc, LinkedItemsToGet toGet, ref List<string> foundTags, InlineShapeWrapper shape)
    {
      var foundObjects = new List<ILinkDestination>();
      LinkInfo li = new LinkInfo(shape.GetTag(LinkInfo.TagName));

      if (!foundTags.Contains(shape.AlternativeText))
      {
        foundTags.Add(shape.AlternativeText);
      }
      else
      {
        ResetLinkedObjectTags(doc, shape, li);
      }

      if (ItemFitsCriteria(li, toGet) == true)
      {
        List<ILinkDestination> destinations = null;
        try
        {
          destinations = WordLinkInfoHelper.GetLinkDestinations(app, li, shape);
          //Check and add missing DestinationID in LinkInfos.
          foreach (var destination in destinations.Where(l => l.LinkInfo.DestinationId <= 0))
          {
            destination.LinkInfo.GenerateDestinationId();
            destination.UpdateLinkInfo();
          };
          foundObjects.AddRange(WordLinkInfoHelper.GetLinkDestinations(app, li, shape));
        }
        finally
        {
          DisposableListManager.DisposeAndClear(destinations);
        }
      }

      return foundObjects;
    }

    /// <summary>
    /// A null document yields an empty list rather than an exception. All document bookmarks are
    /// handed to the bookmark overload.
    /// </summary>
    private static List<ILinkDestination> GetLinkedInlineTextObjects(ApplicationWrapper app, DocumentWrapper doc)
    {
      var linkDestinations = new List<ILinkDestination>();

      if (doc == null)
        return linkDestinations;

      using (var bookmarks = doc.Bookmarks)
      {
        linkDestinations.AddRange(GetLinkedInlineTextObjects(app, bookmarks));
      }

      return linkDestinations;
    }

    /// <summary>
    /// The selection and firstCharPos are only passed through; the bookmark overload uses them to
    /// drop links outside the selected cells or before the cursor.
    /// </summary>
    private static List<ILinkDestination> GetLinkedInlineTextObjects(ApplicationWrapper app, RangeWrapper range, SelectionWrapper selection = null, int firstCharPos = -1)
    {
      var linkDestinations = new List<ILinkDestination>();

      if (range == null)
        return linkDestinations;

      using (var bookmarks = range.Bookmarks)
      {
        linkDestinations.AddRange(GetLinkedInlineTextObjects(app, bookmarks, selection, firstCharPos));
      }

      return linkDestinations;
    }

    private static List<ILinkDestination> GetLinkedTableObjects(DocumentWrapper doc)
    {
      var linkDestinations = new List<ILinkDestination>();

      if (doc == null)
        return linkDestinations;

      using (var bookmarks = doc.Bookmarks)
      {
        linkDestinations.AddRange(GetLinkedTableObjects(bookmarks));
      }

      return linkDestinations;

    }

    private static bool ContainsInlineTextLinks(DocumentWrapper document)
    {
      bool found = false;
      if (document != null)
      {
        using (var bookmarks = document.Bookmarks)
        {
          found = ContainsInlineTextLinks(bookmarks);
        }
      }
      return found;
    }

    private static bool ContainsInlineTextLinks(RangeWrapper range)
    {
      bool found = false;
      if (range != null)
      {
        using (var bookmarks = range.Bookmarks)
        {
          found = ContainsInlineTextLinks(bookmarks);
        }
      }
      return found;
    }

    /// <summary>
    /// Bookmarks whose names begin with an underscore are hidden bookmarks in Word, and both link
    /// prefixes begin with one. ShowHidden is turned on so the loop sees them, and the old value is
    /// restored in finally.
    /// </summary>
    private static bool ContainsInlineTextLinks(BookmarksWrapper bookmarks)
    {
      bool found = false;
      if (bookmarks != null)
      {
        var showHiddenBookmarksCurrent = bookmarks.ShowHidden;
        try
        {
          bookmarks.ShowHidden = true;
          foreach (BookmarkWrapper bookmark in bookmarks)
          {
            using (bookmark)
            {
              if (s_destinationIDBookmarkFindingRegex.Match(bookmark.Name).Success)
              {
                found = true;
                break;
              }
            }
          }
        }
        finally
        {
          bookmarks.ShowHidden = showHiddenBookmarksCurrent;
        }
      }

      return found;
    }

    /// <summary>
    /// For each matching bookmark whose range carries the link tag, a valid link yields
    /// destinations and an invalid one is queued for cleanup. When a selection is given and it has
    /// cells, bookmarks outside the first selected cell are skipped. Older links without a
    /// destination id get one before their destinations are built.
    /// </summary>
    private static List<ILinkDestination> GetLinkedInlineTextObjects(ApplicationWrapper app, BookmarksWrapper bookmarks, SelectionWrapper selection = null, int firstCharPos = -1)
    {
      var linkDestinations = new List<ILinkDestination>();
      if (bookmarks == null)
        return linkDestinations;

      var linksWithMissingAttributes = new List<RangeWrapper>();
      var showHiddenBookmarksCurrent = bookmarks.ShowHidden;
      try
      {
        bookmarks.ShowHidden = true;

        foreach (BookmarkWrapper bookmark in bookmarks)
        {
          using (bookmark)
          {
            if (selection != null)
            {
              using (CellsWrapper cells = selection.Cells) //If cells > 0 selection is in a table
              {
                using (RangeWrapper bkRange = bookmark.Range)
                {
                  if (cells != null && (!IsBookmarkInSelectedCells(cells, bkRange))) continue; //we do not want links outside selection
                }
              }
            }

            if (s_destinationIDBookmarkFindingRegex.Match(bookmark.Name).Success)
            {
              string tag = null;
              using (RangeWrapper bookmarkRange = bookmark.Range)
              {
                if (bookmarkRange.Tags.TryGetTag(LinkInfo.TagName, out tag))
                {
                  var li = new LinkInfo(tag);
                  bool cursorInsideLink;
                  if (IsValidTextLink(bookmarkRange, li, out cursorInsideLink, firstCharPos))
                  {
                    if (!cursorInsideLink)
                      continue; //we do not want links outside selection/cursor
                    GenerateLinkIdsForOldLinks(app, li, bookmarkRange);
                    var destinations = WordLinkInfoHelper.GetLinkDestinations(app, li, bookmarkRange);
                    linkDestinations.AddRange(destinations);
                  }
                  else
                  {
                    // A Duplicate is stored because bookmarkRange is disposed when its using block
                    // ends.
                    linksWithMissingAttributes.Add(bookmarkRange.Duplicate);
                  }
                }
              }
            }
          }
        }
      }
      finally
      {
        bookmarks.ShowHidden = showHiddenBookmarksCurrent;
      }

      // Cleanup runs only after the enumeration has finished and ShowHidden is restored, so
      // bookmarks are not deleted from the collection while it is being enumerated. The duplicated
      // ranges are then released.
      linksWithMissingAttributes.ForEach(CleanupLinkedObject);
      DisposableListManager.DisposeAndClear(linksWithMissingAttributes);

      return linkDestinations;
    }

    /// <summary>
    /// Only bottom-right anchors drive the work; each is paired with its top-left twin by name.
    /// handledBookmarks stops the same name from being processed twice. There are four outcomes:
    /// neither anchor in a cell removes the table link; one anchor in a cell recreates the other
    /// from the CIQAD distances or deletes it; both in cells either recovers from a table split or
    /// merge, or re-anchors after a cut and paste.
    /// </summary>
    private static List<ILinkDestination> GetLinkedTableObjects(BookmarksWrapper bookmarks)
    {
        var linkDestinations = new List<ILinkDestination>();
        var checkedLinkDestinations = new List<ILinkDestination>();
        var handledBookmarks = new List<string>();

        if (bookmarks == null)
            return linkDestinations;

        var showHiddenBookmarksCurrent = bookmarks.ShowHidden;
        try
        {
            bookmarks.ShowHidden = true;

            foreach (BookmarkWrapper bookmark in bookmarks)
            {
                using (bookmark)
                {
                    if (handledBookmarks.Contains(bookmark.Name))
                        continue;

                    handledBookmarks.Add(bookmark.Name);

                    if (DestinationIdTableBookmarkBrFindingRegex.Match(bookmark.Name).Success)
                    {
                        // For example "_MELMEFENTabcBR" becomes "_MELMEFENTabcTL".
                        string bkmkTl = ConvertBookmarkNameToTopLeft(bookmark.Name);
                        BookmarkWrapper bkmkBr = bookmark;
                        using (RangeWrapper rangeBR = bkmkBr.Range)
                        {
                            using (CellWrapper cellBR = GetCellFromBookmark(bkmkBr.Name, rangeBR))
                            {
                                using (DocumentWrapper doc = rangeBR.Document)
                                {
                                    using (BookmarkWrapper bkmkTlWrapper = GetBookmark(bkmkTl, doc))
                                    {
                                        // Without a top-left twin the pair is skipped; continue
                                        // still disposes every enclosing using.
                                        if (bkmkTlWrapper == null)
                                            continue;
                                        using (RangeWrapper rangeTl = bkmkTlWrapper.Range)
                                        {
                                            using (var cellTl = GetCellFromBookmark(bkmkTl, rangeTl))
                                            {
                                                using (DocumentWrapper tlDoc = rangeTl.Document)
                                                {
                                                    // Neither anchor lies in a table cell any more, so
                                                    // the link tag, the CIQAD and MELMEFENId tags and
                                                    // the anchor bookmarks are removed from the table
                                                    // holding the BR range.
                                                    if (cellTl == null && cellBR == null)
                                                    {
                                                        using (TableWrapper table = rangeBR.GetFirstTable())
                                                        {
                                                            CleanupLinkedTableObject(table);
                                                        }
                                                    }
                                                    else if (cellBR != null && cellTl == null)
                                                    {
                                                        // With the BR cell as the stable one (isTopLeft
                                                        // false), the TL position is computed backwards from
                                                        // it. If no MARK cell is there, the TL bookmark is
                                                        // deleted.
                                                        if (!MoveBookmarkIfNeeded(bkmkBr, cellBR, bkmkTl, false))
                                                        {
                                                            //cannot recover
                                                            DeleteBookmark(bkmkTl, doc);
                                                        }

                                                        checkedLinkDestinations = AddLinkIfLinkInfoFound(cellBR.Table);
                                                    }
                                                    else if (cellBR == null && cellTl != null)
                                                    {
                                                        // With the TL cell as the stable one, the BR
                                                        // position is computed forwards from it. If no MARK
                                                        // cell is there, the BR bookmark is deleted.
                                                        if (!MoveBookmarkIfNeeded(bkmkTlWrapper, cellTl, bkmkBr.Name, true))
                                                        {
                                                            //cannot recover
                                                            DeleteBookmark(bkmkBr.Name, tlDoc);
                                                        }
                                                        checkedLinkDestinations = AddLinkIfLinkInfoFound(cellTl.Table);
                                                    }
                                                    else
                                                    {
                                                        using (TableWrapper tableTl = cellTl.Table)
                                                        {
                                                            using (TableWrapper tableBr = cellBR.Table)
                                                            {
                                                                using (RangeWrapper tableTlRange = tableTl.Range)
                                                                {
                                                                    using (RangeWrapper tableBrRange = tableBr.Range)
                                                                    {
                                                                        //detect if table has been merged or split, then the bookmarks are shifted and links get damaged
                                                                        if (!tableTlRange.Start.Equals(tableBrRange.Start))
                                                                        {
                                                                            // Example: CIQAD gives 3 rows and 2 columns. A BR
                                                                            // cell at (5,4) puts the expected TL at (2,2), and a
                                                                            // TL cell at (1,1) puts the expected BR at (4,3).
                                                                            // The ref values start at -1 and are always
                                                                            // overwritten.
                                                                            int rowCount = -1, colCount = -1;
                                                                            GetAnchorCellExpectedDistances(tableBr, ref rowCount, ref colCount);

                                                                            //expected top left position, counted back from the bottom right anchor
                                                                            int refRow = cellBR.RowIndex - rowCount;
                                                                            int refCol = cellBR.ColumnIndex - colCount;

                                                                            //expected bottom right position, counted on from the top left anchor
                                                                            int movedRefRow = cellTl.RowIndex + rowCount;
                                                                            int movedRefCol = cellTl.ColumnIndex + colCount;

                                                                            bool isTopLeft;
                                                                            //detection for table that was split
                                                                            if (IsMarkAtCellInTable(tableBr, refRow, refCol))
                                                                            {
                                                                                using (var cellTopLeft = tableBr.Cell(refRow, refCol))
                                                                                {
                                                                                    CreateBookmarkAtCell(cellTopLeft, bkmkTlWrapper.Name);
                                                                                }

                                                                                isTopLeft = true;
                                                                            }
                                                                            //detection for table that has been merged
                                                                            else if (IsMarkAtCellInTable(tableTl, movedRefRow, movedRefCol))
                                                                            {
                                                                                using (var cellBottomRight = tableTl.Cell(movedRefRow, movedRefCol))
                                                                                {
                                                                                    CreateBookmarkAtCell(cellBottomRight, bkmkBr.Name);
                                                                                }

                                                                                isTopLeft = false;
                                                                            }
                                                                            else
                                                                            {
                                                                                //cannot recover, delete this bookmark
                                                                                isTopLeft = true;
                                                                                DeleteBookmark(bkmkTl, doc);
                                                                            }

                                                                            //retrieve link info from the table of either bookmark
                                                                            using (RangeWrapper range = (isTopLeft ? bkmkBr : bkmkTlWrapper).Range)
                                                                            {
                                                                                using (TableWrapper table = range.GetFirstTable())
                                                                                {
                                                                                    checkedLinkDestinations = AddLinkIfLinkInfoFound(table);
                                                                                }
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            //detect if the table destination has been cut/paste, so the bookmarks are not shifted but moved
                                                                            using (RangeWrapper cellTlRange = cellTl.Range)
                                                                            {
                                                                                // Both anchors are in one table, but the TL cell no
                                                                                // longer holds MARK, so TL is recomputed from BR.
                                                                                // The result of MoveBookmarkIfNeeded is not checked
                                                                                // here.
                                                                                if (!cellTlRange.Text.Contains(MARK))
                                                                                {
                                                                                    MoveBookmarkIfNeeded(bkmkBr, cellBR, bkmkTl, false);
                                                                                }
                                                                            }

                                                                            //retrieve link from the bottom right bookmark's table
                                                                            using (TableWrapper table = rangeBR.GetFirstTable())
                                                                            {
                                                                                checkedLinkDestinations = AddLinkIfLinkInfoFound(table);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }

                                                    }
                                                }
                                            }
                                        }
                                        linkDestinations.AddRange(checkedLinkDestinations);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        finally
        {
            bookmarks.ShowHidden = showHiddenBookmarksCurrent;
        }
      
      return linkDestinations;
    }

    /// <summary>
    /// Returns an empty list when the table has no link tag; otherwise it returns the destinations
    /// built from that tag.
    /// </summary>
    private static List<ILinkDestination> AddLinkIfLinkInfoFound(TableWrapper table)
    {
      var containingCheckedLink = new List<ILinkDestination>();

      string linkInfoTag = null;
      if (table.Tags.TryGetTag(LinkInfo.TagName, out linkInfoTag))
      {
        return WordLinkInfoHelper.GetLinkDestinations(new LinkInfo(linkInfoTag), table);
      }

      return containingCheckedLink;
    }

    /// <summary>
    /// isTopLeft says which anchor is stable. True moves forward from a stable TL; false moves
    /// backward from a stable BR. Example: stable TL at (2,2) with CIQAD counts 3 and 2 targets
    /// (5,4). A bookmark is created, which moves any existing one of that name, only when the
    /// target cell holds MARK; the return value reports whether that happened.
    /// </summary>
    private static bool MoveBookmarkIfNeeded(BookmarkWrapper stableBookmark, CellWrapper stableCell,
                                             string bookmarkToMove, bool isTopLeft)
    {
      using (RangeWrapper stableRange = stableBookmark.Range)
      {
        using (TableWrapper stableTable = stableRange.GetFirstTable())
        {
          {

            int rowCount = -1, colCount = -1;
            GetAnchorCellExpectedDistances(stableTable, ref rowCount, ref colCount);
            int dir = isTopLeft ? 1 : -1;
            int refRow = stableCell.RowIndex + dir * rowCount;
            int refCol = stableCell.ColumnIndex + dir * colCount;

            if (IsMarkAtCellInTable(stableTable, refRow, refCol))
            {
              using (var cell = stableTable.Cell(refRow, refCol))
              {
                CreateBookmarkAtCell(cell, bookmarkToMove);
                return true;
              }
            }
          }

          return false;
        }
      }
    }
    /// <summary>
    /// The result depends only on the first cell in the collection; the loop always stops after it.
    /// </summary>
    private static bool IsBookmarkInSelectedCells(CellsWrapper cells, RangeWrapper bkRange)
    {
      bool exists = false;
      if (cells != null)
      {
        foreach (CellWrapper cell in cells)
        {
          using (cell)
          {
            using (RangeWrapper cellRange = cell.Range)
            {
              if (bkRange.InRange(cellRange)) exists = true;
              break; //no need to check further, also it avoids to break due to varying ranges of content in a cell.
            }
          }
        }
      }
      return exists;
    }

    //Check and add any DestinationID if missing in the link info.
    private static void GenerateLinkIdsForOldLinks(ApplicationWrapper app, LinkInfo linkInfo, RangeWrapper range)
    {
      List<ILinkDestination> destinations = null;
      try
      {
        destinations = WordLinkInfoHelper.GetLinkDestinations(app, linkInfo, range);
        foreach (var destination in destinations.Where(l => l.LinkInfo.DestinationId <= 0))
        {
          destination.LinkInfo.GenerateDestinationId();
          destination.UpdateLinkInfo();
        }
      }
      finally
      {
        DisposableListManager.DisposeAndClear(destinations);
      }
    }

    /// <summary>
    /// This is a merge-style walk over two collections sorted in row-major order. Example: c1 =
    /// (1,1),(1,3) and c2 = (1,2),(1,3): (1,1) is before (1,2), so i1 advances; (1,3) is after
    /// (1,2), so i2 advances; then (1,3) equals (1,3), so the result is true.
    /// </summary>
    private static bool DoCellCollectionsIntersect(CellsWrapper c1, CellsWrapper c2)
    {
      // cells are in sorted order
      // if cell found in both, they intersect

      int i1 = 0, i2 = 0;
      while (i1 < c1.Count && i2 < c2.Count)
      {
        switch (CellIndexComparison(c1[i1], c2[i2]))
        {
          case -1:
            i1++;
            break;
          case 0:
            return true;
          case 1:
            i2++;
            break;
        }
      }
      return false;
    }


    /// <returns>
    /// -1 = left one before right one
    /// 0 = same index
    /// 1 = left index after 
    /// </returns>
    private static int CellIndexComparison(CellWrapper cellA, CellWrapper cellB)
    {
      int rA = cellA.RowIndex;
      int rB = cellB.RowIndex;
      int cA = cellA.ColumnIndex;
      int cB = cellB.ColumnIndex;

      if (rA < rB)
        return -1;
      if (rA == rB)
      {
        if (cA < cB)
          return -1;
        if (cA == cB)
          return 0;
        return 1;
      }
      return 1;
    }

    #endregion

    #region document methods

    /// <summary>
    /// Builds a range from the TL anchor cell to the BR anchor cell using linear cell numbers, row
    /// * columns + column. Example: 4 columns, TL (1,1) → 5 and BR (3,2) → 14, so the end is moved
    /// 9 cells. If merged-cell validation fails or BR is not after TL, the whole table range is
    /// returned. Any exception is logged and null is returned.
    /// </summary>
    public static RangeWrapper GetLinkedRegionRange(TableWrapper table)
    {
      RangeWrapper range = table.Range;
      string destinationId = FindTableBookmark(range);
      string bookmarkNameOfTopLeft = PreMelmefenTableIdBookmarkTag + destinationId + PostMelmefenTableIdBookmarkTagTopLeft;
      string bookmarkNameOfBottomRight = PreMelmefenTableIdBookmarkTag + destinationId + PostMelmefenTableIdBookmarkTagBottomRight;
      try
      {
        using (DocumentWrapper doc = range.Document)
        {
          using (BookmarkWrapper bookmarkOfBottomRight = GetBookmark(bookmarkNameOfBottomRight, doc))
          {
            using (BookmarkWrapper bookmarkOfTopLeft = GetBookmark(bookmarkNameOfTopLeft, doc))
            {
              using (RangeWrapper bottomRightRange = bookmarkOfBottomRight.Range)
              {
                using (
                  CellWrapper bottomRightCell = GetCellFromBookmark(bookmarkOfBottomRight.Name, bottomRightRange))
                {
                  using (RangeWrapper topLeftRange = bookmarkOfTopLeft.Range)
                  {
                    using (CellWrapper topLeftCell = bookmarkOfTopLeft != null
                      ? GetCellFromBookmark(bookmarkNameOfTopLeft, topLeftRange)
                      : null)
                    {
                      using (var columns = table.Columns)
                      {
                        int topLeftInDexCell = topLeftCell.RowIndex * columns.Count + topLeftCell.ColumnIndex;

                        int cellDistance = bottomRightCell.RowIndex * columns.Count +
                                                                    bottomRightCell.ColumnIndex - topLeftInDexCell;

                        using (var validator = new WordTableDestinationValidator(table))
                        {
                          if (validator.ValidateMergedCells() && cellDistance > 0 &&
                              topLeftCell.RowIndex <= bottomRightCell.RowIndex &&
                              topLeftCell.ColumnIndex <= bottomRightCell.ColumnIndex)
                          {
                            // On success the table range is disposed and the new range is returned
                            // in its place; either way the caller owns the range it receives.
                            RangeWrapper wrapper = topLeftCell.Range;
                            wrapper.MoveEnd(WordUnits.wdCell, cellDistance);
                            if (range != null)
                              range.Dispose();
                            return wrapper;
                          }

                          return range;
                        }
                      }

                    }
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception e)
      {
        Logger.Default.Error(e);
        return null;
      }
    }

    #endregion

    #region props
    
    /// <summary>
    /// Canvases are handled by recursion over their items. Text boxes and AutoShapes have the
    /// bookmarks in their text frame searched. The flag becomes true when this shape yields more
    /// than one destination overall. For a canvas, it also keeps the value from the last item
    /// checked, so two items with one link each give 2 and true.
    /// </summary>
    private static List<ILinkDestination> GetLinkedInlineTextObjects(
      FloatingShapeWrapper s, out bool multipleLinksInSingleTextBox)
    {
      if (IsPresCenterChart(s))
      {
        multipleLinksInSingleTextBox = false;
        return new List<ILinkDestination>();
      }

      var type = s.Type;

      var linkDestinations = new List<ILinkDestination>();
      multipleLinksInSingleTextBox = false;
      if (type == ShapeType.Canvas)
      {
        using (var canvasItems = s.CanvasItems)
        {
          foreach (FloatingShapeWrapper item in canvasItems)
          {
            using (item)
            {
              linkDestinations.AddRange(GetLinkedInlineTextObjects(item, out multipleLinksInSingleTextBox));
            }
          }
        }
      }
      else if ((type == ShapeType.TextBox) || (type == ShapeType.AutoShape))
      {
        using (var textRange = s.TextFrame)
        {
          using (var shapeRange = textRange.TextRange)
          {
            using (var app = shapeRange.Application)
            {
              linkDestinations.AddRange(GetLinkedInlineTextObjects(app, shapeRange));
            }
          }
        }
      }
      multipleLinksInSingleTextBox = linkDestinations.Count > 1 || multipleLinksInSingleTextBox;
      return linkDestinations;
    }

    /// <summary>
    /// Only LinkedItemsToGet.All admits an item. GetLinkedObjects(app, doc) passes All, so every
    /// tagged shape is kept there.
    /// </summary>
    private static bool ItemFitsCriteria(LinkInfo li, LinkedItemsToGet criteria)
    {
      switch (criteria)
      {
        case LinkedItemsToGet.All:
          return true;

        case LinkedItemsToGet.ButNotThoseWithScale:
          throw new NotImplementedException();

        case LinkedItemsToGet.ButNotThoseWithZOrder:
          throw new NotImplementedException();

        case LinkedItemsToGet.ButNotTheseWithShape:
          throw new NotImplementedException();

        default:
          throw new NotImplementedException();
      }
    }


    /// <summary>
    /// Writes the next document-wide number from GetNextTag into the shape's MELMEFENId tag. linkInfo is
    /// not read.
    /// </summary>
    public static void SetDisplayTag(DocumentWrapper doc, IShapeWrapper shape, LinkInfo linkInfo)
    {
      string tag = GetNextTag(doc);
      shape.SetTag("MELMEFENId", tag);
    }

    /// <summary>
    /// Same as the shape overload, but for any IWordTags holder. A new number is taken from the
    /// document counter on every call.
    /// </summary>
    public static void SetDisplayTag(DocumentWrapper doc, IWordTags tag, LinkInfo linkInfo)
    {
      string newTag = GetNextTag(doc);
      tag.SetTag("MELMEFENId", newTag);
    }

    /// <summary>
    /// Increments the counter stored in the _MELMEFENLastId custom property and returns it. Example:
    /// stored 7 gives "8". If the property is missing or not an integer, the counter restarts at
    /// "1". The property is deleted before Add so the value can be replaced.
    /// </summary>
    public static string GetNextTag(DocumentWrapper doc)
    {
      int tag = 1;
      using (var custom = doc.CustomProperties)
      {
        string tagString = null;
        if (custom.TryGetValue("_MELMEFENLastId", out tagString))
        {
          if (int.TryParse(tagString, out tag))
          {
            ++tag;
          }
          else
          {
            tag = 1;
          }

          custom.Delete("_MELMEFENLastId");
        }

        custom.Add("_MELMEFENLastId", tag, DocProperties.Number);
      }
      return tag.ToString();
    }

    /// <summary>
    /// An existing MELMEFENId is reused. Only when it is missing is a new number consumed; it is not
    /// written to the range here.
    /// </summary>
    public static string GetDisplayTag(DocumentWrapper doc, RangeWrapper rangeWrapper)
    {

      string str = null;
      if (rangeWrapper.Tags.TryGetTag("MELMEFENId", out str))
      {
        return str;
      }
      return GetNextTag(doc);
    }

    public static string GetDisplayTag(DocumentWrapper doc, TableWrapper tableWrapper)
    {
      string str = null;
      if (tableWrapper.Tags.TryGetTag("MELMEFENId", out str))
      {
        return str;
      }
      return GetNextTag(doc);
    }

    #endregion

    #region object manipulation

    /// <summary>
    /// Returns early when the table range holds 3 or fewer bookmarks. Otherwise the hidden table
    /// bookmarks are sorted into three lists by the TB, BR and TL patterns, and in each list with
    /// more than one entry all but one are deleted. Every enumerated wrapper is kept in
    /// bookmarksList so it can be disposed in finally. Errors are logged and rethrown.
    /// </summary>
    private static void FixMultipleTableLinks(RangeWrapper tableRange)
    {
      using (BookmarksWrapper bookmarks = tableRange.Bookmarks)
      {
        var bookmarksList = new List<BookmarkWrapper>();
        var showHiddenBookmarksCurrent = bookmarks.ShowHidden;
        try
        {
          bookmarks.ShowHidden = true;
          if (bookmarks.Count <= 3)
          {
            return;
          }

          {
            var tableBookmarks = new List<BookmarkWrapper>();
            var topLeftTableBookmarks = new List<BookmarkWrapper>();
            var bottomRightTableBookmarks = new List<BookmarkWrapper>();

            foreach (BookmarkWrapper bookmark in bookmarks)
            {
              bookmarksList.Add(bookmark);

              if (DestinationIdTableBookmarkFindingRegex.Match(bookmark.Name).Success)
              {
                tableBookmarks.Add(bookmark);
              }
              else if (DestinationIdTableBookmarkBrFindingRegex.Match(bookmark.Name).Success)
              {
                topLeftTableBookmarks.Add(bookmark);
              }
              else if (DestinationIdTableBookmarkTlFindingRegex.Match(bookmark.Name).Success)
              {
                bottomRightTableBookmarks.Add(bookmark);
              }
            }

            if (tableBookmarks.Count > 1)
            {
              DeleteNonRelevantMelmefenBookmarks(tableBookmarks);
            }

            if (topLeftTableBookmarks.Count > 1)
            {
              DeleteNonRelevantMelmefenBookmarks(topLeftTableBookmarks);
            }

            if (bottomRightTableBookmarks.Count > 1)
            {
              DeleteNonRelevantMelmefenBookmarks(bottomRightTableBookmarks);
            }
          }
        }
        catch (Exception e)
        {
          Logger.Default.Error(e);
          throw;
        }
        finally
        {
          bookmarks.ShowHidden = showHiddenBookmarksCurrent;
          DisposableListManager.DisposeAndClear(bookmarksList);
        }
        
      }
    }

    /// <summary>
    /// The list is ordered by the key b.Start &amp; b.End. The first bookmark in that order
    /// survives and every later one is deleted.
    /// </summary>
    private static void DeleteNonRelevantMelmefenBookmarks(List<BookmarkWrapper> bkmksToLookIn)
    {
      List<BookmarkWrapper> selectedBookmarks =
        bkmksToLookIn.OrderBy(b => b.Start & b.End).ToList<BookmarkWrapper>();
      for (int i = 1; i < selectedBookmarks.Count; i++)
      {
        selectedBookmarks[i].Delete();
      }
    }

    /// <summary>
    /// Returns the destination id of the first TL or BR anchor found in the range, or null when the
    /// range is null or holds none. Example: prefix + "abc" + "BR" gives "abc".
    /// </summary>
    public static string FindTableBookmark(RangeWrapper range)
    {
      if (range == null)
      {
        return null;
      }
      using (BookmarksWrapper bookmarks = range.Bookmarks)
      {
        var showHiddenBookmarksCurrent = bookmarks.ShowHidden;
        try
        {
          bookmarks.ShowHidden = true;

          foreach (BookmarkWrapper bookmark in bookmarks)
          {
            using (bookmark)
            {
              var isBr = DestinationIdTableBookmarkBrFindingRegex.Match(bookmark.Name);
              var isTl = DestinationIdTableBookmarkTlFindingRegex.Match(bookmark.Name);

              if (isBr.Success || isTl.Success)
              {
                return GetDestinationIDFromBookmark(bookmark.Name);
              }
            }
          }
        }
        finally
        {
          bookmarks.ShowHidden = showHiddenBookmarksCurrent;
        }

        return null;
      }
    }

    /// <summary>
    /// A null id is replaced by a new Guid with its dashes removed, which leaves 32 hex digits. The
    /// id is returned so the caller can store it; both anchor names are built from it.
    /// </summary>
    public static string CreateAnchorCellBookmarks(CellWrapper AnchorCellTopLeft, CellWrapper AnchorCellBottomRight,
                                                   string DestinationID)
    {
      if (DestinationID == null)
        DestinationID = Guid.NewGuid().ToString().Replace("-", "");

      CreateBookmarkAtCell(AnchorCellTopLeft, (PreMelmefenTableIdBookmarkTag + DestinationID + PostMelmefenTableIdBookmarkTagTopLeft));
      CreateBookmarkAtCell(AnchorCellBottomRight, (PreMelmefenTableIdBookmarkTag + DestinationID + PostMelmefenTableIdBookmarkTagBottomRight));

      return DestinationID;
    }

    /// <summary>
    /// The cell range is collapsed first, so the bookmark marks a point in the cell rather than its
    /// whole contents. The wrapper returned by Add is disposed at once. Adding a name that already
    /// exists moves that bookmark, which MoveBookmarkIfNeeded relies on.
    /// </summary>
    public static void CreateBookmarkAtCell(CellWrapper cell, string bookmarkName)
    {
      using (RangeWrapper ccColRange = cell.Range)
      {
        ccColRange.Collapse();
        using (BookmarksWrapper ccColBookmarks = ccColRange.Bookmarks)
        {
          using (ccColBookmarks.Add(bookmarkName)) {}
        }
      }
    }

    /// <summary>
    /// Returns the first cell of the bookmark's range only when the named bookmark is found in the
    /// given range and lies in a table; otherwise it returns null. The caller owns and disposes the
    /// returned cell.
    /// </summary>
    public static CellWrapper GetCellFromBookmark(string bookmarkName, RangeWrapper range)
    {
      CellWrapper cellReturned = null;
      using (BookmarksWrapper bookmarks = range.Bookmarks)
      {
        if (bookmarks.Exists(bookmarkName))
        {
          using (BookmarkWrapper bookmark = bookmarks[bookmarkName])
          {
            using (RangeWrapper bookmarkRange = bookmark.Range)
            {
              using (TablesWrapper tables = bookmarkRange.Tables)
              {
                if (tables.Count > 0)
                {
                  using (var cells = bookmarkRange.Cells)
                  {
                    if (cells.Count > 0)
                    {
                      return cells[0];
                    }
                  }
                }
              }
            }
          }
        }
      }
      return cellReturned;
    }

    #endregion

    #region range methods

    /// <summary>
    /// Returns true only when row and col are non-negative, row is below the row count, col is
    /// below the column count, and that cell's text contains MARK. Example: in a 3-row table, row 3
    /// is rejected before Cell is called.
    /// </summary>
    public static bool IsMarkAtCellInTable(TableWrapper table, int row, int col)
    {
      // Fast bounds checks (plus, accessing cell Range at impossible location causes Word to hang)
      if (row >= 0 && col >= 0)
      {
        using (var rows = table.Rows)
        {
          using (var columns = table.Columns)
          {
            if (row < rows.Count && col < columns.Count)
            {
              using (var cell = table.Cell(row, col))
              {
                using (RangeWrapper cellRange = cell.Range)
                {
                  if (cellRange.Text.Contains(MARK))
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

    /// <summary>
    /// True when the selection's first cell lies inside the TL..BR rectangle of the first table in
    /// the range. Extra MELMEFEN bookmarks are pruned first so FindTableBookmark sees one anchor set.
    /// </summary>
    private static bool IsSelectionWithinLinkedTableArea(RangeWrapper selectionRange)
    {

      using (TablesWrapper tableCollection = selectionRange.Tables)
      {

        // Only the first table of the selection is checked, and its extra anchor bookmarks are
        // pruned before the anchor id is read.
        using (TableWrapper table = tableCollection[0])
        {
          using (RangeWrapper range = table.Range)
          {

            FixMultipleTableLinks(range);

            string destinationId = FindTableBookmark(range);

            if (destinationId == null)
              return false;

            string bookmarkNameTopLeft = PreMelmefenTableIdBookmarkTag + destinationId + PostMelmefenTableIdBookmarkTagTopLeft;
            string bookmarkNameBottomRight = PreMelmefenTableIdBookmarkTag + destinationId + PostMelmefenTableIdBookmarkTagBottomRight;
            using (CellWrapper tlCell = GetCellFromBookmark(bookmarkNameTopLeft, range))
            {
              using (CellWrapper brcell = GetCellFromBookmark(bookmarkNameBottomRight, range))
              {
                if (tlCell == null || brcell == null)
                  return false;

                using (var doc = selectionRange.Document)
                {
                  // The bounds test uses the document's current Selection, not selectionRange
                  // itself.
                  using (var selection = doc.Selection)
                  {
                    using (var selectionCells = selection.Cells)
                    {
                      // A selection that reports one cell but throws when that cell is fetched is
                      // treated as outside the linked area.
                      if (selectionCells.Count == 1)
                      {
                        try
                        {
                          using (var cell = selectionCells[0]) { }
                        }
                        catch (COMException)
                        {
                          return false;
                        }
                      }
                      if (selectionCells.Count >= 1)
                      {
                        using (CellWrapper selectionCell = selectionCells[0])
                        {
                          // The bounds are inclusive. With TL (2,2) and BR (4,3), a selection cell
                          // at (4,3) is inside and one at (5,1) is outside.
                          if (!(selectionCell.RowIndex < tlCell.RowIndex) &&
                              !(selectionCell.RowIndex > brcell.RowIndex) &&
                              !(selectionCell.ColumnIndex < tlCell.ColumnIndex) &&
                              !(selectionCell.ColumnIndex > brcell.ColumnIndex))
                          {
                            return true;
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Returns null when no bookmark of that name exists. Otherwise the caller owns the returned
    /// wrapper.
    /// </summary>
    public static BookmarkWrapper GetBookmark(string bookmarkName, DocumentWrapper doc)
    {
      using (BookmarksWrapper bms = doc.Bookmarks)
      {
        if (bms.Exists(bookmarkName + ""))
        {
          return bms[bookmarkName];
        }
      }
      return null;
    }


    #endregion

    #region Cursor position/selection

    /// <summary>
    /// A selection that claims to be in a table but has no retrievable first cell is taken as
    /// sitting just outside it. This case is recognised only by a COMException whose message starts
    /// with that text; every other exception is rethrown.
    /// </summary>
    public static bool IsSelectionRightOutsideOfTable(SelectionWrapper selection)
    {
      if (selection != null && selection.IsWithinTable)
      {
        try
        {
          using (var selectionCells = selection.Cells)
          {
            using (var selectionCell = selectionCells[0])
            {
              //intentionaly left empty
              return false;
            }
          }
        }
        catch (Exception e)
        {
          if (e is COMException && e.Message.StartsWith("The requested member of the collection does not exist"))
          {
            return true;
          }
          throw;
        }
      }
      return false;
    }

    #endregion

    #region bookmark helpers

    /// <summary>
    /// Does nothing when no bookmark of that name exists.
    /// </summary>
    public static void DeleteBookmark(string bookmarkName, DocumentWrapper doc)
    {
      using (BookmarksWrapper bms = doc.Bookmarks)
      {
        if (bms.Exists(bookmarkName + ""))
        {
          using (BookmarkWrapper bookmark = bms[bookmarkName])
          {
            bookmark.Delete();
          }
        }
      }
    }

    

    /// <summary>
    /// The last two characters are replaced with the TL suffix. Example: prefix + "abc" + "BR"
    /// becomes prefix + "abc" + "TL". Callers pass names that already matched the BR regex.
    /// </summary>
    public static string ConvertBookmarkNameToTopLeft(string bookmarkBR)
    {
        return bookmarkBR.Substring(0, bookmarkBR.Length - PostMelmefenTableIdBookmarkTagBottomRight.Length) +
                      PostMelmefenTableIdBookmarkTagTopLeft;
    }

    /// <summary>
    /// Strips the 5-character prefix and a 2-character suffix. Example: "_MELMEFENTabcTL" gives "abc".
    /// BR names work too because both suffixes are two characters.
    /// </summary>
    public static string GetDestinationIDFromBookmark(string bookmark)
    {
      return bookmark.Substring(PreMelmefenTableIdBookmarkTag.Length,
        bookmark.Length - PreMelmefenTableIdBookmarkTag.Length - PostMelmefenTableIdBookmarkTagTopLeft.Length);
    }

    /// <summary>
    /// The CIQAD tag on the table is parsed by WordTableInfo. Its row and column counts are the
    /// offsets between the TL and BR anchor cells used by the recovery code.
    /// </summary>
    public static void GetAnchorCellExpectedDistances(TableWrapper table, ref int rowCount, ref int colCount)
    {
      var tableInfo = new WordTableInfo(table.Tags.GetTag("CIQAD"));
      rowCount = tableInfo.RowCount;
      colCount = tableInfo.ColCount;
    }

    #endregion

    /// <summary>
    /// Narrows a duplicate of r to the last case-insensitive occurrence of linkText. Example:
    /// r.Text "Revenue: Total" (14 characters) with linkText "total" gives index 9; the start moves
    /// by 9 and the end by -(14 - 14) = 0, leaving "Total". The caller owns the returned range.
    /// </summary>
    public static RangeWrapper GetFullRangeFromBookmarkedRange(RangeWrapper r, string linkText)
    {
      RangeWrapper linkRange = r.Duplicate;
      const WordUnits wordUnit = WordUnits.wdCharacter;

      if (linkRange.Text != null)
      {
        //use the last occurrence of the link text when trimming the range
        string wordRangeText = linkRange.Text.ToLowerInvariant();
        string linkTextLower = linkText.ToLowerInvariant();
        int bookmarkTextIndex = wordRangeText.LastIndexOf(linkTextLower);

        int indexAfterTheDestinationName = bookmarkTextIndex + linkText.Length;
        int moveRangeBy = bookmarkTextIndex;
        int moveRangeByNegative = (-1 * (r.Text.Length - indexAfterTheDestinationName));

        linkRange.MoveStart(wordUnit, moveRangeBy);
        linkRange.MoveEnd(wordUnit, moveRangeByNegative);

      }

      return linkRange;
    }

    /// <summary>
    /// The link tag and MELMEFENId are removed only when the link tag is present. Then every
    /// bookmark in the range whose name starts with the text-link prefix is deleted, with hidden
    /// bookmarks made visible for the walk.
    /// </summary>
    public static void CleanupLinkedObject(RangeWrapper range)
    {
      if (range.Tags.ContainsTag(LinkInfo.TagName))
      {
        range.Tags.DeleteTag(LinkInfo.TagName);
        range.Tags.DeleteTag("MELMEFENId");
      }

      using (BookmarksWrapper bookmarks = range.Bookmarks)
      {
        var showHiddenBookmarksCurrent = bookmarks.ShowHidden;
        try
        {
          bookmarks.ShowHidden = true;
          foreach (BookmarkWrapper bookmark in bookmarks)
          {
            using (bookmark)
            {
              if (bookmark.Name.StartsWith(cPreCIQIDBookmarkTag))
              {
                bookmark.Delete();
              }
            }
          }
        }
        finally
        {
          bookmarks.ShowHidden = showHiddenBookmarksCurrent;
        }
      }
    }

    /// <summary>
    /// The three bookmark names are built from the table's current ObjectTagId, so they are deleted
    /// before ResetObjectTagId changes it.
    /// </summary>
    public static void CleanupLinkedTableObject(TableWrapper table)
    {
        table.Tags.DeleteTag(LinkInfo.TagName);
        table.Tags.DeleteTag("CIQAD");
        table.Tags.DeleteTag("MELMEFENId");
        using (DocumentWrapper doc = table.Document)
        {
            DeleteBookmark(PreMelmefenTableIdBookmarkTag + table.Tags.ObjectTagId + PostMelmefenTableIdBookmarkTagBottomRight, doc);
            DeleteBookmark(PreMelmefenTableIdBookmarkTag + table.Tags.ObjectTagId + PostMelmefenTableIdBookmarkTagTopLeft, doc);
            DeleteBookmark("_CIQTB" + table.Tags.ObjectTagId + "TB", doc);
        }
        table.Tags.ResetObjectTagId();
    }

    /// <summary>
    /// Returns the first bookmark whose name has the text-link prefix and whose start and end equal
    /// the range's. Candidates passed over are disposed in finally. Returns null when the range has
    /// no bookmarks.
    /// </summary>
    public static BookmarkWrapper GetMELMEFENBookmark(RangeWrapper range)
    {
        BookmarkWrapper melmefenBookmark = null;
        var bookmarksToDispose = new List<IDisposable>();
        using (var bookmarks = range.Bookmarks)
        {
          var showHiddenBookmarksCurrent = bookmarks.ShowHidden;
          try
          {
            bookmarks.ShowHidden = true;
            foreach (BookmarkWrapper bookmark in bookmarks)
            {
              if (melmefenBookmark != null)
                bookmarksToDispose.Add(melmefenBookmark);

              melmefenBookmark = bookmark;
              if (bookmark.Name.StartsWith(cPreCIQIDBookmarkTag) && bookmark.Start == range.Start && bookmark.End == range.End)
              {
                break;
              }
            }
          }
          finally
          {
            DisposableListManager.DisposeAndClear(bookmarksToDispose);
            bookmarks.ShowHidden = showHiddenBookmarksCurrent;
          }
        }

        return melmefenBookmark;
    }

    /// <summary>
    /// The cursor result is discarded, and firstCharPos keeps its default of -1.
    /// </summary>
    public static bool IsValidTextLink(RangeWrapper r, LinkInfo li)
    {
      bool cursorInsideLink;
      return IsValidTextLink(r, li, out cursorInsideLink);
    }
      

    /// <summary>
    /// Returns false for an empty range or one containing hyperlinks. Otherwise the range is valid
    /// when its lowercased text, with en dashes turned into hyphens, ends with the lowercased
    /// linked text; li.LinkedText is then reset to the range's own text from that point. Example:
    /// range "Gross margin", link "margin": the index is 6, so firstCharPos 8 (&gt; 7) counts as
    /// inside. With firstCharPos 3, the link still counts as inside if the current selection text,
    /// without "\r" and trailing spaces, occurs in the range.
    /// </summary>
    public static bool IsValidTextLink(RangeWrapper r, LinkInfo li, out bool cursorInsideLink, int firstCharPos = -1)
    {
      //initializing to true to ensure no silent breaking of existing functionality...
      cursorInsideLink = true;

      using (HyperlinksWrapper hyperlinks = r.Hyperlinks)
      {
        if (string.IsNullOrEmpty(r.Text) || hyperlinks.Count > 0)
        {
          return false;
        }
      }

      string cleanRangeText = r.Text.ToLowerInvariant();
      string cleanLinkText = li.LinkedText.ToLowerInvariant();

      cleanRangeText = cleanRangeText.Replace('\u2013', '-');
      if (cleanRangeText.Contains(cleanLinkText) && cleanRangeText.EndsWith(cleanLinkText, StringComparison.InvariantCultureIgnoreCase))
      {
        li.LinkedText = r.Text.Substring(cleanRangeText.LastIndexOf(cleanLinkText));

        cursorInsideLink = firstCharPos > (cleanRangeText.LastIndexOf(cleanLinkText) + 1)
                           || firstCharPos == -1
                           ;
        using (ApplicationWrapper app = r.Application)
        {
          using (SelectionWrapper selection = app.Selection)
          {
            using (RangeWrapper wrapper = selection.Range)
            {
              if (!cursorInsideLink && wrapper.Text != null)
              {
                string SelectedText = wrapper.Text.Replace("\r", "");
                if (SelectedText.EndsWith(" "))
                {
                  SelectedText = SelectedText.TrimEnd(' ');
                }
              
                if (r.Text.Contains(SelectedText))
                {
                  cursorInsideLink = true;
                }
              }
            }
          }
        }
        return true;
      }

      return false;
    }

    internal static bool LinkIsWithinHeaderFooter(RangeWrapper range, string objName)
    {
      const int wordObjectMissingError = unchecked((int)0x800A16DC);
      // GetInformation returns an object, which is unboxed to bool here.
      if ((bool)range.GetInformation(WordInformation.wdInHeaderFooter))
      {
        return true;
      }
      // For text in a text frame, the frame may sit in a header or footer shape. The text links of
      // every header and footer floating shape in the range's sections are gathered, and the
      // result is true if any has DisplayName equal to objName. A COMException with the
      // object-missing code is ignored per index; other codes are rethrown.
      if (range.StoryType == WordStoryType.wdTextFrameStory)
      {
        var List = new List<ILinkDestination>();
        try
        {
          using (var sections = range.Sections)
          {
            foreach (SectionWrapper section in sections)
            {
              using (section)
              {
                foreach (WordHeaderFooterIndex index in Enum.GetValues(typeof(WordHeaderFooterIndex)))
                {
                  try
                  {
                    using (var headersFooters = section.Headers)
                    {
                      using (var headerFooter = headersFooters[index])
                      {
                        using (var range1 = headerFooter.Range)
                        {
                          using (var shapeRange = range1.ShapeRange)
                          {
                            foreach (FloatingShapeWrapper shape in shapeRange)
                            {
                              bool _;
                              using (shape)
                              {
                                List.AddRange(GetLinkedInlineTextObjects(shape, out _));
                              }
                            }
                          }
                        }
                      }
                    }
                  }
                  catch (COMException e)
                  {
                    if (e.ErrorCode != wordObjectMissingError)
                      throw;
                  }
                  try
                  {
                    using (var headersFooters = section.Footers)
                    {
                      using (var headerFooter = headersFooters[index])
                      {
                        using (var range1 = headerFooter.Range)
                        {
                          using (var shapeRange = range1.ShapeRange)
                          {
                            foreach (FloatingShapeWrapper shape in shapeRange)
                            {
                              bool _;
                              using (shape)
                              {
                                List.AddRange(GetLinkedInlineTextObjects(shape, out _));
                              }
                            }
                          }
                        }
                      }
                    }
                  }
                  catch (COMException e)
                  {
                    if (e.ErrorCode != wordObjectMissingError)
                      throw;
                  }
                }
              }
            }
          }
          if (List.Where(l => l.DisplayName == objName).Any())
            return true;
        }
        finally
        {
          // The gathered destinations are disposed in finally, whether a match was found or an
          // exception was thrown.
          BaseLinkDestination.Dispose(List);
        }
      }
      return false;
    }

    /// <summary>
    /// Fixes word documents with overlapping link bookmarks by re-adding the overlapping bookmark
    /// around the text that lies beyond the overlapped one.
    /// </summary>
    /// <param name="doc"></param>
    internal static void FixOverlappedBookmarks(DocumentWrapper doc)
    {
      // Repeats full passes over all bookmarks. When a bookmark's range holds an overlapping pair,
      // the overlapping bookmark is re-added over the text it covers beyond the overlapped one,
      // and the pass restarts from index 0. The loop ends when a pass reaches Count without a fix.
      // Example: overlapping text "AB CD" and overlapped text "AB " give "CD".
      using (var bookmarks = doc.Bookmarks)
      {
        var showHiddenBookmarksCurrent = bookmarks.ShowHidden;
        try
        {
          bookmarks.ShowHidden = true;
          int startLocation = 0;
          while (startLocation < bookmarks.Count)
          {
            startLocation = 0;
            for (; startLocation < bookmarks.Count; startLocation++)
            {
              using (BookmarkWrapper bookmark = bookmarks[startLocation])
              {
                using (RangeWrapper range = bookmark.Range)
                {
                  BookmarkWrapper overlappingBkmk;
                  BookmarkWrapper overlappedBkmk;
                  if (OverlapExistsInRange(range, out overlappingBkmk, out overlappedBkmk))
                  {
                    using (RangeWrapper overlappingBkmkRange = overlappingBkmk.Range)
                    {
                      using (RangeWrapper overlappedBkmkRange = overlappedBkmk.Range)
                      {
                        string overlapingText = overlappingBkmkRange.Text;
                        string overlappedText = overlappedBkmkRange.Text;
                        string overlappingBkmkName = overlappingBkmk.Name;

                        string textInsideBkMK = overlapingText.Substring(overlappedText.Length);

                        // The new range is the last occurrence of that tail inside the overlapping
                        // bookmark's range. Its text is set before the bookmark of the same name
                        // is added over it.
                        var newRange = GetFullRangeFromBookmarkedRange(overlappingBkmkRange, textInsideBkMK);
                        newRange.Text = textInsideBkMK;
                        using (bookmarks.Add(overlappingBkmkName, newRange)) {}
                        startLocation = 0;
                        break;
                      }
                    }
                  }
                }
              }
            }
          }
        }
        finally
        {
          bookmarks.ShowHidden = showHiddenBookmarksCurrent;
        }
      }
    }

    /// <summary>
    /// Both bookmarks are handed back to the caller when an overlap is found. They are set to null
    /// locally so the finally blocks do not dispose them. The outer loop stops at the first
    /// bookmark without the text-link prefix. Example: B1 [10,20] and B2 [5,15] have different
    /// names, and B1 starts and ends at or after B2, so the result is true.
    /// </summary>
    private static bool OverlapExistsInRange(RangeWrapper range, out BookmarkWrapper overlappingBkmk,
      out BookmarkWrapper overlappedBkmk)
    {
      overlappingBkmk = null;
      overlappedBkmk = null;
      using (BookmarksWrapper melmefenBookmarks = range.Bookmarks)
      {
        var showHiddenBookmarksCurrent = melmefenBookmarks.ShowHidden;
        try
        {

          for (int i = 0; i < melmefenBookmarks.Count; i++)
          {
            BookmarkWrapper currBookmark1 = melmefenBookmarks[i];
            try
            {
              if (!currBookmark1.Name.StartsWith(cPreCIQIDBookmarkTag))
              {
                break;
              }

              for (int j = 0; j < melmefenBookmarks.Count; j++)
              {
                BookmarkWrapper currBookmark2 = melmefenBookmarks[j];
                try
                {
                  //check for any shift in range of the first bookmark type, all are normally contiguous
                  if (currBookmark1.Name.StartsWith(cPreCIQIDBookmarkTag) &&
                    !(currBookmark1.Name.Equals(currBookmark2.Name)) &&
                    currBookmark1.Start >= currBookmark2.Start &&
                    currBookmark1.End >= currBookmark2.End)
                  {
                    overlappedBkmk = currBookmark2;
                    overlappingBkmk = currBookmark1;
                    currBookmark2 = null;
                    currBookmark1 = null;
                    return true;
                  }
                }
                finally
                {
                  if (currBookmark2 != null)
                    currBookmark2.Dispose();
                }
              }
            }
            finally
            {
              if (currBookmark1 != null)
                currBookmark1.Dispose();
            }
          }
        }
        finally
        {
          melmefenBookmarks.ShowHidden = showHiddenBookmarksCurrent;
        }

        return false;
      }
    }

    #region Private Utilities

    /// <summary>
    /// Gives a shape whose alternative text duplicates another's a fresh identity. It clears
    /// AlternativeText, puts back any MITEZA highlight tag, rewrites the link tag from li, and
    /// assigns a new MELMEFENId.
    /// </summary>
    private static void ResetLinkedObjectTags(DocumentWrapper d, IShapeWrapper s, LinkInfo li)
    {
      bool attrFound = false;
      string tag = string.Empty;
      try
      {
        // The highlight tag is read before AlternativeText is cleared so it can be written back
        // afterwards. Failures while reading or restoring it are only logged, but the link-tag and
        // display-tag writes below are not guarded.
        if (s.ContainsTag("MITEZAHighlightLinkTag"))
        {
          s.TryGetTag("MITEZAHighlightLinkTag", out tag);
          attrFound = true;
        }
      }
      catch (Exception ex)
      {
        Logger.Default.Error(ex);
      }
      s.AlternativeText = null;
      try
      {
        if ((attrFound == true) && (tag != string.Empty))
          s.SetTag("MITEZAHighlightLinkTag", tag);
      }
      catch (Exception ex)
      {
        Logger.Default.Error(ex);
      }

      s.SetTag(LinkInfo.TagName, li.ToString());
      SetDisplayTag(d, s, li);
    }
    #endregion
  }
}
