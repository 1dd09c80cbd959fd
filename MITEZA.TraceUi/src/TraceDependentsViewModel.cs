/*
 * Provides the dependents version of the trace pane. Its titles and texts come from localized
 * resources. Initialize installs the dependents helper that the base constructor relies on, and
 * RefreshTrace rebuilds the tree from a fresh trace. Each refresh replaces the root view model,
 * then shows either the recoloured tree or a no-references message, and marks the root active in
 * both cases.
 */
using System;
using MITEZA.Localization;
using MITEZA.Trace;

namespace MITEZA.TraceUi
{
    public class TraceDependentsViewModel : TraceViewModelBase
    {
        public override string Title
        {
            get { return ResourceStrings.Trace_Dependents_Title; }
        }

        public override TraceType Type
        {
            get { return TraceType.Dependents; }
        }

        public override string GotoActiveButtonText
        {
            get { return ResourceStrings.Trace_GotoDependentButtonText; }
        }

        public TraceDependentsViewModel(string workbookWinHandle, MITEZA.PubSub.PubSubManager pubsub):base(workbookWinHandle,pubsub)
        {
        }

        public override void RefreshTrace()
        {
            TraceUIPerformanceLoggingManager.RegisterAndStartTimer(Utilities.TraceUIPerformanceLoggingManager.FeatureIdEnum.DependentTraceRefresh);

            // The helper is expected to return a TraceDependentRootCell; with the as cast, any
            // other result becomes null.
            MITEZA.Trace.Models.TraceDependentRootCell root = Helper.RunTraceAsRoot() as Trace.Models.TraceDependentRootCell;
            RootCellViewModel = new DependentRootCellViewModel(root,this);
            DependentRootCellViewModel droot = RootCellViewModel as DependentRootCellViewModel;
            if (droot.HasChildren)
            {
                // Colours are recalculated only when a tree is actually shown.
                TraceContent = droot;
                RecalculateColor();
            }
            else
            {
                TraceContent = new ErrorMessageViewModel(ResourceStrings.TraceDependents_NoRefs_Ui);
            }

            droot.IsActive = true;
        }

        /// <summary>
        /// Also runs on the TraceUI:RecalculateColor message. Before any root exists, the null
        /// check makes it do nothing.
        /// </summary>
        internal override void RecalculateColor()
        {
            DependentRootCellViewModel droot = RootCellViewModel as DependentRootCellViewModel;
            if (null != droot)
            {
                droot.UpdateColorAndNavPointers();
            }
        }

        protected override void Initialize()
        {
            // Runs from the base constructor, before Helper is first read there.
            Helper = new TraceDependentsHelper(true);
        }

        TraceDependentsHelper DependentsHelper
        {
            get { return Helper as TraceDependentsHelper; }
        }

        public override string RefreshTooltip
        {
            get
            {
                //returns a version of the tooltip that takes into account the apparently
                //unout of sync quickkey value to calculate the tooltip.
                string bindings = Helper.RefreshTraceKeyBindingString;
                // A non-blank binding is appended on its own line in parentheses. For example,
                // with bindings "F9" the tooltip is the resource text, a newline, then "( F9 )".
                if (!string.IsNullOrWhiteSpace(bindings))
                {
                    return string.Format("{0}\n( {1} )", ResourceStrings.TraceDependent_RefreshToolTip, bindings);
                }
                return ResourceStrings.TraceDependent_RefreshToolTip;
            }
        }

        public override string AutoTraceSettingText
        {
            get { return ResourceStrings.TraceDependent_AutoTraceSettingText; }
        }
    }
}
