/*
 * Carries the number of shapes stored by the CopyShapes call that raised ShapeCopied.
 */
using System;

namespace MITEZA.PowerPointLayout
{
    public class ShapeCopiedEventArgs : EventArgs
    {
        public int CopiedShapeCount { get; private set; }

        public ShapeCopiedEventArgs(int copiedShapeCount)
        {
            CopiedShapeCount = copiedShapeCount;
        }
    }
}
