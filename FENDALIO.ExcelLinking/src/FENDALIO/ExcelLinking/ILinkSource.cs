using FENDALIO.Linking;
using System;

namespace FENDALIO.ExcelLinking
{
    /// <summary>
    /// Disposable, so holders must dispose sources they obtain.
    /// </summary>
    public interface ILinkSource : IDisposable
    {
        /// <summary>
        /// Representation of this link source.
        /// </summary>
        LinkInfo LinkInfo { get; }

        /// <summary>
        /// Returns an independent copy of this link source.
        /// </summary>
        LinkInfo Export(bool copy = false);
    }
}
