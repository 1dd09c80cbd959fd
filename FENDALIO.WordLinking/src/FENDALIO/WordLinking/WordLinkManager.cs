/*
 * Base class for the Word link managers. It holds an optional automation context and a static
 * check that Word has an open, editable, unprotected active document. Each subclass supplies
 * GetLinkedObjects for its own scope.
 */
using System.Collections.Generic;
using FENDALIO.Exceptions;
using FENDALIO.WordWrappers;
using static FENDALIO.WordWrappers.WordEnums;
using FENDALIO.Notification;
using FENDALIO.Linking.Interfaces;

namespace FENDALIO.WordLinking
{
	public abstract class WordLinkManager
	{
		protected MITEZA.WordAutomation.WordAutomationContext _context;
		public WordLinkManager( MITEZA.WordAutomation.WordAutomationContext context )
		{
			_context = context;
		}
		public WordLinkManager()
		{
		}

		public static bool CheckDocumentState( ApplicationWrapper application, bool showPrompt = true )
		{
			// The documents wrapper is disposed right after counting; with no open documents the
			// check fails before ActiveDocument is read.
			using ( DocumentsWrapper docs = application.Documents )
			{
				if ( docs.Count == 0 )
				{
					if ( showPrompt )
					{
						OfficeMessageBox.Instance.Show( MITEZA.Localization.ResourceStrings.Word_General_PleaseOpenDocumentFirst );
					}
					return false;
				}
			}

			// It is possible to open the Word window so that there isn't an active document
			using ( DocumentWrapper activeDocument = application.ActiveDocument )
			{
				if ( activeDocument != null )
				{
					// With showPrompt set, a read-only document throws
					// ReadOnlyDocumentStateException instead of showing a message as the other
					// failing cases do; with showPrompt false it just returns false.
					if ( activeDocument.ReadOnly )
					{
						if ( showPrompt )
						{
							throw new ReadOnlyDocumentStateException();
						}
						return false;
					}
					if ( activeDocument.ProtectionType != WordProtectionType.wdNoProtection )
					{
						if ( showPrompt )
						{
							OfficeMessageBox.Instance.Show( MITEZA.Localization.ResourceStrings.Word_General_PleaseUnprotect );
						}
						return false;
					}
				}

				// Also reached when no document is active, so documents that are open with none
				// active pass the check.
				return true;
			}
		}

		public abstract List<ILinkDestination> GetLinkedObjects();
	}
}
