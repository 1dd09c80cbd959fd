namespace FENDALIO.OfficeWrappers
{
    using System.Collections.Generic;

    /// <summary>
    /// A range of shapes of one Office host, enumerated as that host's shape wrappers.
    /// </summary>
    public interface IShapeRange<TShape, TChart> : IEnumerable<TShape>
    {
    }
}
