/*
 * Delegate type for handlers that take no arguments and return nothing.
 */
namespace FENDALIO.Interfaces
{
    public delegate void VoidEventHandler();
}
