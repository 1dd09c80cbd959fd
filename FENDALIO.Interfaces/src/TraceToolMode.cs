/*
 * Basic is 1 and Advanced is 2; default(TraceToolMode) is 0, which matches neither.
 */
namespace FENDALIO.Interfaces
{
    public enum TraceToolMode
    {
        Basic = 1,
        Advanced = 2
    }
}
