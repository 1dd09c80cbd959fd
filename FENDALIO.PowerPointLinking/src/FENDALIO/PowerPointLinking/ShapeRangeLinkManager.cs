/*
 * Gathers link destinations from PowerPoint shapes and answers whether a selection holds linked
 * shapes or exactly one link the user can go to. Every walk enumerates a shape range, disposes
 * each enumerated shape through a using block, and recurses into groups by building a range from
 * their group items. A shape counts as linked when it carries the LinkInfo tag, except in
 * GetLinkedObjects and CanGoToSource, which also skip shapes tagged cShapeFromSlideTag. Those two
 * methods call ShapeHasValidContent and delete the link tag from shapes that fail it, so reading
 * links can change the presentation. GetLinkedObjects finishes by reassigning duplicate or
 * negative destination IDs.
 */
using System;
using System.Collections.Generic;
using FENDALIO.ComWrappers;
using FENDALIO.Linking;
using FENDALIO.Linking.Interfaces;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.PowerPointLinking.Validators;
using FENDALIO.PowerPointWrappers;
using FENDALIO.Utilities;

namespace FENDALIO.PowerPointLinking
{
	public class ShapeRangeLinkManager : IDisposable
	{
		/// <summary>
		/// Marks a shape linked from a slide; GetLinkedObjects and CanGoToSource ignore shapes
		/// carrying it even when the link tag is present.
		/// </summary>
		public const string cShapeFromSlideTag = "CIQFROMSLIDELINK";

        /// <summary>
        /// Owned by this manager: Dispose releases it and sets it to null, so the instance cannot
        /// be enumerated afterwards.
        /// </summary>
        private ShapeRangeWrapper _shapeRange = null;

		public ShapeRangeLinkManager(ShapeRangeWrapper shapeRange)
		{
            _shapeRange = shapeRange;
		}

        public void Dispose()
        {
            if (_shapeRange != null)
            {
                _shapeRange.Dispose();
                _shapeRange = null;
            }
        }

		public List<ILinkDestination> GetLinkedObjects()
		{
            List<ILinkDestination> linkedObjectList = new List<ILinkDestination>();

            // Groups are flattened by recursion, so destinations from nested groups appear in the
            // same list in shape order.
            foreach (ShapeWrapper shape in _shapeRange)
            {
                using (shape)
                {
                    if (shape.Type == ShapeType.msoGroup)
                    {
                        using (GroupShapesWrapper shapes = shape.GroupItems)
                        {
                            using (ShapeRangeWrapper shapeRange = shapes.Range)
                            {
                                ShapeRangeLinkManager manager = new ShapeRangeLinkManager(shapeRange);
                                linkedObjectList.AddRange(manager.GetLinkedObjects());
                            }
                        }
                    }
                    else if (shape.ContainsTag(LinkInfo.TagName) && !shape.ContainsTag(cShapeFromSlideTag))
                    {
                        // A text shape whose own text holds a range hyperlink is treated as
                        // invalid, and its link tag is removed instead of being read.
                        if (!ShapeHasValidContent(shape))
                        {
                            shape.DeleteTag(LinkInfo.TagName);
                        }
                        else
                        {
                            // A shape can yield several destinations, so the helper's whole list
                            // is appended rather than a single entry.
                            LinkInfo info = new LinkInfo(shape.GetTag(LinkInfo.TagName));
                            List<ILinkDestination> infoLinkDestinations = LinkInfoHelper.GetLinkDestinations(shape, info);
                            linkedObjectList.AddRange(infoLinkDestinations);
                        }
                    }
                }
            }
            // Runs once on the full list, after recursion, so IDs are made unique across every
            // shape and group in the range.
            EnsureUniqueId(linkedObjectList);
            return linkedObjectList;
        }

