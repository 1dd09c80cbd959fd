using FENDALIO.Interfaces;

namespace MITEZA.OfficeToolsManagerBaseUi.Menus
{
    /// <summary>
    /// Ids of the commands whose settings the tools manager opens, as the router numbers them.
    /// </summary>
    public enum CommandId
    {
        PPIncreaseShapeSize = PowerPointCommandIds.IncreaseShapeSize,
        PPDecreaseShapeSize = PowerPointCommandIds.DecreaseShapeSize,
        PPSwapPositions = PowerPointCommandIds.SwapPositions,
        PPVerticalDistributionCycle = PowerPointCommandIds.VerticalDistributionCycle,
        PPHorizontalDistributionCycle = PowerPointCommandIds.HorizontalDistributionCycle,
        PPResizeAndDistributeVertical = PowerPointCommandIds.VerticalResizeAndDistribute,
        PPResizeAndDistributeHorizontal = PowerPointCommandIds.HorizontalResizeAndDistribute
    }
}
