/*
 * Exposes a PowerPoint ChartGroups collection through a zero-based, bounds-checked indexer that
 * returns ChartGroupWrapper objects, each created through the pooled factory on access.
 */
using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.PowerPoint;
using MITEZA.Localization;

namespace FENDALIO.PowerPointWrappers
{
    /// <summary>
    /// Wrapper class for ChartGroups object of PowerPoint
    /// </summary>
    public class ChartGroupsWrapper : ComWrapper<ChartGroups>
    {

        #region Constructors

        /// <summary>
        /// Reinitializes a wrapper obtained from WrapperPoolsManager when one is returned,
        /// otherwise constructs a new one.
        /// </summary>
        public static ChartGroupsWrapper CreateWrapper(ChartGroups wrappedObject)
        {
            if (WrapperPoolsManager.GetWrapper(typeof(ChartGroupsWrapper)) is ChartGroupsWrapper wrapper)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new ChartGroupsWrapper(wrappedObject);
            }
            return wrapper;
        }

        private ChartGroupsWrapper(ChartGroups wrappedObject)
            : base(wrappedObject)
        {
        }

        public int Count => WrappedObject.Count;
        public ChartGroupWrapper this[int index]
        {
            get
            {
                // Accepts 0 through Count - 1; with a Count of 0 every index throws, and the
                // message reports both the index and Count.
                if (index < 0 || index > Count - 1)
                {
                    throw new System.IndexOutOfRangeException(string.Format(MITEZA.Localization.ResourceStrings.IndexOutOfRangeExceptionMessage,
                                                                     index, Count, ResourceStrings.Groups));
                }
                // Item is one-based in COM, so index 0 maps to Item(1) and the last valid index,
                // Count - 1, maps to Item(Count).
                return ChartGroupWrapper.CreateWrapper(WrappedObject.Item(index + 1));
            }
        }

        #endregion
    }
}