        /// <summary>
        /// Returns true for every shape that is not a text box or placeholder, and for those
        /// without a text frame. Otherwise it walks each range hyperlink on the parent slide back
        /// through action setting, text range and text frame to its owning shape, and returns false
        /// when that shape has the same Id. A range hyperlink whose text frame is null also yields
        /// false, whichever shape it sits on.
        /// </summary>
        public static bool ShapeHasValidContent(ShapeWrapper shape)
        {
            if (shape.Type == ShapeType.msoTextBox || shape.Type == ShapeType.msoPlaceholder)
            {
                if (shape.HasTextFrame)
                {
                    using (SlideWrapper slide = shape.ParentSlide)
                    {
                        if (slide != null)
                        {
                            using (HyperlinksWrapper hyperlinks = slide.Hyperlinks)
                            {
                                foreach (HyperlinkWrapper hyperlink in hyperlinks)
                                {
                                    using (hyperlink)
                                    {
                                        if (hyperlink.Type == MsoHyperlinkType.msoHyperlinkRange)
                                        {
                                            using (ActionSettingWrapper actionSetting = hyperlink.Parent)
                                            {
                                                using (var textRange = actionSetting.ParentTextRange)
                                                {
                                                    using (TextFrameWrapper textFrame = textRange.ParentTextFrame)
                                                    {
                                                        if (textFrame == null)
                                                            return false;
                                                        using (ShapeWrapper parentShape = textFrame.ParentShape)
                                                        {
                                                            if (parentShape.Id == shape.Id)
                                                                return false;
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
            }

            return true;
        }

		public static bool CanGoToSource(ShapeRangeWrapper range)
		{
			// Only a one-shape selection can qualify; a group still counts as one shape here, and
			// the recursive overload then looks inside it.
			if (range.Count != 1)
			{
				return false;
			}

		    bool isSingleObject = false;
		    // The overload's own return value is discarded; only the single-link flag it sets
		    // decides the answer.
		    CanGoToSource(range, ref isSingleObject);
		    return isSingleObject;
		}

		/// <summary>
		/// Stops at the first hit. Groups are checked through the range overload, which reads tags
		/// on that group's items without descending into further nested groups.
		/// </summary>
		public static bool ContainsLinkedObjects(ShapesWrapper shapes)
		{
		    bool containsLinkedObjects = false;
			foreach (ShapeWrapper shape in shapes)
			{
                using (shape)
                {
                    if (shape.Type == ShapeType.msoGroup)
                    {
                        using (GroupShapesWrapper groupShapes = shape.GroupItems)
                        {
                            using (ShapeRangeWrapper shapeRange = groupShapes.Range)
                            {
                                if (ContainsLinkedObjects(shapeRange))
                                {
                                    containsLinkedObjects = true;
                                    break;
                                }
                            }
                        }
                    }
                    else if (shape.ContainsTag(LinkInfo.TagName))
                    {
                        containsLinkedObjects = true;
                        break;
                    }
                }
            }
            return containsLinkedObjects;
		}

		/// <summary>
		/// Unlike the other walks, this one does not exclude shapes tagged cShapeFromSlideTag.
		/// </summary>
		public static bool ContainsLinkedObjects(ShapeRangeWrapper range)
		{
		    bool containsLinkedObjects = false;
			foreach (ShapeWrapper shape in range)
			{
                using (shape)
                {
                    if (shape.ContainsTag(LinkInfo.TagName))
                    {
                        containsLinkedObjects = true;
                        break;
                    }
                }
            }
            return containsLinkedObjects;
		}

		/// <summary>
		/// Returns true when the range holds at least one countable link. isSingleObject ends true
		/// only when exactly one was found. Counting stops early with isSingleObject false once a
		/// second link is seen. Each tagged shape adds one, a shape tagged CIQLINKSET adds its
		/// LinkInfoSet count, and a group whose recursion found exactly one link adds one. Shapes
		/// that fail ShapeHasValidContent lose their link tag and add nothing.
		/// </summary>
		public static bool CanGoToSource(ShapeRangeWrapper range, ref bool isSingleObject)
		{
			int linkCount = 0;

			foreach (ShapeWrapper shape in range)
			{
                using (shape)
                {
                    if (shape.Type == ShapeType.msoGroup)
                    {
                        using (GroupShapesWrapper shapes = shape.GroupItems)
                        {
                            using (ShapeRangeWrapper shapeRange = shapes.Range)
                            {
                                // The recursion overwrites isSingleObject, so a false flag after a
                                // true result means the group alone already held more than one
                                // link.
                                if (CanGoToSource(shapeRange, ref isSingleObject))
                                {
                                    if (!isSingleObject)
                                    {
                                        return true;
                                    }

                                    linkCount++;
                                    if (linkCount > 1)
                                    {
                                        isSingleObject = false;
                                        return true;
                                    }
                                }

                                // Skips the tag check below, so tags on the group shape itself are
                                // never counted.
                                continue;
                            }
                        }
                    }
                    if (shape.ContainsTag(LinkInfo.TagName) && !shape.ContainsTag(cShapeFromSlideTag))
                    {
                        if (!ShapeHasValidContent(shape))
                        {
                            shape.DeleteTag(LinkInfo.TagName);
                        }
                        else if (shape.ContainsTag("CIQLINKSET"))
                        {
                            LinkInfoSet infoSet = new LinkInfoSet(shape);
                            // Example: a link set of 3 makes linkCount at least 3, so the check
                            // below returns true with isSingleObject false.
                            linkCount += infoSet.Count;
                        }
                        else
                        {
                            linkCount++;
                        }

                        if (linkCount > 1)
                        {
                            isSingleObject = false;
                            return true;
                        }
                    }
                }
			}

            // There are rare cases where a table may have MELMEFEN_PPT_TABLE and CIQSLIDELINK. Though, 'Go To' is valid for tables.
			isSingleObject = linkCount == 1;
            if (isSingleObject)
            {
                // A single linked table can still be rejected when the user's cell selection
                // reaches outside the linked anchor block.
                if (range.Count == 1 && range.HasTable)
                {
                    using (ShapeWrapper shape = range[0])
                    {
                        if (shape.ContainsTag("MELMEFEN_PPT_TABLE"))
                        {
                            PowerPointTableInfo pptTableInfo = new PowerPointTableInfo(shape.GetTag("MELMEFEN_PPT_TABLE"));
                            new LinkInfo(shape.GetTag(LinkInfo.TagName));
                            using (TableWrapper tableWrapper = shape.Table)
                            {
                                PowerPointTableDestinationValidator validator = new PowerPointTableDestinationValidator(tableWrapper, pptTableInfo);
                                // ValidateAnchors may rewrite the MELMEFEN_PPT_TABLE tag on the
                                // shape while recovering anchors, so this check can modify the
                                // shape.
                                if (validator.ValidateAnchors())
                                {
                                    List<CellPosition> selected = tableWrapper.GetCellSelectionList();
                                    // An empty cell selection keeps the link. Example: anchors
                                    // (1,1)-(2,2) with a selected cell at (3,1) drop linkCount
                                    // from 1 to 0, so the method returns false.
                                    if (selected.Count > 0 && !tableWrapper.Contains(selected, pptTableInfo.UpperLeftAnchor, pptTableInfo.LowerRightAnchor))
                                    {
                                        linkCount--;
                                        isSingleObject = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }

			return linkCount > 0;
		}

        /// <summary>
        /// Keeps the first destination seen with each non-negative ID. A negative or repeated ID is
        /// regenerated until it differs from every ID kept so far, then written back through
        /// UpdateLinkInfo. Example: IDs 5, 5, -1 keep the first 5 and give the other two new IDs.
        /// UnknownLinkDestination entries are skipped entirely.
        /// </summary>
        protected void EnsureUniqueId(List<ILinkDestination> list)
        {
            // Does nothing when the link tag name is "MELMEFENLink".
            if (LinkInfo.TagName != "MELMEFENLink")
            {
                HashSet<long> uniqueIds = new HashSet<long>();
                foreach (ILinkDestination destination in list)
                {
                    if (!(destination is UnknownLinkDestination))
                    {
                        if (destination.LinkInfo.DestinationId < 0 || uniqueIds.Contains(destination.LinkInfo.DestinationId))
                        {
                            do
                            {
                                destination.LinkInfo.GenerateDestinationId();
                            }
                            while (uniqueIds.Contains(destination.LinkInfo.DestinationId));

                            destination.UpdateLinkInfo();
                            uniqueIds.Add(destination.LinkInfo.DestinationId);
                        }
                        else
                        {
                            uniqueIds.Add(destination.LinkInfo.DestinationId);
                        }
                    }
                }
            }
        }
        
	}
}
