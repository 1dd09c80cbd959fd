namespace Microsoft.Office.Interop.PowerPoint
{
    using System.Runtime.CompilerServices;
    using stdole;
    using Microsoft.Office.Core;
}
