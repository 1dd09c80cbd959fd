/*
 * Local declarations of the Office core interfaces an add-in uses for custom task panes and the
 * ribbon. They are marked ComImport and TypeIdentifier so they bind by Guid and DispId to the
 * host's own types without a separately deployed interop assembly. The host hands
 * ICustomTaskPaneConsumer an ICTPFactory, whose CreateCTP builds a task pane from an ActiveX id, a
 * title and an optional parent window. IRibbonExtensibility.GetCustomUI returns ribbon markup for
 * a ribbon id, and IRibbonControl names the control a callback concerns by Id and Tag.
 * IRibbonUI.Invalidate makes the host query every ribbon callback again. The delegate handles a
 * pane's visibility change.
 */
namespace Microsoft.Office.Core
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;


    // Microsoft.Office.Core._CustomTaskPaneEvents_VisibleStateChangeEventHandler
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core._CustomTaskPaneEvents_VisibleStateChangeEventHandler")]
    public delegate void _CustomTaskPaneEvents_VisibleStateChangeEventHandler([In][MarshalAs(UnmanagedType.Interface)] CustomTaskPane CustomTaskPaneInst);

    // Microsoft.Office.Core.ICTPFactory
    [Guid("000C033D-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface ICTPFactory
    {
        // Microsoft.Office.Core.ICTPFactory.CreateCTP(System.String, System.String, System.Object)
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CustomTaskPane CreateCTP([In][MarshalAs(UnmanagedType.BStr)] string CTPAxID, [In][MarshalAs(UnmanagedType.BStr)] string CTPTitle, [Optional][In][MarshalAs(UnmanagedType.Struct)] object CTPParentWindow);
    }

    // Microsoft.Office.Core.ICustomTaskPaneConsumer
    [Guid("000C033E-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface ICustomTaskPaneConsumer
    {
        // Microsoft.Office.Core.ICustomTaskPaneConsumer.CTPFactoryAvailable(Microsoft.Office.Core.ICTPFactory)
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        void CTPFactoryAvailable([In][MarshalAs(UnmanagedType.Interface)] ICTPFactory CTPFactoryInst);
    }

    // Microsoft.Office.Core.IRibbonControl
    [Guid("000C0395-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface IRibbonControl
    {
        // Microsoft.Office.Core.IRibbonControl.Id
        [DispId(1)]
        string Id
        {
            // Id is read-only and returned as a BSTR; it carries the control id from the ribbon
            // markup, the usual key for telling controls apart in shared callbacks.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        // Microsoft.Office.Core.IRibbonControl.Tag
        [DispId(3)]
        string Tag
        {
            // Tag returns the control's tag attribute, which lets several controls share one
            // callback while each carries its own extra data.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(3)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }

    // Microsoft.Office.Core.IRibbonExtensibility
    [Guid("000C0396-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface IRibbonExtensibility
    {
        // Microsoft.Office.Core.IRibbonExtensibility.GetCustomUI(System.String)
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCustomUI([In][MarshalAs(UnmanagedType.BStr)] string RibbonID);
    }

    // Microsoft.Office.Core.IRibbonUI
    [Guid("000C03A7-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface IRibbonUI
    {
        // Microsoft.Office.Core.IRibbonUI.Invalidate()
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        void Invalidate();
    }

    // Microsoft.Office.Core.MsoCTPDockPosition
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoCTPDockPosition")]
    public enum MsoCTPDockPosition
    {
        /// <summary>
        /// Values count from 0 in this order, Left 0, Top 1, Right 2, Bottom 3 and Floating 4, and
        /// must keep the host's numbering.
        /// </summary>
        msoCTPDockPositionLeft,
        msoCTPDockPositionTop,
        msoCTPDockPositionRight,
        msoCTPDockPositionBottom,
        msoCTPDockPositionFloating
    }
}
