namespace MITEZA.PowerPointLayoutApi
{
    /// <summary>
    /// A fixed step of the distribution cycles, by its index in the cycle's steps (standard,
    /// edge to edge, to slide, to working area), as the distribute commands pick it.
    /// </summary>
    public enum Resize_Operation_Type
    {
        RESIZE_OPERATION_DISTRIBUTE_EDGE_TO_EDGE = 1,
        RESIZE_OPERATION_DISTRIBUTE_TO_SLIDE_HORIZONTAL = 2,
        RESIZE_OPERATION_DISTRIBUTE_TO_SLIDE_VERTICAL = 2
    }
}
