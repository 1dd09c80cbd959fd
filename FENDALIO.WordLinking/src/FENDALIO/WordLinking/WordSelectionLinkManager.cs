/*
 * Pastes the links on the link clipboard into the current Word selection and jumps from a selected
 * linked object back to its source. Paste reads LinkInfo entries from LinkClipboard and builds one
 * destination per link, through WordLinkInfoHelper or directly as picture destinations for
 * multi-picture send-to actions. It inserts each destination with an increasing offset and raises
 * the static HandlePasteEvent after every insert. Failures are collected as distinct messages and
 * recorded as one usage-tracking failure. The manager keeps the selection wrapper it holds and
 * releases it in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using FENDALIO.ComWrappers;
using FENDALIO.Exceptions;
using FENDALIO.IPC.SharedMemory;
using FENDALIO.Interfaces;
using FENDALIO.Linking;
using FENDALIO.Linking.Interfaces;
using MITEZA.Localization;
using FENDALIO.Logging;
using FENDALIO.UsageTracking;
using FENDALIO.WindowsHelper;
using FENDALIO.WordLinking.DestinationWrappers;
using FENDALIO.WordWrappers;

namespace FENDALIO.WordLinking
{
	public class WordSelectionLinkManager : WordLinkManager, IDisposable
	{
		public delegate void HandlePaste( SelectionWrapper selection );

		/// <summary>
		/// Static, so a handler attached once hears pastes from every manager instance; it fires
		/// after each single insert, not once per Paste.
		/// </summary>
		public static event HandlePaste HandlePasteEvent;

		private SelectionWrapper _selection;
		private ApplicationWrapper _application;

		/// <summary>
		/// The constructors without a selection leave _selection null, while Paste, CanGoToSource
		/// and GoToSource all read the selection.
		/// </summary>
		public WordSelectionLinkManager( MITEZA.WordAutomation.WordAutomationContext context )
		{
			_application = context.WordApplication;
		}

		public WordSelectionLinkManager( MITEZA.WordAutomation.WordAutomationContext context, SelectionWrapper selection )
		{
			_application = context.WordApplication;
			_selection = selection;
		}

		public WordSelectionLinkManager( ApplicationWrapper application )
		{
			_application = application;
		}
		public WordSelectionLinkManager( ApplicationWrapper application, SelectionWrapper selection )
		{
			_application = application;
			_selection = selection;
		}

		public override List<ILinkDestination> GetLinkedObjects()
		{
			return WordUtils.GetLinkedObjects( _application, _selection );
		}

		public SelectionWrapper Selection
		{
			get { return _selection; }
		}

		/// <summary>
		/// Throws when the selection is in the comment pane or the link clipboard is empty. A
		/// send-to action with more than one link and Picture as the type goes through
		/// PasteMultiplePictures; everything else goes through PasteAllLinks. Failed links do not
		/// throw: a non-empty error list only records a usage-tracking failure.
		/// </summary>
		public void Paste( DestinationType destType = DestinationType.Default, UsageTrackingToken usageTrackingToken = null, bool isSendToAction = false )
		{
			if ( _selection.InCommentPane )
			{
				throw new AutomationActionException( ResourceStrings.Word_Paste_InCommentsNotSupported );
			}

			LinkInfo[] linkInfos = LinkClipboard.Instance.GetClipboardData<LinkInfo[]>();

			if ( linkInfos == null )
			{
				throw new NoCopiedLinksException();
			}

			Trace( "WordLinkManager::Paste() - ClipboardHelper.GetMELMEFENLinkInfo()" );

			List<string> error = ( isSendToAction && linkInfos.Length > 1 && destType == DestinationType.Picture ) ? PasteMultiplePictures( linkInfos, destType, isSendToAction ) : PasteAllLinks( linkInfos, destType, isSendToAction );
			Trace( "WordLinkManager::Paste() - ClipboardHelper.SetMELMEFENLinkInfo()" );

			if ( error.Count > 0 )
			{
				UsageTracking.UsageTracking.TrackFailure( usageTrackingToken );
			}
		}

		/// <summary>
		/// Pastes every link as a picture against one shared selection range. Links are paired with
		/// the range's existing inline shapes in order. For example, with 2 inline shapes and 4
		/// links, links 0 and 1 use inline shapes 0 and 1. Links 2 and 3 use the floating shape at
		/// index 0 if the range has any floating shape, or no shape otherwise.
		/// </summary>
		private List<string> PasteMultiplePictures( LinkInfo[] linkInfos, DestinationType destType, bool isSendToAction )
		{
			List<string> errorMessages = new List<string>();

			float offset = 0;
			using ( RangeWrapper range = _selection.Range )
			{
				using ( FloatingShapeRangeWrapper shapeRange = range.ShapeRange )
				{
					using ( InlineShapesWrapper shapes = range.InlineShapes )
					{
						int currentInlineShapeCount = shapes.Count;
						int index = 0;
						foreach ( LinkInfo li in linkInfos )
						{
							// A new top-level destination wrapper and a new destination id are
							// made for every link, even though the range is shared.
							DestinationRangeWrapper dRange = DestinationRangeWrapper.GetTopLevelDestinationRangeWrapperFromRangeWrapper( range );

							li.GenerateDestinationId();

							if ( index < currentInlineShapeCount )
							{
								using ( InlineShapeWrapper inlineShape = shapes[index] )
								using ( ILinkDestination dest = new LinkDestinations.WordPictureLinkDestination( _application, li, dRange, shapeRange, true, null, inlineShape ) )
								{
									PastePictureToDestination( ref destType, isSendToAction, errorMessages, ref offset, li, dest );
								}
								// The index advances only while inline shapes remain, so every
								// later link takes the floating-shape or no-shape branch.
								index++;
							}
							else if ( index >= currentInlineShapeCount && shapeRange.Count > 0 )
							{
								using ( FloatingShapeWrapper floatingShape = shapeRange[0] )
								using ( ILinkDestination dest = new LinkDestinations.WordPictureLinkDestination( _application, li, dRange, shapeRange, true, floatingShape, null ) )
								{
									PastePictureToDestination( ref destType, isSendToAction, errorMessages, ref offset, li, dest );
								}
							}
							else
							{
								using ( ILinkDestination dest = new LinkDestinations.WordPictureLinkDestination( _application, li, dRange, shapeRange, true, null, null ) )
								{
									PastePictureToDestination( ref destType, isSendToAction, errorMessages, ref offset, li, dest );
								}
							}
						}
					}
				}
			}
			return errorMessages;
		}

		/// <summary>
		/// destType and offset are passed by reference. Offset grows by one per inserted picture,
		/// giving the inserts 0, 1, 2 and so on. A Default type is resolved from the settings the
		/// first time a destination is missing, and that resolved type is kept for later messages.
		/// </summary>
		private void PastePictureToDestination(
			ref DestinationType destType,
			bool isSendToAction,
			List<string> errorMessages,
			ref float offset,
			LinkInfo li,
			ILinkDestination dest )
		{
			if ( dest != null )
			{
				dest.IsSendToAction = isSendToAction;
				PasteToDestination( dest, offset, isSendToAction );
				offset = offset + 1;
			}
			else
			{
				if ( destType == DestinationType.Default )
				{
					destType = WordLinkInfoHelper.GetDestTypeFromScope( li );
				}
				AddErrorMessageToList( errorMessages, li, destType );
			}
		}

		/// <summary>
		/// Builds the ClipboardState text only when verbose tracing is enabled.
		/// </summary>
		private void Trace( string state )
		{
			if ( TraceLogger.Instance.ShouldTrace( TraceEventType.Verbose ) )
			{
				TraceLogger.Instance.Get( TraceCategory.ClipboardOperations ).TraceEvent( TraceEventType.Verbose, ( int )MessageId.CopyPaste, new ClipboardState().ToString( state ) );
			}
		}

		/// <summary>
		/// Re-reads the selection range and shape range for each link, so every link is placed
		/// against the selection as it stands after the previous insert.
		/// </summary>
		private List<string> PasteAllLinks( LinkInfo[] linkInfos, DestinationType destType, bool isSendToAction )
		{
			List<string> errorMessages = new List<string>();

			float offset = 0;

			foreach ( LinkInfo linkInfo in linkInfos )
			{
				using ( RangeWrapper range = _selection.Range )
				{
					// With more than one link, Default becomes Picture for this link and all later
					// ones; for example, three copied Excel links pasted as Default all go in as
					// pictures.
					if ( destType == DestinationType.Default && range != null && linkInfos.Count() > 1 )
					{
						destType = DestinationType.Picture;
					}

					using ( FloatingShapeRangeWrapper shapeRange = _selection.ShapeRange )
					using ( ILinkDestination dest = WordLinkInfoHelper.GetLinkDestination( _application, linkInfo, range, destType, shapeRange ) )
					{
						if ( dest != null )
						{
							dest.IsSendToAction = isSendToAction;
							PasteToDestination( dest, offset, isSendToAction );
							// The offset advances only after a successful insert, so failed links
							// leave no gap in the offsets.
							offset++;
						}
						else
						{
							// Resolving Default here only names a concrete type in the error
							// message, but the changed destType also applies to the links that
							// follow.
							if ( destType == DestinationType.Default )
							{
								destType = WordLinkInfoHelper.GetDestTypeFromScope( linkInfo );
							}

							AddErrorMessageToList( errorMessages, linkInfo, destType );
						}
					}
				}
			}

			return errorMessages;
		}

		private void PasteToDestination( ILinkDestination dest, float offset, bool isSendToAction )
		{
			// Insert comes first; send-to actions skip GoToDestination, while interactive pastes
			// move to the new object.
			dest.Insert( offset );
			if ( !isSendToAction )
			{
				dest.GoToDestination();
			}

			if ( HandlePasteEvent != null )
			{
				HandlePasteEvent( _selection );
			}
		}

		private void AddErrorMessageToList( List<string> errorMessages, LinkInfo li, DestinationType destType )
		{
			// The message is built from the source and destination type names, so several links of
			// the same kind failing the same way produce one entry.
			string message = string.Format( ResourceStrings.Office_Paste_CannotPasteAsDestinationType, li.SourceType.ToString(), destType.ToString() );

			if ( !errorMessages.Contains( message ) )
			{
				errorMessages.Add( message );
			}
		}

		/// <summary>
		/// Reports the result by exception rather than by return value. It returns normally only
		/// when WordUtils allows going to the source and reports multiple links in one text box. A
		/// refusal throws LinkObjectNotSelectedException.
		/// </summary>
		public void CanGoToSource()
		{
			bool multipleLinksInSingleTextBox = false;
			bool didRunIntoError = false;
			bool windowsSupportSingleMultipleLinkSelection = false;
			bool shouldContinueGetSource = WordUtils.CanGoToSource( _selection, ref multipleLinksInSingleTextBox, ref didRunIntoError, ref windowsSupportSingleMultipleLinkSelection );

			if ( shouldContinueGetSource && multipleLinksInSingleTextBox )
			{
				return;
			}

			if ( !shouldContinueGetSource )
			{
				throw new LinkObjectNotSelectedException();
			}

			// Reached with shouldContinueGetSource true and no multiple-link flag: a reported
			// error becomes MultipleLinksInSingleTextboxSelectedException, otherwise
			// LinkObjectNotSelectedException.
			if ( !multipleLinksInSingleTextBox )
			{
				if ( didRunIntoError )
				{
					throw new MultipleLinksInSingleTextboxSelectedException();
				}

				throw new LinkObjectNotSelectedException();
			}

			throw new GeneralGoToSourceFailed();
		}

		/// <summary>
		/// Uses only the first linked object in the selection; the finally block disposes every
		/// destination GetLinkedObjects returned, including the unused ones.
		/// </summary>
		public void GoToSource( UsageTrackingToken usageTrackingToken = null )
		{
			List<ILinkDestination> destinations = null;

			try
			{
				destinations = GetLinkedObjects();
				// return the first one
				destinations[0].GoToSource( usageTrackingToken );
			}
			finally
			{
				DisposableListManager.DisposeAndClear( destinations );
			}
		}

		/// <summary>
		/// The window wrapper is disposed on return, while the selection taken from it is kept and
		/// later disposed by the new manager.
		/// </summary>
		public static WordSelectionLinkManager GetForActiveSelection( MITEZA.WordAutomation.WordAutomationContext context )
		{
			using ( WindowWrapper window = context.WordApplication.ActiveWindow )
			{
				return new WordSelectionLinkManager( context, window.Selection );
			}
		}

		public static WordSelectionLinkManager GetForActiveSelection( ApplicationWrapper application )
		{
			using ( WindowWrapper window = application.ActiveWindow )
			{
				return new WordSelectionLinkManager( application, window.Selection );
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
			if ( _selection != null )
			{
				_selection.Dispose();
				_selection = null;
			}
		}

		#endregion
	}
}
