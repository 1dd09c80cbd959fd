using System;
using System.Linq;
using System.Text;
using FENDALIO.Linking;
using FENDALIO.Logging;
using FENDALIO.PowerPointWrappers;

namespace FENDALIO.PowerPointLinking
{
    public class CachedInlineTextLinkChanges
    {
        public static CachedInlineTextLinkChanges Instance
        {
            get
            {
                return Lazy.Value;
            }
        }

	    private static readonly Lazy<CachedInlineTextLinkChanges> Lazy = new Lazy<CachedInlineTextLinkChanges>(() => new CachedInlineTextLinkChanges());

        /// <summary>
        /// Zero-width no-break space used as an invisible marker inside the edited text; it is
        /// stripped before the text is saved.
        /// </summary>
        private const char HiddenChar = '\uFEFF';

        // This is directly tied to whether a user has actually used the Inline Text Linking
        // control workflow...
        public bool Active { get; private set; }
        
        private bool _edited;
        private string _currentText;

        private ShapeWrapper _shape;

        #region Constructor / Destructor

        private CachedInlineTextLinkChanges()
        {
            Clear();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Commit writes nothing unless this is set, even when the text itself was edited.
        /// </summary>
        public bool LinkInfoDirty { get; set; }

        public LinkInfoSet LinkInfoSet { get; private set; }

        #endregion

        #region Methods

        public void Clear()
        {
            Active = false;
            _edited = false;
            LinkInfoDirty = false;

            this.LinkInfoSet = null;
            _currentText = string.Empty;

            // Clearing also drops the cloned shape; the guid tag is removed from that clone so a
            // later session starts untagged.
            if (_shape != null)
            {
                try
                {
                    if (_shape.ContainsTag("InlineTextShapeGuid"))
                    {
                        _shape.DeleteTag("InlineTextShapeGuid");                        
                    }
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    // Can occur in rare circumstances.
                }
                finally
                {
                    // Runs even when the tag calls throw, so the wrapper is always disposed and
                    // released.
                    _shape.Dispose();
                    _shape = null;
                }
            }
        }

        /// <summary>
        /// Commits the cached shapes to the active slide.  This must only be called when a user
        /// saves the presentation in any way (Save, SaveCopy, as) or when exiting PowerPoint, as
        /// well as by the macro.
        /// </summary>
        public void FinalizeAndCommit(PresentationWrapper presentation)
        {
            // Nothing is written unless Initialize started a session and a selection update
            // followed it; Clear runs in every case.
            if (Active && _edited)
            {
                var containsHiddenChars = _currentText.Contains(HiddenChar);

                if (containsHiddenChars)
                {
                    var hiddenCharsRemoved = 0;
                    var lastIndex = 0;
                    var currentTextBuilder = new StringBuilder(_currentText.Length);

                    // Links must be processed in ascending position order, because the text is
                    // copied forward from lastIndex and each shift depends on the markers before
                    // it.
                    LinkInfoSet.Sort();

                    foreach (var linkInfo in LinkInfoSet)
                    {
                        var position = linkInfo.Position;

                        // Append everything up to the current link info position, removing each
                        // instance of the hidden character as they are read.
                        for (var i = lastIndex; i < position; i++)
                        {
                            var c = _currentText[i];

                            // Markers are dropped only in the gaps between links; characters
                            // inside a link's text are copied unchanged.
                            if (c == HiddenChar)
                            {
                                ++hiddenCharsRemoved;
                                continue;
                            }

                            currentTextBuilder.Append(c);
                        }

                        // Append the current link info
                        currentTextBuilder.Append(_currentText.Substring(linkInfo.Position, linkInfo.LinkedText.Length));
                        // Moves the copy cursor past the linked text. Changing the local position
                        // does not change linkInfo.Position.
                        lastIndex = position += linkInfo.LinkedText.Length;

                        // Adjust the position to remove any hidden chars we have removed...
                        linkInfo.Position -= hiddenCharsRemoved;
                    }

                    // Need to undergo one last check to ensure any trailing hidden commands are removed
                    for (var i = lastIndex; i < _currentText.Length; i++)
                    {
                        var c = _currentText[i];

                        if (c == HiddenChar)
                        {
                            ++hiddenCharsRemoved;
                            continue;
                        }

                        currentTextBuilder.Append(c);
                    }

                    // Update the current text to use the replaced string if we have modified it
                    // in any way...
                    if (hiddenCharsRemoved > 0)
                    {
                        // The builder is used only when at least one marker was actually removed;
                        // otherwise the original string is kept.
                        _currentText = currentTextBuilder.ToString();
                    }
                }

                Commit(_currentText, presentation);
            }
            Clear();
        }

        /// <summary>
        /// Commits the cached changes to the shape itself, updating the guid (if applicable) and
        /// the link tags.
        /// </summary>
        private void Commit(string currentText, PresentationWrapper presentation)
        {
            // The shape may have been deleted or become invalid during editing; in that case
            // nothing is written.
            if (!_shape.IsValid)
            {
                return;
            }

            if (!LinkInfoDirty)
            {
                return;
            }

            // The cleaned text is stored so the saved link positions refer to this exact string.
            _shape.SetTag("CIQKNOWNTEXT", currentText);

            if (LinkInfoSet != null && LinkInfoSet.Count > 0)
            {
                // We can get shape tags starting with InlineTextShapeGuid without having any
                // MELMEFENId linking.
                if (!_shape.ContainsTag("MELMEFENId"))
                {
                    // The shape definitely differed to the original shape; we need to add a Guid here.
                    using (var pLinkMan = new PresentationLinkManager(presentation))
                    {
                        pLinkMan.SetDisplayTag(_shape);
                    }
                }

                _shape.SetTag(LinkInfo.TagName, new LinkInfo { SourceType = FENDALIO.Interfaces.SourceType.InlineTextLink }.ToString());
                _shape.SetTag("CIQLINKSET", LinkInfoSet.ToString());
            }
            else if (_shape.ContainsTag("InlineTextShapeGuid"))
            {
                // The tags are only removed for inline shapes, so that the MELMEFENId tag of other
                // linked shapes is kept.
                _shape.DeleteTag("InlineTextShapeGuid");
                _shape.DeleteTag("MELMEFENId");
                _shape.DeleteTag(LinkInfo.TagName);
                _shape.DeleteTag("CIQLINKSET");
            }

            LinkInfoDirty = false;
        }

        /// <summary>
        /// This method creates the tags for the shape.  This is done when we make changes to the
        /// text of the shape while in the inline editor, because the shape in the slide will not
        /// yet be able to contain the tags updated in this class, since every update happens at
        /// the point a Save occurs (IsDirty = false is set on the shape).
        /// </summary>
        public void CreateShapeTags()
        {
            if (LinkInfoSet != null && LinkInfoSet.Count > 0)
            {
                // This writes the serialized link set under the LinkInfo tag name. Commit later
                // overwrites that tag with the single source-type record.
                _shape.SetTag(LinkInfo.TagName, LinkInfoSet.ToString());
            }
        }
        #endregion

        #region Event Handling

        public void UpdateCurrentSelectionInformation(SelectionChangeInfo currentSelection)
        {
            // Any selection update marks the session as edited, even if the text did not change.
            _edited = true;
            _currentText = currentSelection.FullText;
        }

        public void Initialize(SelectionChangeInfo currentSelection)
        {
            // Any previous session is discarded without committing, so unsaved cached changes from
            // it are lost.
            Clear();

            Active = true;

            // A clone is kept so the cache owns its own wrapper, which Clear disposes.
            _shape = currentSelection.Shape.Clone();

            _currentText = currentSelection.FullText;
            // Existing links are read from the shape only when the selection reports linked text;
            // otherwise the set starts empty.
            LinkInfoSet = currentSelection.ContainsMelmefenLinkedText ? new LinkInfoSet(_shape) : new LinkInfoSet();
            LinkInfoDirty = false;
        }

        #endregion
    }
}
