using FENDALIO.Interfaces;

namespace MITEZA.OfficeUi
{
    public class AdvanceColorPickerAdapterFactory
    {
        /// <summary>
        /// Get Advance Color Picker Adapter object.
        /// </summary>
        /// <returns>Advance Color Picker Adapter object.</returns>
        public static IAdvanceColorPickerAdapter GetAdvanceColorPickerObject()
        {
            // Each call creates a new adapter; instances share no palette or selection.
            return new AdvanceColorPickerAdapter();
        }
    }
}
