/*
 * Builds the destination objects that tie a LinkInfo to a PowerPoint slide or shape, and turns the
 * user's paste settings into destination types. The destination class is chosen first by the
 * link's source type and then by the requested destination type or, in the list-building shape
 * method, by the shape's own type. Most slide-based destinations get a clone of the slide, while
 * every shape-based destination wraps the top-level shape that holds the given shape.
 * GetDestTypeFromScope picks either the single-cell or the range paste setting, and then looks it
 * up in the read-only option map.
 */
namespace FENDALIO.PowerPointLinking
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using FENDALIO.Interfaces;
	using FENDALIO.Linking;
	using FENDALIO.Linking.Helper;
	using FENDALIO.Linking.Interfaces;
	using FENDALIO.Logging;
	using FENDALIO.Settings;
	using FENDALIO.Utilities;
	using FENDALIO.Utilities.Helper;
	using FENDALIO.PowerPointWrappers;
	using Scope = FENDALIO.Presentation.Settings.PowerPointPasteOptions;
	using DestType = FENDALIO.Interfaces.DestinationType;
	using SettingsPasteOption = FENDALIO.Linking.Constants.SettingsConstants.PowerPointPasteOptions;
	using FENDALIO.ComWrappers;


	public static class LinkInfoHelper
	{
		/// <summary>
		/// Maps each paste option to a destination type; GetDestTypeFromScope throws
		/// KeyNotFoundException for an option missing here.
		/// </summary>
		private static readonly Dictionary<Scope, DestType> PptPasteOptionToDestinationType = new Dictionary<Scope, DestType>()
		{
			{ Scope.AsText     , DestType.Text        },
			{ Scope.AsChart    , DestType.Chart       },
			{ Scope.AsPowerPointTable, DestType.Table },
			{ Scope.AsDefault  , DestType.Image       },
			{ Scope.AsPicture  , DestType.Picture     }
		};

		/// <summary>
		/// Returns null when no branch matches, for example a Word link asked for Text or Table, or
		/// a source type other than Excel and Word.
		/// </summary>
		public static ILinkDestination GetLinkDestination(LinkInfo linkInfo, SlideWrapper slide, DestinationType type, bool isMultipleSelection = false)
		{
			ILinkDestination destination = null;
			// This call comes before any type check, so it runs even when the method ends up
			// returning null.
			linkInfo.GenerateDestinationId();
			// The slide's COM reference count is increased before any clone or destination is
			// built from it.
			ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(slide);
			switch (linkInfo.SourceType)
			{
				case SourceType.Excel:
					// Picture, Text, Table and Chart each get their own slide.Clone(); a type
					// matched by none of these branches leaves destination null.
					if (type == DestinationType.Picture)
						destination = new PictureLinkDestination(linkInfo, slide.Clone());
					else if (type == DestinationType.Text)
						destination = new InlineTextLinkDestination(linkInfo, slide.Clone());
					else if (type == DestinationType.Table)
						destination = new TableLinkDestination(linkInfo, slide.Clone());
					else if (type == DestinationType.Chart)
						destination = new ChartLinkDestination(linkInfo, slide.Clone());
					else if (type == DestinationType.Image)
					{
						// The option is fixed to Picture, so image destinations always use the
						// slide itself rather than a clone.
						var option = SettingsPasteOption.AsPicture;
						switch (option)
						{
							case SettingsPasteOption.AsPicture:
								destination = new PictureLinkDestination(linkInfo, slide);
								break;
							case SettingsPasteOption.AsPowerPointTable:
								destination = new TableLinkDestination(linkInfo, slide.Clone());
								break;
							default:
								break;
						}
					}
					break;

				case SourceType.Word:
					// Word sources only produce picture destinations, and Picture and Image are
					// treated alike.
					if (type == DestinationType.Picture || type == DestinationType.Image)
						destination = new PictureLinkDestination(linkInfo, slide.Clone());
					break;
			}
			return destination;
		}

		/// <summary>
		/// Every destination wraps the top-level shape that holds the given shape, not the given
		/// shape itself.
		/// </summary>
		public static ILinkDestination GetLinkDestination(LinkInfo linkInfo, ShapeWrapper shape, DestinationType type, bool isMultipleSelection = false)
		{
			// Unlike the slide overload, this one does not touch the slide's COM reference count,
			// and it returns null for unmatched source and type pairs in the same way.
			ILinkDestination destination = null;
			linkInfo.GenerateDestinationId();
			var sourceType = linkInfo.SourceType;

			switch (sourceType)
			{
				case SourceType.Excel:

					// Picture and Image both produce a PictureLinkDestination here, so the two
					// types differ only in the slide overload.
					if (type == DestinationType.Picture)
						destination = new PictureLinkDestination(linkInfo, DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(shape));
					else if (type == DestinationType.Chart)
						destination = new ChartLinkDestination(linkInfo, DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(shape));
					else if (type == DestinationType.Text)
						destination = new InlineTextLinkDestination(linkInfo, DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(shape));
					else if (type == DestinationType.Table)
						destination = new TableLinkDestination(linkInfo, DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(shape));
					else if (type == DestinationType.Image)
						destination = new PictureLinkDestination(linkInfo, DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(shape));

					break;

				case SourceType.Word:

					if (type == DestinationType.Picture || type == DestinationType.Image)
						destination = new PictureLinkDestination(linkInfo, DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(shape));

					break;
			}
			return destination;
		}

		public static List<ILinkDestination> GetLinkDestinations(SlideWrapper destinationSlide, LinkInfo linkInfo)
		{

			var lst = new List<ILinkDestination>();
			var currentSlide = destinationSlide.Clone();

			// An exception from a destination constructor is logged, and the list built so far is
			// returned, which may be empty.
			try
			{
				switch (linkInfo.SourceType)
				{
					// Excel sources give an empty list at slide level; other sources get a picture
					// destination.
					case SourceType.Excel:
						break;

					case SourceType.Word:
					case SourceType.PowerPoint:
						lst.Add(new PictureLinkDestination(linkInfo, currentSlide));
						break;

					default:
						lst.Add(new PictureLinkDestination(linkInfo, currentSlide));
						break;
				}
			}
			catch (Exception e)
			{
				Logger.Default.Error(e);
			}

			return lst;
		}

		public static List<ILinkDestination> GetLinkDestinations(ShapeWrapper shape, LinkInfo linkInfo)
		{
			var lst = new List<ILinkDestination>();
			// Inline text links build their own list from the shape's stored data, and the list
			// may be empty.
			if (linkInfo.SourceType == SourceType.InlineTextLink)
			{
				var lstInternal = InlineTextLinkDestination.GetLinkDestinations(shape);
				// A null result from the inline helper is treated the same as an empty list.
				if (lstInternal != null)
					lst.AddRange(lstInternal);
			}
			else
			{
				switch(linkInfo.SourceType)
				{
					case SourceType.Excel:
						// For Excel links the shape's type decides the class, and a shape type not
						// listed here adds nothing and is caught by the fallback below.
						switch(shape.Type)
						{
							case FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.msoPicture:
								lst.Add(new PictureLinkDestination(linkInfo, DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(shape)));
								break;
							case FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.msoTextBox:
								lst.Add(new InlineTextLinkDestination(linkInfo, DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(shape)));
								break;
							case FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.msoChart:
								lst.Add(new ChartLinkDestination(linkInfo, DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(shape)));
								break;
							case FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.msoTable:
								lst.Add(new TableLinkDestination(linkInfo, DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(shape)));
								break;
							// Placeholders and autoshapes are checked in order text frame, chart,
							// table, so a shape with text is always treated as inline text.
							case FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.msoPlaceholder:
							case FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.msoAutoShape:
								if(shape.HasTextFrame)
									lst.Add(new InlineTextLinkDestination(linkInfo, DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(shape)));
								else if(shape.HasChart)
									lst.Add(new ChartLinkDestination(linkInfo, DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(shape)));
								else if (shape.HasTable)
									lst.Add(new TableLinkDestination(linkInfo, DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(shape)));
								else
									lst.Add(new PictureLinkDestination(linkInfo, DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(shape)));
								break;
							// A null OLEFormat, or an embedded object with any other ProgID, adds
							// nothing, so the shape falls back to the unknown destination.
							case FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.msoEmbeddedOLEObject:
								// lets create chart from 2003 obj
								using (var tmpFormat = shape.OLEFormat)
								{
									if (tmpFormat != null)
									{
										// Only embedded Excel chart and sheet objects with these
										// ProgIDs get the legacy chart destination.
										if (tmpFormat.ProgID == "Excel.Chart.8" || tmpFormat.ProgID == "Excel.Sheet.8")
											lst.Add(new ChartLink2003Destination(linkInfo, DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(shape)));
									}
								}
								break;
						}
						break;
					case SourceType.Word:
						lst.Add(new PictureLinkDestination(linkInfo, DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(shape)));
						break;
					case SourceType.ExcelTemplates:
						// Template sources get the unsupported-shape destination, so they never
						// reach the unknown fallback.
						lst.Add(new UnsupportedShapeLinkDestination(linkInfo,DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(shape)));
						break;
					case SourceType.PowerPoint:
						lst.Add(new PictureLinkDestination(linkInfo, DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(shape)));
						break;
				}
				// A link always gets at least one destination; shapes that match nothing fall back
				// to the unknown destination.
				if (lst.Count == 0)
				{
					// This also covers source types that are absent from the switch, since they
					// leave the list empty.
					lst.Add(new PowerPointUnknownLinkDestination(linkInfo, DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(shape)));
				}
			}
			return lst;
		}

		public static DestinationType GetDestTypeFromScope(LinkInfo li)
		{
			// Single-cell links use the single-cell paste setting and all others use the range
			// setting.
			if (li.CanPasteAsInlineText())
			{
				// When CanPasteAsInlineText is true, the single-cell scope is used; either way the
				// chosen option goes through the dictionary overload below.
				return GetDestTypeFromScope(UserOfficeSettings.Default.PowerPointSingleCellPasteButtonScope);
			}
			else
			{
				return GetDestTypeFromScope(UserOfficeSettings.Default.PowerPointRangePasteButtonScope);
			}
		}

		public static DestinationType GetDestTypeFromScope(FENDALIO.Presentation.Settings.PowerPointPasteOptions pasteOption)
		{
			// As an example, AsDefault maps to Image, and the slide overload then builds a
			// PictureLinkDestination on the slide itself for an Excel link.
			return PptPasteOptionToDestinationType[pasteOption];
		}

		public static string GetThumbnailImage(int slideNumber)
		{
			// Slide 3 gives the name "PPT_Thumbnail_3.png", and the image is looked up only by
			// that name.
			string slidethumbnail = "PPT_Thumbnail_" + slideNumber.ToString() + ".png";
			return TempFileManager.Instance.GetBase64ImageForName(slidethumbnail);
		}
	}
}
