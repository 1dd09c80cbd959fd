/*
 * TextRange returns this namespace's TextRange2 wrapper class, not the Office TextRange2
 * interface.
 */
using System;

namespace FENDALIO.OfficeWrappers
{
    #region Using Directives
    #endregion

    public interface ITextFrame2 : IDisposable
    {
        #region Public Properties
        TextRange2 TextRange
        {
            get;
        }
        #endregion
    }
}
