/*
 * PowerPoint link destination that carries a settable parent slide and must be disposed.
 */
using FENDALIO.Linking.Interfaces;
using FENDALIO.PowerPointWrappers;
using System;

namespace FENDALIO.PowerPointLinking.Interfaces
{
    public interface IPowerpointLinkDestination: ILinkDestination, IDisposable
    {
        SlideWrapper ParentSlide { get; set; }
    }
}
