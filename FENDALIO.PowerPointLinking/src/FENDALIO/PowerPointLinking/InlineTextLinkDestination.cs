/*
 * Keeps track of links from pieces of text inside PowerPoint shapes to external sources, and
 * stores them in shape tags. The "CIQLINKSET" tag holds a serialized LinkInfoSet whose entries
 * record a zero-based position and the linked text. "CIQKNOWNTEXT" holds the shape's full text as
 * of the last write, and the LinkInfo.TagName tag holds a marker LinkInfo of type InlineTextLink.
 * The static GetLinkDestinations methods rebuild destinations from those tags. Insert, Update,
 * UpdateLinkInfo, Unlink and UpgradeLinkInfo rewrite them. Insert, Update and UpdateLinkInfo first
 * commit cached inline-text changes for the active presentation, so the tag they read is current.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using FENDALIO.ComWrappers;
using FENDALIO.Exceptions;
using FENDALIO.ExcelLinking;
using FENDALIO.Interfaces;
using FENDALIO.Linking;
using FENDALIO.Linking.Interfaces;
using FENDALIO.OfficeWrappers;
using FENDALIO.PowerPointLinking.Interfaces;
using FENDALIO.PowerPointWrappers;
using FENDALIO.SystemConfiguration;
using FENDALIO.Utilities;
using FENDALIO.Utilities.Graphics;
using Microsoft.Office.Interop.PowerPoint;
using FENDALIO.Utilities.Helper;

#endregion

namespace FENDALIO.PowerPointLinking {
  public class InlineTextLinkDestination : BasePowerPointLinkDestination, IPowerpointLinkDestination, ILinkToSingleCell {
    #region Constructors and Destructors

    /// <summary>
    /// Carriage return, line feed and vertical tab; GenerateLinkedTextDisplay cuts the display text
    /// at the first of any of them.
    /// </summary>
    private static readonly char[] EndOfLineChars = new[] { '\r', '\n', '\v' }; 

    private ApplicationWrapper _application;
    /// <summary>
    /// Slide width and height of the active presentation, read once per instance by
    /// GetSlideDimensions; used for vertical centering and the slide-bounds check in
    /// CheckIfShapesareNotOverLapping.
    /// </summary>
    private ImageInfo _slideDimensions;
    /// <summary>
    /// Set by Insert to whether a shape was present before insertion; a new send-to text box is
    /// only centered when none was.
    /// </summary>
    private bool isShapeSelected;
    /// <summary>
    /// Slide wrapper cached by the ParentSlide getter, or set directly through its setter by the
    /// slide constructor.
    /// </summary>
    private SlideWrapper _destinationSlide;
    /// <summary>
    /// Last display text generated by DisplayName from the shape's id tag and the linked text.
    /// </summary>
    private string _objectName;

    /// <summary>
    /// Width in points of each text box created by InsertNewTextBox, also subtracted from the slide
    /// width to center it horizontally.
    /// </summary>
    private const int MAX_TEXT_BOX_WIDTH = 648;
    /// <summary>
    /// Number of linked-text characters kept in a generated display name before the ellipsis is
    /// appended.
    /// </summary>
    private const int MaxLinkedTextDisplayLength = 20;
    private const string Ellipsis = "...";

    /// <summary>
    /// Finds the destinations in the selection's parent shape whose linked text overlaps the
    /// selection. The one-based Start becomes a zero-based start, and end is exclusive while
    /// destEnd is the inclusive last character. Example: Start 6, Length 3 gives start 5, end 8; a
    /// link at 7 with text "abc" has destStart 7, destEnd 9, and 8 &gt;= 7 and 5 &lt;= 9, so it is
    /// added. A caret or selection ending directly before a link (end equal to destStart) also
    /// matches it.
    /// </summary>
    public static List<ILinkDestination> GetLinkDestinations(TextRangeWrapper selTextRange) {
      var list = new List<ILinkDestination>();
      var start = selTextRange.Start - 1;
      var end = start + selTextRange.Length;
      using (var parentShape = selTextRange.ParentTextFrame) {
        if (parentShape != null) {
          ShapeWrapper parentShapeValue = null;
          try {
            if (parentShape.TryGetParentShapeValue(out parentShapeValue)) {
              var linkDestinations = GetLinkDestinations(parentShapeValue);
              if (linkDestinations != null) {
                foreach (var destination in linkDestinations) {
                  var destStart = destination.LinkInfo.Position;
                  var destEnd = destination.LinkInfo.Position + destination.LinkInfo.LinkedText.Length - 1;
                  if (end >= destStart && start <= destEnd) {
                    list.Add(destination);
                  }
                }
              }
            }
          } finally {
            if (parentShapeValue != null) {
              parentShapeValue.Dispose();
              parentShapeValue = null;
            }
          }
        }
      }
      return list;
    }

    /// <summary>
    /// Returns null for a shape that is neither tagged with "CIQLINKSET" nor a group, and an empty
    /// list when the underlying COM shape is gone. Callers must handle null: the group loop below
    /// swaps it for an empty list and the selection overload checks for it.
    /// </summary>
    public static List<ILinkDestination> GetLinkDestinations(ShapeWrapper shape) {
      var destinations = new List<ILinkDestination>();
      if (!shape.ContainsTag("CIQLINKSET") && shape.Type != FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.Group) {
        return null;
      }

      if (shape.GetUnsafeShape() == null) {
        return destinations;
      }
      if (shape.Type == FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.Group) {
        using (var groupItems = shape.GroupItems) {
          foreach (var gShape in groupItems) {
          // Each group item is cloned before the recursive call, so nested groups are walked to
          // any depth and untagged items add nothing.
          destinations.AddRange(GetLinkDestinations(gShape.Clone()) ?? new List<ILinkDestination>());
          }
        }
      } else if (shape.ContainsTag("CIQLINKSET")) {
      // The set is parsed from the shape's "CIQLINKSET" tag, and each entry contributes whatever
      // LinkInfoHelper returns for it.
      var linkInfoSet = new LinkInfoSet(shape);
      foreach (var linkInfo in linkInfoSet) {
        destinations.AddRange(LinkInfoHelper.GetLinkDestinations(shape, linkInfo));
        }
      }
      return destinations;
    }

    public ShapeWrapper Shape {
      get {
        return _shape;
      }
    }

    /// <summary>
    /// Wraps an existing shape; the application and slide dimensions are taken at construction, so
    /// an active presentation must exist.
    /// </summary>
    public InlineTextLinkDestination(LinkInfo li, DestinationShapeWrapper sh) {
      LinkInfo = li;
      _shape = sh;
      _application = sh.Application;
      GetSlideDimensions(_application);
    }

    /// <summary>
    /// Used when there is no target shape yet; Insert then creates a text box on this slide. The
    /// setter below wraps the slide again, so this instance holds its own slide wrapper.
    /// </summary>
    public InlineTextLinkDestination(LinkInfo li, SlideWrapper sl) {
      ParentSlide = sl;
      LinkInfo = li;
      _application = sl.Application;
      GetSlideDimensions(_application);
    }

    #endregion

    /// <summary>
    /// Resolves the slide lazily from the shape and returns null when neither a slide nor a shape
    /// is known. If reading the shape's slide throws, the shape is cut and pasted onto the active
    /// slide. _shape is then replaced by the top-level wrapper of the pasted shape, and the active
    /// slide becomes the destination slide.
    /// </summary>
    public override SlideWrapper ParentSlide {
      get {
        try {
          if (_destinationSlide == null) {
            if (_shape == null) {
              return null;
            }
            _destinationSlide = _shape.ParentSlide;
          }
        } catch(Exception) {
          _shape.Cut();
          using (var actSlide = _application.ActiveSlideWrapper) {
            using (var shapes = actSlide.Shapes) {
              using (var shapeRange = shapes.Paste()) {
                _shape = DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(shapeRange[0]);
              }
            }
          }
          _destinationSlide = _application.ActiveSlideWrapper;
        }
        return _destinationSlide;
      }
      // Creates a new wrapper around the given slide's underlying object; value must not be null.
      set { _destinationSlide = SlideWrapper.CreateWrapper(value.GetUnsafeSlide()); }
    }

    /// <summary>
    /// Releases the shape, the cached slide and the application wrapper, then lets the base class
    /// finish disposal.
    /// </summary>
    public override void DisposeImpl() {
      if (_shape != null) {
        _shape.Dispose();
        _shape = null;
      }
      if (_destinationSlide != null) {
        _destinationSlide.Dispose();
        _destinationSlide = null;
      }
      if (ParentSlide != null) {
        ParentSlide.Dispose();
        ParentSlide = null;
      }
      if (_application != null) {
        _application.Dispose();
        _application = null;
      }
      base.DisposeImpl();
    }

    #region ILinkDestination Members

    public override DestinationType DestinationType {
      get {
        return DestinationType.Text;
      }
    }

    /// <summary>
    /// Tries in order: a custom display name, then "Text: " plus the default name, then a generated
    /// name from the shape's "MELMEFENId" tag and the linked text. A COM failure while opening the
    /// shape's text frame yields null instead of an exception.
    /// </summary>
    public override string DisplayName {
      get {
        if (LinkInfo.HasCustomDisplayName) {
          return LinkInfo.DisplayName;
        }

        if (LinkInfo.DefaultDisplayName != "") {
          return "Text: " + LinkInfo.DefaultDisplayName;
        }

        try {
          using (var textFrame = _shape.TextFrame) {
            using (var textRange = textFrame.TextRange) {
              var text = textRange.Text;

              var linkedText = LinkInfo.LinkedText;

              _objectName = GenerateLinkedTextDisplay(_shape.GetTag("MELMEFENId"), linkedText);
            }
          }
        } catch (COMException) {
          return null;
        }

        return _objectName;
      }
    }

    /// <summary>
    /// Example: id "7" with linked text "Revenue\r\nQ1" is cut at index 7, giving "Text 7 :
    /// Revenue...". A 25-character single line keeps its first 20 characters plus "...", while
    /// exactly 20 characters get no ellipsis. A null linkedText throws.
    /// </summary>
    public static string GenerateLinkedTextDisplay(string id, string linkedText) {
      //This will find the first end of line (if there is one) and cut it off at that location
      var endOfLineCut = false;
      var eolIdx = linkedText.IndexOfAny(EndOfLineChars);
      if (eolIdx != -1) {
        linkedText = linkedText.Substring(0, eolIdx);
        endOfLineCut = true;
      }

      if (linkedText.Length > MaxLinkedTextDisplayLength) {
        linkedText = linkedText.Substring(0, MaxLinkedTextDisplayLength);
        endOfLineCut = true;
      }
      linkedText = endOfLineCut ? linkedText + Ellipsis : linkedText;

      return String.Format("Text {0} : {1}", id, linkedText);
    }

    /// <summary>
    /// Builds "Slide N", adding ": " plus the first placeholder's text and a trailing space when
    /// the slide has placeholders. Any failure while reading placeholders leaves just "Slide N",
    /// but ParentSlide itself must resolve because the first line is outside the try.
    /// </summary>
    public override string DisplayLocation {
      get {
        var location = "Slide " + ParentSlide.SlideNumber;
        try {
          using (var shapes = ParentSlide.Shapes) {
            using (var placeHolders = shapes.Placeholders) {
              if (placeHolders != null && placeHolders.Count > 0) {
                using (var placeHolderShapeWrapper = placeHolders[0]) {
                  using (var placeHolderTextFrame = placeHolderShapeWrapper.TextFrame) {
                    using (var placeHolderTextRange = placeHolderTextFrame.TextRange) {
                      location = location + ": " + placeHolderTextRange.Text + " ";
                    }
                  }
                }
              }
            }
          }
        } catch (Exception) {
          //ignore failure and simply don't add the placeholder text
        }

        return location;
      }
    }

    public override DocumentType DocumentType {
      get {
        return DocumentType.PowerPoint;
      }
    }

    #endregion

    /// <summary>
    /// Reads the page setup only when no dimensions have been stored yet; values are the
    /// presentation's slide size in points.
    /// </summary>
    private void GetSlideDimensions(ApplicationWrapper application) {
      if (_slideDimensions != null) {
        return;
      }

      using (var activePresentation = application.ActivePresentation) {
        using (var pageSetup = activePresentation.PageSetup) {
          _slideDimensions = new ImageInfo {Width = pageSetup.SlideWidth, Height = pageSetup.SlideHeight};
        }
      }
    }

    #region IPowerpointLinkDestination Members

    #region Methods

    public override void Update() {
      using (var pres = _application.ActivePresentation) {
        // Commits pending inline text edits so that the "CIQLINKSET" tag read next matches the
        // current text.
        CachedInlineTextLinkChanges.Instance.FinalizeAndCommit(pres);
      }
      var liSet = new LinkInfoSet(_shape);
      var oldSheetScenario = LinkInfo.SelectedScenario;
      var oldsheetScenarioSheet = LinkInfo.SelectedScenarioSheet;
      var oldLinkInfo = LinkInfo.FullFileName;
      // Reloads this link from the shape's tag by DestinationId (First throws if it is missing).
      // The in-memory scenario and file name are kept over the stored ones.
      LinkInfo = liSet.Where(i => i.DestinationId == LinkInfo.DestinationId).First();
      LinkInfo.SetScenario(oldSheetScenario, oldsheetScenarioSheet);
      LinkInfo.FullFileName = oldLinkInfo;
      // The clone keeps the old position and text, used below to find the characters to replace
      // and to shift later links.
      LinkInfo oldLi = LinkInfo.Clone();
      LinkInfo updatedLinkInfo = ExcelLinkManager.GetUpdatedLinkInfo(this);
      // The refreshed link keeps the current position, since only its text and source data come
      // from the source.
      updatedLinkInfo.Position = LinkInfo.Position;
      updatedLinkInfo.LastUpdate = DateTime.Now;
      using (var textFrame = _shape.TextFrame) {
        using (var textRange = textFrame.TextRange) {
          // Positions are zero-based internally and PowerPoint's Characters is one-based, hence
          // the +1.
          using (var oldTextRange = textRange.Characters(oldLi.Position + 1, oldLi.LinkedText.Length)) {
            if (oldTextRange.Length > 0 && updatedLinkInfo.LinkedText.Length > 0) {
              // Text is rewritten only when it differs, comparing the first character
              // case-insensitively and the rest exactly. For example, "revenue" against a new
              // value "Revenue" leaves the slide text untouched. An empty old range or empty new
              // text always writes.
              if (oldTextRange.Text.Substring(0, 1).ToLower() != updatedLinkInfo.LinkedText.Substring(0, 1).ToLower() ||
                  oldTextRange.Text.Substring(1) != updatedLinkInfo.LinkedText.Substring(1)) {
                // Mixed or undefined formatting in the old range is reset to the slide's default
                // text box font before the new text is written.
                SetDefaultFontIfNecessary(oldTextRange);
                oldTextRange.Text = updatedLinkInfo.LinkedText;
              }
            } else {
              oldTextRange.Text = updatedLinkInfo.LinkedText;
            }

            // Drops the old entry, matched by source id and old position, before the updated entry
            // is added.
            liSet.RemoveAll(i => i.SourceId == updatedLinkInfo.SourceId && i.Position == oldLi.Position);
            UpdateSource();
            liSet.Add(updatedLinkInfo);
            var position = oldLi.Position;
            // Shifts links that start after the replaced text. Example: "100" at 10 replaced by
            // "1,000" gives a difference of 2, so a link at 20 moves to 22, while the updated link
            // at 10 is not moved.
            var difference = updatedLinkInfo.LinkedText.Length - oldLi.LinkedText.Length;
            foreach (var i in liSet) {
              if (i.Position > position) {
                i.Position += difference;
              }
            }
            if (liSet.Count == 0) {
              _shape.DeleteTag("CIQLINKSET");
              _shape.DeleteTag(LinkInfo.TagName);
              _shape.DeleteTag("CIQKNOWNTEXT");
              if (_shape.Type == OfficeWrapperEnums.ShapeType.Placeholder && string.IsNullOrEmpty(textRange.Text)) {
                _shape.Delete();
                _shape.Dispose();
                _shape = null;
                return;
              }
            } else {
              // Stores the rebuilt set and the shape's full current text as the known text.
              _shape.SetTag("CIQLINKSET", liSet.ToString());
              _shape.SetTag("CIQKNOWNTEXT", textRange.Text);
            }
            return;
          }
        }
      }
    }

    public override void Insert(bool withlink, float offset) {
      using (var pres = _application.ActivePresentation) {
        CachedInlineTextLinkChanges.Instance.FinalizeAndCommit(pres);
      }

      // Text saved to a temp file overrides TextInfo.Text only when it is non-empty.
      string text = TempFileManager.Instance.LoadText(LinkInfo.TextInfo.FileName);
      if (!string.IsNullOrEmpty(text)) {
        LinkInfo.TextInfo.Text = text;
      }

      isShapeSelected = _shape != null;
      // A new text box is needed when there is no shape, it has no text frame, or it is an
      // embedded OLE object, chart or group.
      var newShape = _shape == null || !_shape.HasTextFrame || _shape.Type == OfficeWrapperEnums.ShapeType.msoEmbeddedOLEObject || _shape.Type == OfficeWrapperEnums.ShapeType.Chart || _shape.Type == OfficeWrapperEnums.ShapeType.Group;
      // Empty or whitespace text is rejected before anything on the slide changes.
      if (string.IsNullOrWhiteSpace(LinkInfo.TextInfo.Text)) {
        throw new EmptySelectionException();
      }

      // An existing text-holding shape is accepted only as a placeholder or auto shape.
      if (!newShape && _shape.Type != OfficeWrapperEnums.ShapeType.Placeholder && _shape.Type != OfficeWrapperEnums.ShapeType.msoPlaceholder && _shape.Type != OfficeWrapperEnums.ShapeType.AutoShape) {
        throw new InvalidShapeForPasteException();
      }

      using (var window = _application.ActiveWindow) {
        using (var selection = window.Selection) {
          if (newShape) {
            using (var shape = InsertNewTextBox(_application, offset)) {
              _shape = DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(shape);
            }
          }
          //for non new shape we have to use this shape wrapper varaible to perfomm operations instead of _shape as after deletion of the existing shape, _shape returns a an exception object
          var shapeForPasting = _shape; 

          using (var tf = _shape.TextFrame) {
            using (var tr = tf.TextRange) {
              var start = 0;
              var length = 0;
              // Picks the characters to replace. For a text selection, that is the selected range.
              // For a shape selection with offset 0, it is the whole text. With another offset,
              // nothing is replaced and the text is inserted at a start equal to the length of the
              // selection's text range. Otherwise start and length stay 0.
              if (selection.Type == EnumsWrapper.PPTSelectionType.ppSelectionText) {
                using (var selectedTextRange = selection.TextRange) {
                  start = selectedTextRange.Start - 1;
                  length = selectedTextRange.Length;
                }
              } else if (selection.Type == EnumsWrapper.PPTSelectionType.ppSelectionShapes) {
                if (offset == 0) {
                  start = 0;
                  length = tr.Length;
                } else {
                  using (var selectedTextRange = selection.TextRange) {
                    start = selectedTextRange.Length;
                  }
                  length = 0;
                }
              }
              LinkInfo.Position = start;
              LinkInfo.LastUpdate = DateTime.Now;
              //NOTE: Characters are one based and Substring is zero based. We work internally as zero based and "translate" when passing to PowerPoint
              using (var charRange = tr.Characters(LinkInfo.Position + 1, length)) {
                charRange.Text = LinkInfo.TextInfo.Text;
              }

              // Only a newly created box from a send-to action with no shape previously selected
              // is moved to the vertical center of the slide.
              if (newShape && IsSendToAction && !isShapeSelected) {
                SetToCenterpositionOfSlide();
              }

              var leftPos = shapeForPasting.Left;
              var topPos = shapeForPasting.Top;

        // For new send-to boxes, the position is nudged 10 points right and down while another
        // shape sits at the same rounded spot. If that pushes the box past the slide, the box is
        // deleted and an exception is thrown.
        if ((newShape && IsSendToAction) && CheckIfShapesareNotOverLapping(ref leftPos, ref topPos, shapeForPasting.Width, shapeForPasting.Height)) {
                shapeForPasting.Delete();
                shapeForPasting.Dispose();
                throw new ExcelToPptException("Pasted Text box exceeding the slide boundaries");
              }

              shapeForPasting.Left=leftPos;
              shapeForPasting.Top=topPos;

              // Marks the shape as holding inline text links, separately from the set stored under
              // "CIQLINKSET".
              shapeForPasting.SetTag(LinkInfo.TagName, new LinkInfo { SourceType = SourceType.InlineTextLink }.ToString());

              // An existing set is read only when the shape already carries a non-empty
              // "CIQLINKSET" tag.
              var linkInfoSet = string.IsNullOrEmpty(shapeForPasting.GetTag("CIQLINKSET"))
                                  ? new LinkInfoSet()
                                  : new LinkInfoSet(shapeForPasting);

              //determine which link infos are in the range we are modifying
              var set1LLInfos = new HashSet<LinkInfo>();
              // Treats both ranges as half-open [start, start + length). Example: replacing
              // positions 5 to 7 (start 5, length 3, end 8) removes a link at 7 of length 4, but
              // keeps a link at 8. An insertion of length 0 at 7 removes a link spanning 5 to 9,
              // but not one that starts at 7.
              var set1Start = LinkInfo.Position; //zero based
              var set1End = LinkInfo.Position + length; //one based
              foreach (var li in linkInfoSet) {
                var set2Start = li.Position;
                var set2End = li.Position + li.LinkedText.Length;
                if (set1End > set2Start && set1Start < set2End) {
                  set1LLInfos.Add(li);
                }
              }
              //delete those link infos that have been removed
              linkInfoSet.RemoveAll(set1LLInfos.Contains);

              //adjust positions of other link infos
              var difference = LinkInfo.TextInfo.Text.Length - length;
              foreach (var i in linkInfoSet) {
                if (i.Position >= LinkInfo.Position) {
                  i.Position += difference;
                }
              }
              // The new link is added after the shifting loop, so its own position is not changed;
              // the set and the full text are then stored.
              UpdateSource();
              linkInfoSet.Add(LinkInfo);
              shapeForPasting.SetTag("CIQLINKSET", linkInfoSet.ToString());

              using (var textFrame = shapeForPasting.TextFrame) {
                using (var textRange = textFrame.TextRange) {
                  shapeForPasting.SetTag("CIQKNOWNTEXT", textRange.Text);
                }
              }
              // After a text selection, leaves a collapsed selection right after the linked text.
              if (selection.Type == EnumsWrapper.PPTSelectionType.ppSelectionText) {
                using (var selection2 = tr.Characters(LinkInfo.Position + 1 + LinkInfo.LinkedText.Length, 0)) {
                  selection2.Select();
                }
              }

            }
          }
        }
      }
    }

    /// <summary>
    /// Moves the new box to the vertical middle of the slide; for a slide 540 high and a box 100
    /// high, top becomes 220.
    /// </summary>
    private void SetToCenterpositionOfSlide() {
      float newLeft = (_slideDimensions.Width - MAX_TEXT_BOX_WIDTH) / 2;
      float newTop = (_slideDimensions.Height - _shape.Height) / 2;
      _shape.Top = newTop;
    }

    /// <summary>
    /// A shape that cannot take text (no text frame, OLE object, chart or group) is deleted and
    /// replaced by a text box of its position and size. Otherwise a box MAX_TEXT_BOX_WIDTH wide is
    /// centered horizontally with its top at mid-slide, both moved 15 points per offset unit.
    /// Example: slide width 960 and offset 2 give left (960 - 648) / 2 + 30 = 186.
    /// </summary>
    private ShapeWrapper InsertNewTextBox(ApplicationWrapper application, float offset) {
      using (var pres = application.ActivePresentation) {
        using (var pageSetup = pres.PageSetup) {
          using (var shapes = ParentSlide.Shapes) {
            // Before inserting the new text box, delete the existing shape
            if (_shape != null) {
              if (!_shape.HasTextFrame || _shape.Type == OfficeWrapperEnums.ShapeType.msoEmbeddedOLEObject || _shape.Type == OfficeWrapperEnums.ShapeType.Chart ||
                  _shape.Type == OfficeWrapperEnums.ShapeType.Group) {
                var formerLeft = _shape.Left;
                var formerTop = _shape.Top;
                var height = _shape.Height;
                var width = _shape.Width;

                _shape.Delete();
                _shape.Dispose();
                return shapes.AddTextbox(OfficeWrapperEnums.MsoTextOrientation.msoTextOrientationHorizontal, formerLeft,
                                         formerTop, width, height);
              }
            }

            // A negative text height falls back to the image height.
            var newHeight = LinkInfo.TextInfo.Height < 0 ? LinkInfo.ImageInfo.Height : LinkInfo.TextInfo.Height;

            float left = (pageSetup.SlideWidth - MAX_TEXT_BOX_WIDTH) / 2 + offset * 15;
            float top = pageSetup.SlideHeight / 2 + offset * 15;
            return shapes.AddTextbox(OfficeWrapperEnums.MsoTextOrientation.msoTextOrientationHorizontal, left, top, MAX_TEXT_BOX_WIDTH,
                                     newHeight);
          }
        }
      }
    }

    /// <summary>
    /// Walks all other shapes on the slide and compares left and top rounded to whole points. On a
    /// match, both coordinates move by 10. If the box then crosses the slide's bottom or right
    /// edge, the result is marked oversize; otherwise the check recurses from the new spot and its
    /// result replaces the flag. The final position returns through the ref parameters. Example: a
    /// box at 100,100 with another shape at 100,100 moves to 110,110 and is checked again.
    /// </summary>
    private bool CheckIfShapesareNotOverLapping(ref float leftPos, ref float topPos, float width, float height) {
      var overSize = false;
      using (var shapes = ParentSlide.Shapes) {
        foreach (var shape in shapes) {
          using (shape) {
            if (shape.Name != _shape.Name && Convert.ToInt32(leftPos) == Convert.ToInt32(shape.Left) && Convert.ToInt32(topPos) == Convert.ToInt32(shape.Top)) {
              leftPos = leftPos + 10;
              topPos = topPos + 10;
              if((topPos + height) > _slideDimensions.Height || (leftPos + width) > _slideDimensions.Width) {
                overSize = true;
                continue;
              }
              overSize = CheckIfShapesareNotOverLapping(ref leftPos, ref topPos, width, height);
            }
          }
        }
      }
      return overSize;
    }

    #endregion

    #endregion

    #region ILinkChange Members

    #region Methods

    /// <summary>
    /// Converts a single whole-shape link into the set format: the entire text becomes one link at
    /// position 0, and the old MELMEFENLink tag is removed.
    /// </summary>
    public override void UpgradeLinkInfo() {
      LinkInfo.Position = 0;
      using (var textFrame = _shape.TextFrame) {
        using (var textRange = textFrame.TextRange) {
          string text = textRange.Text;
          LinkInfo.LinkedText = text;
        }
      }
      var liSet = new LinkInfoSet();
      liSet.Add(LinkInfo);
      _shape.DeleteTag("MELMEFENLink");
      _shape.SetTag(LinkInfo.TagName, new LinkInfo { SourceType = SourceType.InlineTextLink }.ToString());
      _shape.SetTag("CIQLINKSET", liSet.ToString());
      // The whole text is the single link, so the known text equals the linked text.
      _shape.SetTag("CIQKNOWNTEXT", LinkInfo.LinkedText);
    }

    /// <summary>
    /// Replaces every entry at this link's position with the current LinkInfo, then resets the
    /// cached source validator.
    /// </summary>
    public override void UpdateLinkInfo() {
      using (var presentation = _application.ActivePresentation) {
        CachedInlineTextLinkChanges.Instance.FinalizeAndCommit(presentation);
      }
      var liSet = new LinkInfoSet(_shape);
      foreach (var li in liSet.Where(i => i.Position == LinkInfo.Position).ToList()) {
        liSet.Remove(li);
      }
      liSet.Add(LinkInfo);
      _shape.SetTag("CIQLINKSET", liSet.ToString());
      _sourceValidator = null;
    }

    /// <summary>
    /// Removes this link's entry, matched by source id and position, and leaves the slide text as
    /// it is. When no entries remain, all three link tags are removed from the shape.
    /// </summary>
    public override void Unlink() {
      var liSet = new LinkInfoSet(_shape);
      liSet.RemoveAll(i => i.SourceId == LinkInfo.SourceId && i.Position == LinkInfo.Position);
      if (liSet.Count == 0) {
        _shape.DeleteTag("CIQLINKSET");
        _shape.DeleteTag(LinkInfo.TagName);
        _shape.DeleteTag("CIQKNOWNTEXT");
        return;
      }
      _shape.SetTag("CIQLINKSET", liSet.ToString());
    }

    /// <summary>
    /// Goes to the slide, selects the shape, then selects the linked characters using the one-based
    /// start.
    /// </summary>
    public override void GoToDestination() {
      GoToParentSlide();
      _shape.Select(OfficeWrapperEnums.TriState.msoTrue);
      var start = LinkInfo.Position + 1;
      var length = LinkInfo.LinkedText.Length;
      using (var tf = _shape.TextFrame) {
        using (var textRange = tf.TextRange) {
          using (var textRange2 = textRange.Characters(start, length)) {
            textRange2.Select();
          }
        }
      }
    }

    #endregion

    #endregion

        public override ILinkDestination Clone() {
            // The clone gets a shape wrapper of its own and is marked as a new source.
            return new InlineTextLinkDestination(LinkInfo.Clone(), DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(_shape)) { IsNewSource = true };
        }

    #region ILinkDestination Members

    public bool IsNewSource { get; set; }

    public void Cleanup() {
    }

    #endregion

    #region  Methods

    /// <summary>
    /// If the formatting of the range is mixed or undefined, resets its font to the default font settings
    /// of a new text box on the slide.
    /// </summary>
    private void SetDefaultFontIfNecessary(TextRangeWrapper range) {
      using (var textRangeFont = range.Font) {
        using (var textRangeFontColorFormat = textRangeFont.Color) {
          bool sendDefaultTextRangeFont = false;
          // Each check runs only while no earlier attribute was found mixed, so the first mixed
          // attribute decides.
          if (!sendDefaultTextRangeFont) { sendDefaultTextRangeFont = textRangeFont.Bold == Microsoft.Office.Core.MsoTriState.msoTriStateMixed; }
          if (!sendDefaultTextRangeFont) { sendDefaultTextRangeFont = textRangeFont.Italic == Microsoft.Office.Core.MsoTriState.msoTriStateMixed; }
          if (!sendDefaultTextRangeFont) { sendDefaultTextRangeFont = textRangeFont.Shadow == Microsoft.Office.Core.MsoTriState.msoTriStateMixed; }
          if (!sendDefaultTextRangeFont) { sendDefaultTextRangeFont = textRangeFont.Emboss == Microsoft.Office.Core.MsoTriState.msoTriStateMixed; }
          if (!sendDefaultTextRangeFont) { sendDefaultTextRangeFont = textRangeFont.Subscript == Microsoft.Office.Core.MsoTriState.msoTriStateMixed; }
          if (!sendDefaultTextRangeFont) { sendDefaultTextRangeFont = textRangeFont.Superscript == Microsoft.Office.Core.MsoTriState.msoTriStateMixed; }
          if (!sendDefaultTextRangeFont) { sendDefaultTextRangeFont = textRangeFont.Underline == Microsoft.Office.Core.MsoTriState.msoTriStateMixed; }
          // A colour of int.MinValue or a null font name is treated like a mixed value.
          if (!sendDefaultTextRangeFont) { sendDefaultTextRangeFont = textRangeFontColorFormat.RGB == int.MinValue; }
          if (!sendDefaultTextRangeFont) { sendDefaultTextRangeFont = textRangeFont.Name == null; }

          //Are the font sizes in the source text different?
          if (!sendDefaultTextRangeFont) {
            // Compares each character's size with the first one; sizes 12, 12, 14 trigger the
            // reset at the third character, and an empty range never does.
            float firstCharFontSize = float.NaN;
            for (int i = 1; i <= range.Length; i++) {
              using (var charTextRange = range.Characters(i, 1)) {
                using (var charTextRangeFont = charTextRange.Font) {
                  var val = charTextRangeFont.Size;
                  if (float.IsNaN(firstCharFontSize) || val == firstCharFontSize) {
                    firstCharFontSize = val;
                  } else {
                    sendDefaultTextRangeFont = true;
                    break;
                  }
                }
              }
            }
          }

          //If the style is mixed, create a new text box and take over its default font settings
          if (sendDefaultTextRangeFont) {
            using (var shapes = ParentSlide.Shapes) {
              // A zero-size scratch text box at 0,0 supplies the slide's default font values and
              // is deleted after they are copied.
              var scratchShapeWrapper = shapes.AddTextbox(OfficeWrappers.OfficeWrapperEnums.MsoTextOrientation.msoTextOrientationHorizontal, 0, 0, 0, 0);
              using (var scratchShapeTextFrame = scratchShapeWrapper.TextFrame) {
                using (var scratchShapeTextRange = scratchShapeTextFrame.TextRange) {
                  using (var scratchTextRangeFont = scratchShapeTextRange.Font) {
                    using (var scratchTextRangeFontColorFormat = scratchTextRangeFont.Color) {
                      textRangeFont.Bold = scratchTextRangeFont.Bold;
                      textRangeFont.Italic = scratchTextRangeFont.Italic;
                      textRangeFont.Shadow = scratchTextRangeFont.Shadow;
                      textRangeFont.Emboss = scratchTextRangeFont.Emboss;
                      textRangeFontColorFormat.RGB = scratchTextRangeFontColorFormat.RGB;
                      textRangeFont.Size = scratchTextRangeFont.Size;
                      // A null default font name is written as an empty string.
                      textRangeFont.Name = scratchTextRangeFont.Name == null ? String.Empty : scratchTextRangeFont.Name;
                      textRangeFont.Subscript = scratchTextRangeFont.Subscript;
                      textRangeFont.Superscript = scratchTextRangeFont.Superscript;
                      textRangeFont.Underline = scratchTextRangeFont.Underline;
                    }
                  }
                }
              }
              scratchShapeWrapper.Delete();
            }
          }
        }
      }
    }
    #endregion


  }
}
