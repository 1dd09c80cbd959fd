namespace FENDALIO.PowerPointLinking
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.InteropServices;
	using System.Threading;
	using FENDALIO.Linking;
	using FENDALIO.Linking.Helper;
	using FENDALIO.OfficeWrappers;
	using FENDALIO.PowerPointWrappers;
	using FENDALIO.Utilities;
	using FENDALIO.Utilities.DiffEngine;
	using MITEZA.WindowsHelper;

	/// <summary>
	/// Singleton that tracks PowerPoint selection changes, infers the text edit made between two
	/// selection events, and shifts, trims or drops the cached inline link ranges to match; pending
	/// changes are committed before each save.
	/// </summary>
	public class InlineTextLinkManager
	{
		#region Private Fields

		private ApplicationWrapper _application;
		/// <summary>
		/// Only instance; the constructor is private, so every caller shares the same selection
		/// state and copy/cut cache through Default.
		/// </summary>
		private static readonly InlineTextLinkManager _default = new InlineTextLinkManager();
		/// <summary>
		/// Guards _lastCopyCut: the clipboard handler writes it under the writer lock and change
		/// detection reads it under the reader lock, each waiting at most 1000 ms.
		/// </summary>
		private readonly ReaderWriterLock _copyCutCacheLock;
		private CopyCutLinkInfo _lastCopyCut;

		// This manager keeps track of the previous and current selection-change event,
		// particularly to determine whether a text-edit has taken place.
		private SelectionChangeInfo _previousSelectionState;
		private SelectionChangeInfo _currentSelectionState;

		#endregion

		#region ctor, init and uninit
		private InlineTextLinkManager()
		{
			_copyCutCacheLock = new ReaderWriterLock();
		}

		#endregion

		#region Public Constants

		public const string KnownTextKey = "CIQKNOWNTEXT";

		/// <summary>
		/// Zero-width character added to one-character copies so the clipboard text is at least two
		/// characters long, which lets the diff code treat the paste as a multi-character paste.
		/// </summary>
		public const char SpecialMarkerChar = '\ufeff';

		#endregion

		#region Public properties

		public static InlineTextLinkManager Default
		{
			get
			{
				return _default;
			}
		}

		#endregion

		#region Public Methods
		/// <summary>
		/// Must be called before any selection event is handled, since later handlers use
		/// _application to reach the active presentation.
		/// </summary>
		public void Init(ApplicationWrapper app)
		{
			app.WindowSelectionChangeEvent += OnWindowSelectionChangeEvent;
			app.PresentationBeforeSaveEvent += OnPresentationBeforeSave;

			_application = app;
		}

		/// <summary>
		/// Removes the handlers only; _application and the cached selection states are left as they
		/// are.
		/// </summary>
		public void UnInit(ApplicationWrapper app)
		{
			app.WindowSelectionChangeEvent -= OnWindowSelectionChangeEvent;
			app.PresentationBeforeSaveEvent -= OnPresentationBeforeSave;
		}

		private void OnPresentationBeforeSave(PresentationWrapper presentation, bool cancel)
		{
			// Writes pending link range edits into the presentation before it is saved, so typing
			// since the last commit is not lost.
			CachedInlineTextLinkChanges.Instance.FinalizeAndCommit(presentation);
		}

		private void OnClipboardTextDataChange(string textData)
		{
			try
			{
				// The AcquireWriterLock call throws if the lock is not granted within 1000 ms; the
				// finally block releases it only when it is held.
				_copyCutCacheLock.AcquireWriterLock(1000);
				if (string.IsNullOrEmpty(textData))
				{
					_lastCopyCut = null;
					return;
				}

				int loffset;
				// Matching ignores case and line breaks and allows surrounding spaces, so copying
				// the same text again keeps the cache built from an earlier selection.
				if (_lastCopyCut != null &&
					ClipboardLinkEqual(textData, _lastCopyCut.Text, out loffset, false))
				{
					// NOTE: _lastCopyCut calculated from prior selection-change event.
					// Retain _lastCopyCut as we may still need it.
					return;
				}

				_lastCopyCut = null;
				SelectionChangeInfo sci = null;


				// Select case-sensitive texts comparison should be done while generating ContainedLinkInfos. Here it should be case-insensitive.
				if (_currentSelectionState != null &&
					_currentSelectionState.Type == FENDALIO.PowerPointWrappers.EnumsWrapper.PPTSelectionType.ppSelectionText &&
					_currentSelectionState.SelectionLength != 0)
				{
					// The current selection is preferred; the previous one covers a copy made
					// after the selection has already moved on.
					sci = _currentSelectionState;
				}
				else if (_previousSelectionState != null &&
						 _previousSelectionState.Type == FENDALIO.PowerPointWrappers.EnumsWrapper.PPTSelectionType.ppSelectionText &&
						 _previousSelectionState.SelectionLength != 0)
				{
					sci = _previousSelectionState;
				}
				else
				{
					sci = null;
				}

				if (sci != null)
				{
					if (!ClipboardLinkEqual(textData, sci.SelectionText, out loffset, true))
					{
						// Text has changed since the last selection-change event.
						return;
					}

					// LinkInfo was newly generated, and thus the offsets are unadjusted for
					// the selection's start-position.
					if (sci.ContainsMelmefenLinkedText)
					{
						var testLinkInfo = new CopyCutLinkInfo(sci.SelectionText, sci.SelectionPosition);
						foreach (LinkInfo li in sci.LinkInfoSet)
						{
							// Only links lying wholly inside the selected range are carried to the
							// clipboard; a link cut off at either end is left out.
							if (sci.SelectionPosition <= li.Position &&
								(li.Position + li.LinkedText.Length) <= (sci.SelectionPosition + sci.SelectionLength))
							{
								testLinkInfo.Add(li);
							}
						}
						if (testLinkInfo.LinkInfos.Any())
						{
							_lastCopyCut = testLinkInfo;
							// A single-character copy would look like typing to SimpleDiff, which
							// reports diff 1 as ContentInsert, so the marker makes the pasted
							// length 2 or more and it is classed as PasteInsert.
							if (_lastCopyCut.Text.Length == 1)
							{
								_lastCopyCut.Text += SpecialMarkerChar;
								ClipboardWrapper.SetText(_lastCopyCut.Text);
							}
						}
					}
				}
			}
			finally
			{
				if (_copyCutCacheLock.IsWriterLockHeld)
					_copyCutCacheLock.ReleaseWriterLock();
			}
		}

		public void OnWindowSelectionChangeEvent(SelectionWrapper selectionWrapper)
		{
			try
			{
				// Selections without a link are ignored, so the previous and current states always
				// refer to selections that contained links.
				if (!SelectionChangeInfo.SelectionContainsLink(selectionWrapper))
				{
					return;
				}

				if (_previousSelectionState != null)
				{
					// The older state is disposed before being overwritten so its wrapped COM
					// objects are released; only two states are kept at a time.
					_previousSelectionState.Dispose();
					_previousSelectionState = null;
				}
				_previousSelectionState = _currentSelectionState;
				_currentSelectionState = new SelectionChangeInfo(selectionWrapper);

				DetectInlineTextLinkChanges(_previousSelectionState, _currentSelectionState);
			}
			catch (COMException)
			{
				// Occurs when the selection belongs to another window.
			}
			catch (Exception ex)
			{
				FENDALIO.Logging.Logger.Default.Error(ex);
			}
		}

		// Wrap up the current state, optionally compare it with what's in the box taking place
		// of this currentSelectionState.

		private void DetectInlineTextLinkChanges(SelectionChangeInfo previousSelectionState, SelectionChangeInfo currentSelectionState)
		{
			try
			{
				_copyCutCacheLock.AcquireReaderLock(1000);
				// The first selection that has a text box only starts tracking; no diff is
				// possible without a baseline.
				if (!CachedInlineTextLinkChanges.Instance.Active)
				{
					// Initialize shape, LinkInfo, etc. if selected shape has text
					if (currentSelectionState.SelectedShapeHasTextBox)
					{
						CachedInlineTextLinkChanges.Instance.Initialize(currentSelectionState);
					}
					return;
				}
				else if (!currentSelectionState.SelectedShapeHasTextBox ||
						 (previousSelectionState.ShapeGuid != currentSelectionState.ShapeGuid))
				{
					// Initialize if the selected shape has changed or no longer contains a text-frame.
					// For a selectioned shape that doesn't contain a text frame, use FinalizeAndCommit instead of Reset.
					// If active shape doesn't match previous offsets may not align
					using (var p = _application.ActivePresentation)
					{
						CachedInlineTextLinkChanges.Instance.FinalizeAndCommit(p);
					}
					if (currentSelectionState.SelectedShapeHasTextBox)
					{
						CachedInlineTextLinkChanges.Instance.Initialize(currentSelectionState);
					}

					return;
				}
				// Else, the current shape was active during the previous event-notification.
				// Can compare currentInformation against what's in linkInfoSet.

				// The previous selection was text and the current one is not.
				else if (previousSelectionState.Type == FENDALIO.PowerPointWrappers.EnumsWrapper.PPTSelectionType.ppSelectionText &&
						 currentSelectionState.Type != FENDALIO.PowerPointWrappers.EnumsWrapper.PPTSelectionType.ppSelectionText)
				{
					using (var p = _application.ActivePresentation)
					{
						CachedInlineTextLinkChanges.Instance.FinalizeAndCommit(p);
					}
					CachedInlineTextLinkChanges.Instance.Initialize(currentSelectionState);
				}
				// Detect difference from previous event
				else if (currentSelectionState.SelectionLength == 0)
				{ // Can only detect using cut/copy while cursor is active (could move this section to the top)
					try
					{
						TextEdit change;
						if (DetermineDiff(previousSelectionState, currentSelectionState, out change) && change != null)
						{
							// The cached selection details are updated before reconciling so later
							// diffs start from this text.
							CachedInlineTextLinkChanges.Instance.UpdateCurrentSelectionInformation(currentSelectionState);
							SingleChangeReconcile(change);
						}
					}
					catch (Exception ex)
					{
						FENDALIO.Logging.Logger.Default.Error($"DetermineDiff Exception: {ex}");
					}

				}

			}
			catch (Exception ex)
			{
				FENDALIO.Logging.Logger.Default.Error(ex);
			}
			finally
			{
				if (_copyCutCacheLock.IsReaderLockHeld)
					_copyCutCacheLock.ReleaseReaderLock();
			}
		}

		private bool DetermineDiff(SelectionChangeInfo previousSelectionState, SelectionChangeInfo currentSelectionState, out TextEdit change)
		{
			bool changedDetected = false;
			change = new TextEdit();

			// Both texts are lowercased, so a change of letter case alone is never seen as an
			// edit.
			string previousText = previousSelectionState.FullText.ToLower();
			string currentText = currentSelectionState.FullText.ToLower();
			// When the whole shape was selected, any text change is treated as a replacement of
			// the entire text from position 0.
			if (previousText != currentText && _previousSelectionState.Type == FENDALIO.PowerPointWrappers.EnumsWrapper.PPTSelectionType.ppSelectionShapes)
			{
				changedDetected = true;
				// The text of the shape itself was edited, so delete the current LinkInfo and add a new one
				var operation = new Edit(currentText.Length > 1 ? EditType.ContentReplace : EditType.PasteReplace, 0, 0, previousText.Length);
				change = new TextEdit(currentText, operation, 0, 0);
			}
			else
			{
				changedDetected = TextDiff(previousText, currentText, currentSelectionState.SelectionPosition, _previousSelectionState, out change);
			}

			return changedDetected;
		}

		// there may be two transactions in one selection-change.
		private bool TextDiff(string original, string current, int cursorPosition, SelectionChangeInfo prevSelection, out TextEdit change)
		{
			bool textChangeDetected = false;
			change = new TextEdit();

			// check if we are doing a text cursor replace single char?
			if (prevSelection.SelectionLength == 0)
			{
				textChangeDetected = SimpleDiff(original, current, cursorPosition, out change);
			}
			else if (prevSelection.SelectionLength > 0)
			{
				textChangeDetected = LessSimpleDiff(original, current, prevSelection.SelectionPosition, prevSelection.SelectionLength, cursorPosition, out change);
			}
			return textChangeDetected;
		}

		/// <summary>
		/// Line breaks (\r, \n, \v) are removed before comparing because PowerPoint and the
		/// clipboard may use different break characters.
		/// </summary>
		private bool ClipboardLinkEqual(string clipboardText, string linkInfoText, out int linkInfoOffset, bool caseSensitive = true)
		{
			string clipboardString, linkInfoString;
			linkInfoOffset = 0;

			// NOTE: Take into account case-sensitive terms.
			if (caseSensitive)
			{
				clipboardString = clipboardText;
				linkInfoString = linkInfoText;
			}
			else
			{
				clipboardString = clipboardText.ToLower();
				linkInfoString = linkInfoText.ToLower();
			}

			var linebreaks = new List<string> { "\r", "\n", "\v" };
			linebreaks.ForEach(i =>
			{
				clipboardString = clipboardString.Replace(i, "");
				linkInfoString = linkInfoString.Replace(i, "");
			});
			if (clipboardString == linkInfoString)
			{
				return true;
			}
			// lets check trim
			char[] whitearray = { ' ' };
			if (clipboardString.Trim(whitearray) == linkInfoString.Trim(whitearray))
			{
				int clipboardLeadingSpaces = clipboardString.Length - clipboardString.TrimStart(whitearray).Length;
				int linkInfoLeadingSpaces = linkInfoString.Length - linkInfoString.TrimStart(whitearray).Length;
				// Difference in leading spaces between the two strings, used to shift pasted link
				// positions; for example "  abc" against "abc" gives 2.
				linkInfoOffset = clipboardLeadingSpaces - linkInfoLeadingSpaces;
				return true;
			}
			return false;
		}

		private IEnumerable<LinkInfo> TransformPastedLinkInfo(int selectionPosition, string text, LinkInfoSet knowLinkInfoSet)
		{
			// knownLinkInfoSet isn't needed in this version.
			var copyCutLinkInfo = this._lastCopyCut;
			var pastedLinkInfoSet = new LinkInfoSet();
			// Link positions in the copy/cut cache are offsets inside the copied text; adding the
			// paste position maps them into the shape's text.
			foreach (LinkInfo li in copyCutLinkInfo.LinkInfos)
			{
				LinkInfo clone = li.Clone();
				clone.Position += selectionPosition; ;
				pastedLinkInfoSet.Add(clone);
			}
			return pastedLinkInfoSet;
		}

		// Detects changes in selection text against existing link infos.
		// Returns whether the link infos are 'dirty' (needs persistence)
		private void SingleChangeReconcile(TextEdit change)
		{
			/*
			   - At this point, either just text has changed, or clipboard + text have changed. It
				 is believed that the code will work in both cases.
			   - This function invokes its helper function to just transform the linkinfos without
				 checking the shape's current linkinfos to find other chunks that may have the same
				 linkinfos (in the case of multiple copy/paste of inline linked text).
			*/
			HashSet<LinkInfo> toRemove = new HashSet<LinkInfo>();
			List<LinkInfo> pastedLinkInfoList = new List<LinkInfo>();
			int loffset;
			if (_lastCopyCut != null &&
				change.Text != null &&
				ClipboardLinkEqual(change.Text, _lastCopyCut.Text, out loffset, false))
			{
				// A paste that matches the last copy or cut gets that copy's links again, moved to
				// where the text was pasted.
				pastedLinkInfoList.AddRange(TransformPastedLinkInfo(change.Position + loffset, change.Text, CachedInlineTextLinkChanges.Instance.LinkInfoSet));
				// If a paste overlapping an inline-linked chunk, we are eliminating the paste change type
				if (change.ChangeType == EditType.Unchanged)
				{
					change.ChangeType = EditType.ContentReplace;
				}
			}

			if (change.ChangeType == EditType.Unchanged)
			{
				return;
			}

			// process LinkInfoSet.
			var removedLength = change.Length;
			foreach (LinkInfo chunk in CachedInlineTextLinkChanges.Instance.LinkInfoSet)
			{
				change.Length = removedLength;
				// Links that end at or before the edit position are not affected; only links
				// reaching past it are moved or edited.
				if ((chunk.Position + chunk.LinkedText.Length) > change.Position)
				{
					switch (change.ChangeType)
					{
						case EditType.ContentInsert:
						case EditType.PasteInsert:
							// And if we several consecutive pastes overlapping this chunk
							// then they will wipe out the chunk's position, which equals the
							// change's position
							if (change.Position <= chunk.Position)
							{
								// cursor is before or at this chunk. push the chunk's position
								chunk.Position += change.Text.Length;
							}
							else if (chunk.Position < change.Position)
							{
								// delete the chunk if it overlaps a clipboard/copy/cut paste
								// operation (i.e., if there are pasted text linkinfos), or
								// update contained text.
								if (pastedLinkInfoList.Count > 0)
								{
									toRemove.Add(chunk);
								}
								else
								{
									// Typing inside a link becomes part of its text; for example
									// link "abcd" at 10 with "X" typed at 12 becomes "abXd".
									string before = chunk.LinkedText.Substring(
										0, change.Position - chunk.Position);
									string after = chunk.LinkedText.Substring(
										change.Position - chunk.Position);
									chunk.LinkedText = before + change.Text + after;
								}
							}
							CachedInlineTextLinkChanges.Instance.LinkInfoDirty = true;
							break;

						case EditType.ContentCut:
						case EditType.PasteReplace:
						case EditType.ContentReplace:
							if (change.Position < chunk.Position)
							{
								// cursor is before this chunk
								if ((change.Position + change.Length) > chunk.Position)
								{
									// adjust length of chunk if it extends into cut region
									if ((change.Position + change.Length) < (chunk.Position + chunk.LinkedText.Length))
									{
										chunk.LinkedText = chunk.LinkedText.Substring(
											change.Position + change.Length - chunk.Position);
										chunk.Position = change.Position;
									}
									else
									{
										// cut includes end of chunk... delete chunk
										chunk.LinkedText = "";
									}
								}
								else
								{
									// A removal that ends before the link only moves it left, for
									// example position 20 with 5 removed becomes 15.
									chunk.Position -= change.Length;
								}
							}
							else if (change.Position >= chunk.Position)
							{
								// cursor is within this chunk, decrement length
								if ((change.Position + change.Length) <= (chunk.Position + chunk.LinkedText.Length))
								{
									chunk.LinkedText = chunk.LinkedText.Substring(0, change.Position - chunk.Position) +
										chunk.LinkedText.Substring(change.Position - chunk.Position + change.Length);
								}
								else
								{
									chunk.LinkedText = chunk.LinkedText.Substring(
										0, change.Position - chunk.Position);
								}
							}

							// Links with no text left are collected and removed after the loop,
							// since the set cannot be changed while it is being enumerated.
							if (chunk.LinkedText.Length == 0)
							{
								toRemove.Add(chunk);
							}

							CachedInlineTextLinkChanges.Instance.LinkInfoDirty = true;
							// A replace is handled as a removal followed by an insert of the new
							// text at the same position.
							if (change.ChangeType == EditType.ContentReplace)
							{
								// treat it as an insertion if a section of text was replaced directly.
								goto case EditType.ContentInsert;
							}
							else if (change.ChangeType == EditType.PasteReplace)
							{
								// And if we several consecutive pastes overlapping this chunk
								// then they will wipe out the chunk's position, which equals the
								// change's position
								change.Length = change.Text.Length;
								goto case EditType.ContentInsert;
							}
							break;

						default:
							break;

					}
				}
			}
			if (toRemove.Any())
			{
				CachedInlineTextLinkChanges.Instance.LinkInfoDirty = true;
				CachedInlineTextLinkChanges.Instance.LinkInfoSet.RemoveAll(i => toRemove.Contains(i));
			}
			if (pastedLinkInfoList.Any())
			{
				CachedInlineTextLinkChanges.Instance.LinkInfoDirty = true;
				CachedInlineTextLinkChanges.Instance.LinkInfoSet.AddRange(pastedLinkInfoList);
				CachedInlineTextLinkChanges.Instance.CreateShapeTags();
			}
		}

		/// <summary>
		/// Works out a single insert or delete from the change in length and the caret position
		/// after the edit; it reports false if the two texts cannot be explained that way.
		/// </summary>
		private static bool SimpleDiff(string original, string current, int cursorPosition, out TextEdit changes)
		{
			changes = null;
			if (original.Length > current.Length)
			{
				int diff = original.Length - current.Length;
				// is insertion point before or same where we think it should be?
				if ((original.Substring(0, cursorPosition) + original.Substring(cursorPosition + diff)) != current)
				{
					/* 
					  We need to check for the potential error case in .Net 4.5+, where sometimes the
					  selection-position may come one character after where the cursor was actually
					  removed (i.e. backspace). We can't do this operation more cautiously because by
					  doing this kind of error-checking so late, we would be forced to remove any
					  paste annotations. So the logic here is just a little sloppy.
					*/
					int c = 0;
					int x = 1;
					// Fallback for a caret reported one place off: the common prefix length c and
					// common suffix length x locate the deleted span.
					while (original[c] == current[c]) { c++; }
					while (original[original.Length - x] == current[current.Length - x]) { x++; }
					if ((c + x) > current.Length)
					{
						cursorPosition = c;
					}
					else
					{
						return false;
					}
				}
				var operation = new Edit(EditType.ContentCut, cursorPosition, cursorPosition, diff);
				changes = new TextEdit(null, operation, 0, 0);
				return true;
			}
			else if (original.Length < current.Length)
			{
				int diff = current.Length - original.Length;
				// After an insert the caret sits at the end of the inserted text, so the insert
				// started at the caret minus the added length.
				int insertionPosition = cursorPosition - diff;
				if (insertionPosition < 0)
				{
					return false;
				}
				string changeText = current.Substring(insertionPosition, diff);
				if ((original.Substring(0, insertionPosition) + changeText + original.Substring(insertionPosition)) != current)
				{
					return false;
				}
				// Inserts longer than one character are classed as pastes, which is why
				// single-character copies are padded with the marker.
				var operation = new Edit(((diff > 1) ? EditType.PasteInsert : EditType.ContentInsert), insertionPosition, insertionPosition, 0);
				changes = new TextEdit(changeText, operation, 0, 0);


				return true;
			}
			return false;
		}

		/// <summary>
		/// Handles edits made while text was selected; the change in length is measured against the
		/// text with the selection removed.
		/// </summary>
		private static bool LessSimpleDiff(string original, string current, int previousCursorPosition, int previousSelectionLength, int currentCursorPosition, out TextEdit changes)
		{
			if ((original.Length == 0) && (current.Length != 0))
			{
				var operation = new Edit(EditType.PasteInsert, 0, 0, 0);
				changes = new TextEdit(current, operation, 0, 0);
				return true;
			}

			string originalSelection = original.Substring(previousCursorPosition, previousSelectionLength);
			// Chars added in place of the selection; for example a text of 20 with 5 selected,
			// becoming 18, gives 18 - 15 = 3.
			int diff = (current.Length - (original.Length - previousSelectionLength));
			// if current is 2 or greater then we did a paste operation
			string modifiedSelection = string.Empty; // only valid if diff > 0
			if (diff > 0)
				modifiedSelection = current.Substring(previousCursorPosition, diff);

			// Zero means the selected text was removed and nothing was added in its place.
			if (diff == 0)
			{
				var operation = new Edit(EditType.ContentCut, currentCursorPosition, currentCursorPosition, previousSelectionLength);
				changes = new TextEdit(null, operation, 0, 0);
				return true;
			}
			else
			{
				Edit operation = null;
				if (diff == 1)
				{
					operation = new Edit(EditType.PasteReplace, previousCursorPosition, previousCursorPosition, originalSelection.Length);
				}
				else
				{
					// If the same text comes back in place of the selection, nothing is reported
					// as changed.
					operation = new Edit((originalSelection == modifiedSelection) ? EditType.Unchanged :
						EditType.PasteReplace, previousCursorPosition, previousCursorPosition, originalSelection.Length);
				}
				changes = new TextEdit(modifiedSelection, operation, 0, 0);

				return true;
			}
		}

		#endregion

		private void Dispose()
		{
			if (_previousSelectionState != null)
			{
				_previousSelectionState.Dispose();
				_previousSelectionState = null;
			}
			if (_currentSelectionState != null)
			{
				_currentSelectionState.Dispose();
				_currentSelectionState = null;
			}
		}
	}
}
