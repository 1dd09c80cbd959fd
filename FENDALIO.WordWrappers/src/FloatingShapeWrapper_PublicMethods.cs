using FENDALIO.OfficeWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.WordWrappers
{
    public partial class FloatingShapeWrapper
    {
        /// <summary>
        /// Deletes the specified shape instance.
        /// </summary>
        public void Delete()
        {
            WrappedObject.Delete();
        }

        /// <summary>
        /// Returns true if this instance of the Shape is a placeholder and false if it isn't.
        /// </summary>
        public bool IsPlaceholder()
        {
            // Goes through the Type override, so a text box may trigger a text frame query.
            return Type == OfficeWrapperEnums.ShapeType.Placeholder;
        }
    }
}
