/*
 * Bundles one PowerPoint shape wrapper with its id, slide index and linked-object flag, and
 * CleanUp releases that wrapper.
 */
using FENDALIO.ComWrappers;
using FENDALIO.PowerPointWrappers;

using Microsoft.Office.Interop.PowerPoint;

using PPT = Microsoft.Office.Interop.PowerPoint;
using Interop = Microsoft.Office.Interop.PowerPoint;

namespace FENDALIO.PowerPointLinking
{
    public class ShapeModel
    {
        public ShapeWrapper Shape;
        public int ShapeId;
        public bool IsLinkedObject;
        public int SlideIndex;

        public void CleanUp()
        {
            // The null check lets CleanUp run on a model whose Shape was never assigned.
            if (Shape != null)
            {
                Shape.Dispose();
            }
        }
    }
}
