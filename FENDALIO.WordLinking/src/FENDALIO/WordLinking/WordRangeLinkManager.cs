using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using FENDALIO.Linking.Interfaces;
using FENDALIO.WordWrappers;
using MITEZA.WordAutomation;

namespace FENDALIO.WordLinking
{
	/// <summary>
	/// Link manager over a range. It owns the range wrapper and disposes it.
	/// </summary>
	public class WordRangeLinkManager: WordLinkManager, IDisposable
	{
		private RangeWrapper _range;
		private ApplicationWrapper _application;
		public WordRangeLinkManager( WordAutomationContext context, RangeWrapper range )
		{
			_application = context.WordApplication;
			_range = range;
		}

		public override List<ILinkDestination> GetLinkedObjects()
		{
			return WordUtils.GetLinkedObjects( _application, _range );
		}

		/// <summary>
		/// Prefers the \Page bookmark range; otherwise builds the page range from the selection. If
		/// that fails or is not possible, returns an empty manager rather than null.
		/// </summary>
		public static WordRangeLinkManager GetForActivePage( WordAutomationContext context )
		{
			RangeWrapper r = GetRangeForActivePage( context.WordApplication );
			if ( r == null )
			{
				try
				{
					RangeWrapper shapeSelectionRange = HandleShapeSelection( context.WordApplication );

					if ( shapeSelectionRange != null )
					{
						return new WordRangeLinkManager( context, shapeSelectionRange );
					}
					return new NullRangeLinkManager( context );
				}
				catch
				{
					return new NullRangeLinkManager( context );
				}
			}
			return new WordRangeLinkManager( context, r );
		}

		public static RangeWrapper GetRangeForActivePage( ApplicationWrapper application )
		{
			// In RangeForActivePage we need to get the range for the page without losing any of the links on that page.  
			// This is so that we can't paste into the range and overwrite a link.  In the case that there are only
			// linked charts and tables on the page, you will get a COMException when trying to get the range of the page,
			// because it doesn't look like there are any regular Word objects on the page, and can't be sure where the
			// mark and cap are.  If this occurs, the range for the page will be null, and you can't paste into the spot
			// on the page

			RangeWrapper rangeForActivePage = null;

			try
			{
				// Built-in bookmark that Word resolves to the page holding the selection.
				const string pageBookmarkName = @"\Page";
				using ( DocumentWrapper document = application.ActiveDocument )
				{
					using ( BookmarksWrapper bookmarks = document.Bookmarks )
					{
						// We need to get the bookmark each time because Word doesn't recalculate the start and end range of the bookmark automatically
						using ( BookmarkWrapper bookmark = bookmarks[pageBookmarkName] )
						{
							rangeForActivePage = bookmark.Range;
						}
					}
				}
			}
			catch ( COMException exception )
			{
				// Only this specific COM error, which occurs when the page cannot be resolved, is
				// swallowed and yields null; any other error propagates.
				if ( exception.ErrorCode != -2146822347 )
				{
					throw;
				}
			}

			return rangeForActivePage;
		}

		/// <summary>
		/// Returns the range from the start of the active page to the start of the next page, or to
		/// the end of the content on the last page. Returns null for other selection types.
		/// </summary>
		private static RangeWrapper HandleShapeSelection( ApplicationWrapper application )
		{
			using ( SelectionWrapper selection = application.Selection )
			{
				using ( DocumentWrapper document = application.ActiveDocument )
				{
					if ( ( selection.Type == WordWrappers.WordEnums.WordSelectionType.wdSelectionShape || selection.Type == WordWrappers.WordEnums.WordSelectionType.wdSelectionIP || selection.Type == WordWrappers.WordEnums.WordSelectionType.wdSelectionNormal ) )
					{
						using ( SelectionWrapper activePageSelection = document.Selection )
						{
							int activeEndPageNumber = activePageSelection.ActiveEndPageNumber;
							int start;

							using ( RangeWrapper startPage = document.GoTo( WordWrappers.WordEnums.WordGoToItem.wdGoToPage, WordWrappers.WordEnums.WordGoToDirection.wdGoToAbsolute, activeEndPageNumber ) )
							{
								start = startPage.Start;
							}

							// Here footnotes and endnotes are included in the page count, unlike
							// GetNumberOfPages. Equality with the active page number means this is
							// the last page, e.g. page 5 of 5.
							int statistics = document.ComputeStatistics( WordWrappers.WordEnums.WordStatistic.wdStatisticPages, true );
							int end;
							if ( activeEndPageNumber.ToString() == statistics.ToString() )
							{
								//Active page is the last page of the document.
								using ( RangeWrapper lasPage = document.Content )
								{
									end = lasPage.End;
								}
							}
							else
							{
								// GoTo page N+1 marks where page N ends; for page 3 the end is the
								// start of page 4.
								using ( RangeWrapper endRange = document.GoTo( WordWrappers.WordEnums.WordGoToItem.wdGoToPage, WordWrappers.WordEnums.WordGoToDirection.wdGoToAbsolute, activeEndPageNumber + 1 ) )
								{
									end = endRange.Start;
								}
							}
							return document.Range( start, end );
						}
					}

					return null;
				}
			}
		}

		#region IDisposable Members

		public virtual bool ContainsLinkedObjects()
		{
			return WordUtils.ContainsLinkedObjects( _range );
		}
		public void Dispose()
		{
			if ( _range != null )
			{
				_range.Dispose();
				_range = null;
			}
		}

		#endregion
	}

	/// <summary>
	/// Null-object manager with no range: it reports no links and its Dispose does nothing.
	/// </summary>
	public class NullRangeLinkManager : WordRangeLinkManager
	{
		public NullRangeLinkManager( WordAutomationContext context ) : base( context, null ) { }

		public override List<ILinkDestination> GetLinkedObjects()
		{
			return new List<ILinkDestination>();
		}

		public override bool ContainsLinkedObjects()
		{
			return false;
		}
	}
}
