/*
 * Declares a disposable reader that reads a function's name and then its parameters step by step,
 * reporting its state, current position, source offset and whitespace handling.
 */
using System;

namespace FENDALIO.Formulas
{
    public interface IFunctionReader : IDisposable
    {
        string FunctionName { get; }
        string CurrentParameter { get; }
        FunctionReaderState CurrentState { get; }
        bool ReadFunctionName();
        bool ReadParameter();
        bool PreserveWhitespace { get; }
        int CurrentPosition { get; }
        int SourceOffset { get; }
    }
}
