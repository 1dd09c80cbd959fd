/*
 * Holds a shape's identity together with the height, width, top and left recorded before a resize;
 * ShapeRangeResizeUndoStep reads these values back on undo.
 */
namespace FENDALIO.ExcelUndo
{
    internal class ShapeResizeUndoInfo
    {       
        public ShapeId _shapeId;
        public float _height;
        public float _width;
        public float _top;
        public float _left;

        public ShapeResizeUndoInfo(ShapeId id, float height, float width, float top, float left)
        {
            _shapeId = id;
            _height = height;
            _width = width;
            _top = top;
            _left = left;
        }
    }
}
