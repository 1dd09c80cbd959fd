using System;
using FENDALIO.ExcelWrappers;

namespace FENDALIO.ExcelUndo
{
    /// <summary>
    /// Represents a <see cref="Range"/>'s state.
    /// </summary>
    /// <remarks>This class represents the object populated by learning from the active selection.</remarks>
    public class RangeState : IDisposable
    {
        private readonly SerializedRange _serializedRange;

        public RangeState(Range range)
        {
            _serializedRange = new SerializedRange(range, true, true);
        }

        /// <summary>
        /// Recover the learned state in the specified worksheet.
        /// </summary>
        /// <param name="worksheet">The worksheet to operate on.</param>
        public void RecoverState(Worksheet worksheet)
        {
            // The state is disposed after one restore whether or not it succeeded, so it can be
            // used only once.
            try
            {
                using (var destinationRange = worksheet.GetRange(_serializedRange.SerializedRangeAddress))
                {
                    _serializedRange.Restore(worksheet, destinationRange);
                }
            } 
            finally 
            {
                Dispose();
            }
        }

        /// <summary>
        /// Releases all the unmanaged COM references.
        /// </summary>
        public void Dispose()
        {
            // force COM references release
            if (_serializedRange != null)
            {
                _serializedRange.Dispose();
            }
        }
    }
}
