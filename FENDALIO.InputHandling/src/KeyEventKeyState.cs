namespace FENDALIO.InputHandling
{
    /// <summary>
    /// State of the key before the message: bit 30 of a keyboard hook's lParam.
    /// </summary>
    public enum KeyEventKeyState
    {
        WasUp = 0,
        WasDown = 1
    }
}
