/*
 * Declares the contracts and enums for the trace pane's view models. A pane view model is
 * disposable and holds shared column widths, a helper, a pub-sub manager and commands. Each row
 * reaches it through TraceViewModel. Workbook-object rows add colour, a click command and
 * previous/next links, so navigation can step from object to object.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using MITEZA.Trace;
using MITEZA.PubSub;
using MITEZA.Trace.Models;

namespace MITEZA.TraceUi
{
    public interface ITraceViewModel : IDisposable
    {
        /// <summary>
        /// The column widths have setters, so the pane can write back widths the user changes.
        /// </summary>
        double AddressColWidth { get; set; }
        double HeaderColWidth { get; set; }
        double ValueColWidth { get; set; }
        ITraceHelper Helper { get; }
        PubSubManager PubSub { get; }
        String RefreshTooltip { get; }
        String Title { get; }
        TraceType Type { get; }
        Utilities.TraceUIPerformanceLoggingManager TraceUIPerformanceLoggingManager { get; }

        void KeyPressed(KeyEventArgs e);
        void RefreshTrace();
        void GotoOrigin();
    }

    public interface IExpandableElementViewModel
    {
        bool Expanded { get; set; }
    }

    /// <summary>
    /// A row for a workbook object that takes part in colouring and in previous/next navigation.
    /// </summary>
    public interface ISheetElementViewModel: IThreeColRowProvider
    {
        Brush       Color               { get; set; }
        String      DisplayAddress      { get; }
        /// <summary>
        /// PrevSheetObject and NextSheetObject link rows into a chain that previous/next navigation
        /// walks.
        /// </summary>
        ISheetElementViewModel  PrevSheetObject
        {
            get;
            set;
        }

        ISheetElementViewModel NextSheetObject
        {
            get;
            set;
        }

        ICommand ClickCommand
        {
            get;
        }

        void ActivateAndGoto();
        void ActivateWithoutGoto();
        void Deactivate();

        Action BringIntoView
        {
            get;
            set;
        }

        IList<object> InlineViewComponents { get; }

        String InlineDisplay { get; }

        /// <summary>
        /// Unlike InlineDisplay, this takes the mode, so a caller can ask for either the address or
        /// the header text.
        /// </summary>
        String GetInlineDisplay(ViewModes mode);

        /// <summary>
        /// prevObject and element are passed by ref, so an implementation can replace the caller's
        /// variables while a walk over the rows moves on and links each row to the one before it.
        /// </summary>
        void UpdateColorAndNavPointers(ColorManager colorManager, ref ISheetElementViewModel prevObject, ref TreeElementViewModelBase element);
    }

    /// <summary>
    /// Represents the three column, 1 row structure that occurs at every level in the tree datagrid.
    /// Missing spots are always filled by empty strings.
    /// </summary>
    public interface IThreeColRowProvider
    {
        String      Header              { get; }
        String      Value               { get; }
        Boolean     IsRoot              { get; }
        Int32       IndentationValue    { get; }
        ITraceViewModel TraceViewModel  { get; }

        Brush      PlainTextColor      { get; }
        Brush BackgroundColor { get; }
        FontWeight FontWeight { get; }

        bool ShowColumnDividers { get; }

    }


    /// <summary>
    /// The explicit values fix the mapping, so integer casts give 0 Core, 1 Precedents and 2
    /// Dependents.
    /// </summary>
    public enum TraceType
    {
        Core = 0,
        Precedents = 1,
        Dependents = 2
    }

    public enum ViewModes
    {
        Address,
        Headers
    }

}
