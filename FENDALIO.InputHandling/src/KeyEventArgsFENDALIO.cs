using System;
using System.Windows.Forms;

namespace FENDALIO.InputHandling
{
    public class KeyEventArgsFENDALIO : KeyEventArgs
    {
        private readonly IntPtr _wParam;
        private readonly IntPtr _lParam;
        private readonly int _scanCode;
        private bool _eatKey;

        /// <summary>
        /// The virtual key in wParam is combined with the modifier keys held at construction time,
        /// so KeyCode and Modifiers reflect the current Shift, Ctrl and Alt state.
        /// </summary>
        public KeyEventArgsFENDALIO(IntPtr wParam, IntPtr lParam) : base((Keys)wParam.ToInt32() | System.Windows.Forms.Control.ModifierKeys)
        {
            _wParam = wParam;
            _lParam = lParam;

            // Bit 30 of lParam is 1 when the key was already down before this message. After the
            // shift below, PreviousKeyState is 0 or 1, and a value of 1 on a key-down means
            // auto-repeat.
            int previousState = Convert.ToInt32(lParam.ToInt64() & 0x40000000);
            PreviousKeyState = (KeyEventKeyState)Convert.ToInt32(previousState >> 30);

            // Bits 16 to 23 of lParam hold the hardware scan code. For example, lParam 0x001E0001
            // gives 0x1E.
            _scanCode = Convert.ToInt32((lParam.ToInt64() & 0xff0000) >> 16);
        }

        public IntPtr WParam
        {
            get { return _wParam; }
        }

        public IntPtr LParam
        {
            get { return _lParam; }
        }

        public int ScanCode
        {
            get { return _scanCode; }
        }

        public KeyEventKeyState PreviousKeyState { get; set; }

        public bool EatKey
        {
            get { return _eatKey; }
            set { _eatKey = value; }
        }
    }
}
