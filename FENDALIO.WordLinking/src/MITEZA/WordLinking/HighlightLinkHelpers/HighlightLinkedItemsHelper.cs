/*
 * Gives one place to switch link highlighting on and off for the three kinds of link destination:
 * pictures, tables and text ranges. Each kind is passed to its own helper. Every call checks first
 * whether the item is already highlighted, and that check can change the item. A tag whose
 * recorded highlight no longer matches the item is dropped. A highlight whose colour disagrees
 * with the current validity is removed before the method decides what to do.
 */
using FENDALIO.WordWrappers;
using MITEZA.Linking.Helper;

namespace MITEZA.WordLinking.HighlightLinkHelpers
{
    public sealed class HighlightLinkedItemsHelper:BaseHighlightLinkedItemsHelper
    {
        private static readonly HighlightLinkedItemsHelper _instance = new HighlightLinkedItemsHelper();

        public static HighlightLinkedItemsHelper Instance
        {
            get { return _instance; }
        }

        #region Pictures

        /// <summary>
        /// This method sets the shadow effect on the picture if it is not already highlighted
        /// </summary>
        public static void HighlightPictureLinkDestination(IShapeWrapper shape, bool isLinkValid)
        {
            // When the check finds a highlight in the wrong colour, it first restores the original
            // shadow and returns false. The effect is then applied again in the colour that
            // matches isLinkValid, e.g. red turns into green once the link validates.
            if (!HighlightPictureLinksHelper.IsShapeHighlighted(shape, isLinkValid))
            {
                HighlightPictureLinksHelper.AddHighlightLinkShadowEffect(shape, isLinkValid);
            }
        }

        /// <summary>
        /// The check is made with isRemoveHighlightAction false. If the colour disagrees with
        /// isLinkValid, the check has already restored the picture, and this method still returns
        /// false. So false does not always mean that nothing was changed.
        /// </summary>
        public static bool UnHighlightPictureLinkDestination(IShapeWrapper currentShape, bool isLinkValid)
        {
            if (HighlightPictureLinksHelper.IsShapeHighlighted(currentShape, isLinkValid))
            {
                HighlightPictureLinksHelper.RemoveHighlightLinkShadowEffect(currentShape);
                return true;
            }

            return false;
        }

        #endregion

        #region Tables

        public static void HighlightTableLinkDestination(TableWrapper tableWrapper, bool isLinkValid)
        {
            if (!TableHighlightLinkedItemsHelper.IsShapeHighlighted(tableWrapper, isLinkValid))
            {
                TableHighlightLinkedItemsHelper.AddHighlightLinkEffect(tableWrapper,isLinkValid);
            }
        }

        /// <summary>
        /// Same flow as for pictures. It returns true only when the tagged table border still
        /// matched the highlight and was restored here.
        /// </summary>
        public static bool UnHighlightTabeLinkDestination(TableWrapper tableWrapper, bool isLinkValid)
        {
            if (TableHighlightLinkedItemsHelper.IsShapeHighlighted(tableWrapper, isLinkValid))
            {
                TableHighlightLinkedItemsHelper.RemoveHighlightLinkEffect(tableWrapper);
                return true;
            }

            return false;
        }

        #endregion

        #region Text

        public static void HighlightTextLinkDestination(RangeWrapper rangeWrapper, bool isLinkValid)
        {
            if (!TextHighlightLinkedItemsHelper.IsShapeHighlighted(rangeWrapper, isLinkValid))
            {
                TextHighlightLinkedItemsHelper.AddHighlightLinkEffect(rangeWrapper, isLinkValid);
            }
        }

        public static bool UnHighlightTextLinkDestination(RangeWrapper rangeWrapper, bool isLinkValid)
        {
            if (TextHighlightLinkedItemsHelper.IsShapeHighlighted(rangeWrapper, isLinkValid))
            {
                TextHighlightLinkedItemsHelper.RemoveHighlightLinkEffect(rangeWrapper);
                return true;
            }

            return false;
        }

        #endregion

        #region Helper Method

        /// <summary>
        /// Passing isRemoveHighlightAction true skips the colour-against-validity test, so a
        /// highlight in the wrong colour is not removed by this query.
        /// </summary>
        public static bool IsPictureLinkDestinationHighlighted(IShapeWrapper currentShape, bool isLinkValid, bool isRemoveHighlightAction)
        {
            return HighlightPictureLinksHelper.IsShapeHighlighted(currentShape, isLinkValid, isRemoveHighlightAction);
        }

        public static bool IsTableLinkDestinationHighlighted(TableWrapper tableWrapper, bool isLinkValid, bool isRemoveHighlightAction)
        {
            return TableHighlightLinkedItemsHelper.IsShapeHighlighted(tableWrapper, isLinkValid, isRemoveHighlightAction);
        }

        public static bool IsTextLinkDestinationHighlighted(RangeWrapper rangeWrapper, bool isLinkValid, bool isRemoveHighlightAction)
        {
            return TextHighlightLinkedItemsHelper.IsShapeHighlighted(rangeWrapper, isLinkValid, isRemoveHighlightAction);
        }
        #endregion
    }
}
