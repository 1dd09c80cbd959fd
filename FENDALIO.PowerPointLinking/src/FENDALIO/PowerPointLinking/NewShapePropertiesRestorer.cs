/*
 * Captures a shape's formatting with PickUp when constructed and later applies it to a shape with
 * Apply, so construction must come first.
 */
using FENDALIO.PowerPointWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.PowerPointLinking
{
  public class NewShapePropertiesRestorer
  {
    private NewShapePropertiesRestorer()
    {}

    public NewShapePropertiesRestorer(ShapeWrapper shape)
    {
      shape.PickUp();
    }

    public void RestoreShapeProperties(ShapeWrapper shape)
    {
      shape.Apply();
    }
  }
}
