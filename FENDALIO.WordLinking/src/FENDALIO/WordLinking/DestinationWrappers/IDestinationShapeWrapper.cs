using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.WordWrappers;

namespace FENDALIO.WordLinking.DestinationWrappers
{
    /// <summary>
    /// A linked picture in the document, floating or inline: the shape together with the display
    /// id of its link
    /// </summary>
    public interface IDestinationShapeWrapper : IShapeWrapper, IDestinationWrapper
    {
        TriState LockAspectRatio { get; set; }
    }
}
