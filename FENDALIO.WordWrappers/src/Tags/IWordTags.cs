/*
 * Adds to ITags an object id whose cached value callers can reset.
 */
using System;
using FENDALIO.OfficeWrappers;

namespace FENDALIO.WordWrappers.Tags
{
    public interface IWordTags : ITags, IDisposable
    {
        string ObjectTagId { get; }

        void ResetObjectTagId();
    }
}
