using MITEZA.TraceUi.Utilities;
using System;
using System.Windows;
using System.Windows.Input;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.Localization;
using MITEZA.Trace;
using MITEZA.Trace.Models;
using MITEZA.PubSub;

namespace MITEZA.TraceUi
{
    public class TracePrecedentsViewModel: TraceViewModelBase
    {
        #region Data Members
        private ViewModes _viewMode;

        //For formula editing
        private bool _inFormulaEditMode;
        private FormulaEditBoxViewModel _editBox;

        #endregion

        #region Initializers
        public override String Title
        {
            get { return ResourceStrings.Trace_Precedents_Title; }
        }

        public override TraceType Type 
        {
            get { return TraceType.Precedents; }
        }

        public TracePrecedentsViewModel(String workbookWinHandle, PubSubManager pubsub)
            : base(workbookWinHandle,pubsub)
        {
            _inFormulaEditMode = false;
        }

        public override void RefreshTrace()
        {
            // Set/Clear/Enable trace results logging timer
            TraceUIPerformanceLoggingManager.RegisterAndStartTimer(TraceUIPerformanceLoggingManager.FeatureIdEnum.RefreshUI);

            // Any other model kind leaves the previous root and content as they were.
            IExpression model = Helper.RunTraceAsRoot();
            //Scenario where the selected cell has a formula being traced and prime objects returned
            if (model is FormulaCell)
            {
                var cell = new FormulaCellViewModel(model as FormulaCell, null, 0, this);
                RootCellViewModel = cell;
                TraceContent = cell.FormulaTree;
                // The colours and navigation links are set before the root is activated, so the
                // click it publishes sees a finished tree.
                RecalculateColor();
                cell.IsActive = true;
            }
            //We are tracing a cell that is a constant in which case only a RootCellViewModel is returned
            else if (model is BasicCell)
            {
                // A constant cell has no formula tree, so a message is shown in its place and no
                // colours are computed.
                var cell = new BasicCellViewModel(model as BasicCell, null, 0, this);
                RootCellViewModel = cell;
                cell.IsActive = true;
                TraceContent = new ErrorMessageViewModel(ResourceStrings.TracePrecedents_NoRefs_Ui);
            }
        }
        #endregion
        
        internal override void RecalculateColor()
        {
            if (RootCellViewModel is FormulaCellViewModel)
            {
                // The walk starts from the root cell, so the first formula element links back to
                // it.
                ISheetElementViewModel prevElement = RootCellViewModel;
                TreeElementViewModelBase prevParent = null;
                ((FormulaCellViewModel)RootCellViewModel).FormulaTree.UpdateColorAndNavPointers(new ColorManager(), ref prevElement,ref prevParent);
                // Closes the navigation into a ring: after the walk, prevElement is the last sheet
                // element, and linking it with the root lets previous/next wrap around.
                RootCellViewModel.PrevSheetObject = prevElement;
                prevElement.NextSheetObject = RootCellViewModel;

            }
        }

        protected override void Initialize()
        {
            //Set the initial Helper.  Note that the IsEditorActive is set to true so the precedent
            //helper is in the correct state
            Helper = new TracePrecedentsHelper(true);

            //Update the ViewMode to match the TraceMode
            ViewMode = ViewModes.Address;
        }

        #region ViewModel Specific Methods
         public TracePrecedentsHelper PrecedentsHelper
        {
            get { return this.Helper as TracePrecedentsHelper; }
        }
        #endregion



        #region Data Bound Properties

        public ViewModes ViewMode
        {
            get
            {
                return _viewMode;
            }
            set
            {
                // This setter always notifies, even for an unchanged value, and publishes the
                // change so that tree elements redraw their inline text.
                _viewMode = value;
                OnPropertyChanged("ViewMode");

                //Notify the tree elements of the change
                PubSub.Notify("TraceUI:DisplayModeChanged", this, new Message(value));
            }
        }

        public bool IsViewByAddress
        {
            get
            {
                return _viewMode == ViewModes.Address;
            }
            set
            {
                // False selects header mode; there are only the two modes.
                ViewMode = value ? ViewModes.Address : ViewModes.Headers;
            }
        }

        /// <summary>
        /// This method can be overriden in derived classes if they have tool tips that need to differ depending
        /// on the trace mode (otherwise it is the same)
        /// </summary>
        public override String RefreshTooltip
        {
            get
            {
                //First, obtain the name of the key that refreshes the trace
                String keyBinding = Helper.RefreshTraceKeyBindingString;

                //Check to see if we have a listing for the key.  If we do, then include
                //it in the tooptip text.
                if (String.IsNullOrWhiteSpace(keyBinding))
                    return ResourceStrings.TracePrecedent_RefreshToolTip;
                else
                    return ResourceStrings.TracePrecedent_RefreshToolTip + "\n( " + keyBinding + " )";

            }
        }

        /// <summary>
        /// This method can be overriden in derived classes if they have text for the auto trace setting that need to differ depending
        /// on the trace mode (otherwise it is the same)
        /// </summary>
        public override String AutoTraceSettingText
        {
            get
            {
                return ResourceStrings.TracePrecedent_AutoTraceSettingText;
            }
        }

        //------------------------------------------------------------------------
        #region Formula Edit Methods and Objects
        
        public bool InFormulaEditMode
        {
            get
            {
                return _inFormulaEditMode;
            }
            set
            {
                _inFormulaEditMode = value;
                OnPropertyChanged("InFormulaEditMode");
            }
        }

        public FormulaEditBoxViewModel FormulaEditBox
        {
            get
            {
                return _editBox;
            }
            set
            {
                _editBox = value;
                OnPropertyChanged("FormulaEditBox");
            }
        }
        #endregion
        //------------------------------------------------------------------------

        public override String GotoActiveButtonText
        {
            get
            {
                return ResourceStrings.Trace_GotoPrecedentButtonText;
            }
        }


        #endregion
        #region Key, and Menu handling

        public override void KeyPressed(KeyEventArgs e)
        {
            //Stop the refresh timer if it is running and the user presses a key.
            TraceUIPerformanceLoggingManager.StopTimerAndClearTracking();

            if (InFormulaEditMode)
            {
                this.FormulaEditBox.KeyPressed(e);
            }
            else
            {
                base.KeyPressed(e);
            }
        }

        #endregion 

    }
}
