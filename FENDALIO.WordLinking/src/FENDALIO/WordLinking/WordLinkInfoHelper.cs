/*
 * Maps a LinkInfo and a Word location (range, inline shape, floating shape or table) to
 * destination objects, choosing the destination class by the link's SourceType and, for a paste,
 * by the requested DestinationType. The GetLinkDestinations overloads describe links already in
 * the document and never return an empty list, because they fall back to UnknownLinkDestination.
 * The GetLinkDestination overloads build one destination for a new paste, give the LinkInfo a
 * fresh destination id and return null when no source and type combination fits. A single lookup
 * table converts between user paste options and destination types in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FENDALIO.Interfaces;
using FENDALIO.Linking;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Linking.Validators;
using FENDALIO.Logging;
using FENDALIO.Presentation.Settings;
using FENDALIO.Settings;
using FENDALIO.WordLinking.DestinationWrappers;
using FENDALIO.WordLinking.LinkDestinations;
using FENDALIO.WordWrappers;
using MITEZA.WordLinking;

namespace FENDALIO.WordLinking
{
	public static class WordLinkInfoHelper
	{
		#region GetLinkDestinations

		/// <summary>
		/// Wraps the floating shape as its top-level destination wrapper and creates a picture
		/// destination for Excel and the picture-like source types. Chart, Table, FinancialModel
		/// and any other source type add nothing, so they end up as UnknownLinkDestination.
		/// </summary>
		public static List<ILinkDestination> GetLinkDestinations( ApplicationWrapper app, LinkInfo linkInfo, FloatingShapeWrapper wordShape )
		{
			List<ILinkDestination> dest = new List<ILinkDestination>();

			var shape = DestinationFloatingShapeWrapper.GetTopLevelDestinationFloatingShapeWrapperFromFloatingShapeWrapper( wordShape );

			try
			{
				switch ( linkInfo.SourceType )
				{
					case SourceType.Excel:
					case SourceType.Picture:
					case SourceType.Waterfall:
					case SourceType.LiteChart:
					case SourceType.KpiSingleCategory:
						dest.Add( new WordPictureLinkDestination( app, linkInfo, shape ) );
						break;
					case SourceType.Chart:
						break;
					case SourceType.Table:
						break;
					case SourceType.FinancialModel:
						break;
				}
			}
			catch ( Exception exception )
			{
				// A failing constructor is logged and swallowed, so the caller still gets the
				// unknown fallback below instead of an exception.
				Logger.Default.Error( exception );
			}

			if ( dest.Count <= 0 )
			{
				// We should always have at least one destination.
				dest.Add( new UnknownLinkDestination( linkInfo ) );
			}

			return dest;
		}

		/// <summary>
		/// Differs from the shape overloads only for Excel: an Excel link found in a text range
		/// becomes a WordTextLinkDestination rather than a picture destination.
		/// </summary>
		public static List<ILinkDestination> GetLinkDestinations( ApplicationWrapper app, LinkInfo linkInfo, RangeWrapper range )
		{
			List<ILinkDestination> dest = new List<ILinkDestination>();

			var r = DestinationRangeWrapper.GetTopLevelDestinationRangeWrapperFromRangeWrapper( range );

			try
			{
				switch ( linkInfo.SourceType )
				{
					case SourceType.Excel:
						dest.Add( new WordTextLinkDestination( linkInfo, r ) );
						break;
					case SourceType.Picture:
					case SourceType.Waterfall:
					case SourceType.LiteChart:
					case SourceType.KpiSingleCategory:
						dest.Add( new WordPictureLinkDestination( app, linkInfo, r ) );
						break;
					case SourceType.Chart:
						break;
					case SourceType.Table:
						break;
					case SourceType.FinancialModel:
						break;
				}
			}
			catch ( Exception exception )
			{
				Logger.Default.Error( exception );
			}

			if ( dest.Count <= 0 )
			{
				// We should always have at least one destination.
				dest.Add( new UnknownLinkDestination( linkInfo ) );
			}

			return dest;
		}

		/// <summary>
		/// Makes the same choice as the floating-shape overload, with the inline shape wrapped as
		/// its top-level destination wrapper.
		/// </summary>
		public static List<ILinkDestination> GetLinkDestinations( ApplicationWrapper app, LinkInfo linkInfo, InlineShapeWrapper inlineShape )
		{
			List<ILinkDestination> dest = new List<ILinkDestination>();

			var shape = DestinationInlineShapeWrapper.GetTopLevelDestinationInlineShapeWrapperFromInlineShapeWrapper( inlineShape );
			try
			{
				switch ( linkInfo.SourceType )
				{
					case SourceType.Excel:
					case SourceType.Picture:
					case SourceType.Waterfall:
					case SourceType.LiteChart:
					case SourceType.KpiSingleCategory:
						dest.Add( new WordPictureLinkDestination( app, linkInfo, shape ) );
						break;
					case SourceType.Chart:
						break;
					case SourceType.Table:
						break;
					case SourceType.FinancialModel:
						break;
				}
			}
			catch ( Exception exception )
			{
				Logger.Default.Error( exception );
			}

			if ( dest.Count <= 0 )
			{
				// We should always have at least one destination.
				dest.Add( new UnknownLinkDestination( linkInfo ) );
			}

			return dest;
		}

		#endregion

		#region GetLinkDestination

		/// <summary>
		/// Builds one destination for a new paste; the destination id is generated before any
		/// check, so the LinkInfo gets a new id even when null is returned. Excel sources honour
		/// Picture, Text or Table directly. Default is first resolved from the settings and then
		/// tried against the same three types, so Default resolving to Table gives a
		/// WordTableLinkDestination. Picture sources accept only Picture or Default. Every other
		/// source or type leaves dest null.
		/// </summary>
		public static ILinkDestination GetLinkDestination( ApplicationWrapper app, LinkInfo linkInfo, RangeWrapper range, DestinationType type, FloatingShapeRangeWrapper shapeRange, bool isMultipleSelection = false )
		{
			ILinkDestination dest = null;

			var rangeWrapper = DestinationRangeWrapper.GetTopLevelDestinationRangeWrapperFromRangeWrapper( range );

			// set the destination id 
			linkInfo.GenerateDestinationId();

			switch ( linkInfo.SourceType )
			{
				case SourceType.Excel:
					if ( type == DestinationType.Picture )
					{
						dest = new WordPictureLinkDestination( app, linkInfo, rangeWrapper, shapeRange );
					}
					else if ( type == DestinationType.Text )
					{
						dest = new WordTextLinkDestination( linkInfo, rangeWrapper );
					}
					else if ( type == DestinationType.Table )
					{
						dest = new WordTableLinkDestination( linkInfo, rangeWrapper );
					}
					else if ( type == DestinationType.Default )
					{
						type = WordSettingsHelper.GetDefaultLinkTypeAsPerSourceObject( linkInfo, type );

						if ( type == DestinationType.Picture )
						{
							dest = new WordPictureLinkDestination( app, linkInfo, rangeWrapper, shapeRange );
						}
						else if ( type == DestinationType.Text )
						{
							dest = new WordTextLinkDestination( linkInfo, rangeWrapper );
						}
						else if ( type == DestinationType.Table )
						{
							dest = new WordTableLinkDestination( linkInfo, rangeWrapper );
						}
					}
					break;

				case SourceType.Picture:
					if ( type == DestinationType.Picture || type == DestinationType.Default )
					{
						dest = new WordPictureLinkDestination( app, linkInfo, rangeWrapper, shapeRange );
					}
					break;
			}

			// When no destination was built, the range wrapper is disposed here so its Word object
			// is released; otherwise it stays with the destination it was passed to.
			if ( dest == null )
			{
				rangeWrapper.Dispose();
				rangeWrapper = null;
			}

			return dest;
		}

		/// <summary>
		/// Clones the table wrapper first, so the destination gets a separate wrapper from the
		/// caller's. Only Excel links on a table become table destinations; the other source types
		/// fall back to UnknownLinkDestination.
		/// </summary>
		public static List<ILinkDestination> GetLinkDestinations( LinkInfo linkInfo, TableWrapper table )
		{
			List<ILinkDestination> list = new List<ILinkDestination>();

			TableWrapper clonedTable = table.Clone();

			try
			{
				switch ( linkInfo.SourceType )
				{
					case SourceType.Excel:
						list.Add( new WordTableLinkDestination( linkInfo, clonedTable ) );
						break;

					case SourceType.Waterfall:
						break;

					case SourceType.Picture:
						break;

					case SourceType.Chart:
						break;

					case SourceType.FinancialModel:
						break;
				}
			}
			catch ( Exception exception )
			{
				Logger.Default.Error( exception );
			}

			if ( list.Count <= 0 )
			{
				// We should always have at least one destination.
				list.Add( new UnknownLinkDestination( linkInfo ) );
			}

			return list;
		}

		#endregion

		#region GetLinkDestination

		/// <summary>
		/// Overload without an application. Only an Excel source with DestinationType.Text yields a
		/// destination; Picture, Table and Default all return null. The destination id is still
		/// regenerated on every call.
		/// </summary>
		public static ILinkDestination GetLinkDestination( LinkInfo linkInfo, RangeWrapper range, DestinationType type, FloatingShapeRangeWrapper shapeRange, bool isMultipleSelection = false )
		{
			ILinkDestination dest = null;
			DestinationRangeWrapper rangeWrapper = DestinationRangeWrapper.GetTopLevelDestinationRangeWrapperFromRangeWrapper( range );

			// set the destination id 
			linkInfo.GenerateDestinationId();

			switch ( linkInfo.SourceType )
			{
				case SourceType.Excel:
					switch ( type )
					{
						case DestinationType.Text:
							dest = new WordTextLinkDestination( linkInfo, rangeWrapper );
							break;
					}
					break;
			}

			if ( dest == null )
			{
				rangeWrapper.Dispose();
				rangeWrapper = null;
			}

			return dest;
		}

		#endregion

		#region Source Validator

		public static SourceValidator GetSourceValidator( LinkInfo linkInfo )
		{
			return null;
		}

		#endregion

        #region PasteOption & DestinationType

        /// <summary>
        /// The reverse lookup in GetScopeFromDestType depends on each destination type appearing
        /// only once as a value here.
        /// </summary>
        private static readonly Dictionary<WordPasteOptions, DestinationType> WdPasteOptionToDestinationType = new Dictionary<WordPasteOptions, DestinationType>
                                                                                                               {
                                                                                                                   { WordPasteOptions.AsDefault, DestinationType.Default },
                                                                                                                   { WordPasteOptions.AsPicture, DestinationType.Picture },
                                                                                                                   { WordPasteOptions.AsText, DestinationType.Text },
                                                                                                                   { WordPasteOptions.AsWordTable, DestinationType.Table }
                                                                                                               };

	    /// <summary>
	    /// Chooses which saved paste-button setting applies: the single-cell setting when the link
	    /// can be pasted as inline text, otherwise the range setting. For example, a link where
	    /// CanPasteAsInlineText is true and the single-cell scope is AsText gives
	    /// DestinationType.Text.
	    /// </summary>
	    public static DestinationType GetDestTypeFromScope( LinkInfo li )
	    {
            return li.CanPasteAsInlineText() ? GetDestTypeFromScope( UserOfficeSettings.Default.WordSingleCellPasteButtonScope ) : GetDestTypeFromScope( UserOfficeSettings.Default.WordRangePasteButtonScope );
        }

        public static DestinationType GetDestTypeFromScope( WordPasteOptions pasteOption )
        {
            // The dictionary indexer throws KeyNotFoundException for a paste option that is not in
            // the table.
            return WdPasteOptionToDestinationType[pasteOption];
        }

        public static WordPasteOptions GetScopeFromDestType( DestinationType destType )
        {
            // First throws InvalidOperationException when no paste option maps to the given
            // destination type.
            return WdPasteOptionToDestinationType.Keys.First( k => WdPasteOptionToDestinationType[k] == destType );
        }

		#endregion
	}
}
