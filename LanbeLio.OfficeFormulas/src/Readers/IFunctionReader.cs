/*
 * Reads a function step by step. ReadFunctionName and ReadParameter each return a Boolean, and the
 * results are read from FunctionName, CurrentParameter and CurrentState. Readers are disposable.
 */
using System;

namespace LanbeLio.OfficeFormulas.Readers
{
    public interface IFunctionReader : IDisposable
    {
        string FunctionName { get;}
        string CurrentParameter { get;}
        FunctionReaderState CurrentState { get;}

        Boolean ReadFunctionName();
        Boolean ReadParameter();

        Boolean PreserveWhitespace { get; }

        int CurrentPosition { get; }

        int SourceOffset { get; }
    }
}
