/*
 * Maps the DestinationType given to the constructor onto a paste option, and that option's
 * IsApplicable decides whether the action can run. AutomationTask opens an undo entry and pastes
 * through a selection link manager created on first use. It then asks an open link manager window
 * to refresh and broadcasts a links-refresh event. CleanUp disposes the manager.
 */
using FENDALIO.PowerPointWrappers;
using MITEZA.PowerPointAutomation;
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.PowerPointLinking.ApplicablePasteOptions;
using MITEZA.PubSub;
using MITEZA.UiOfficeComBridge;

namespace MITEZA.PowerPointLinkingApi
{
    /// <summary>
    /// Pastes into the active selection using the requested destination type.
    /// </summary>
    public class PasteIntoActivePowerPointSelectionAutomationAction : PowerPointAutomationAction
    {
        private readonly DestinationType _destinationType;

        /// <summary>
        /// Paste As Chart
        /// Paste As Picture
        /// Paste As Table
        /// Paste As Text
        /// Default Paste
        /// </summary>
        /// <param name="appWrapper"></param>
        /// <param name="_desType"></param>
        /// <param name="activityTypeId"></param>
        /// <param name="category"></param>
        public PasteIntoActivePowerPointSelectionAutomationAction(
             ApplicationWrapper appWrapper,
            DestinationType _desType,
            string activityTypeId,
            string category)
            : base(appWrapper, activityTypeId, category, true, true, true)
        {
            _destinationType = _desType;
            // CanExecute reads _option, so the option is chosen once, at construction.
            SetOptionType();
        }
        private PowerPointBasePasteOption _option;

        protected override bool CanExecute()
        {
            return _option.IsApplicable(Application);
        }

        private FENDALIO.PowerPointLinking.SelectionLinkManager _selectionLinkManager;

        private FENDALIO.PowerPointLinking.SelectionLinkManager CurrentSelectionLinkManager
        {
            get
            {
                if (_selectionLinkManager == null)
                {
                    // Bound to the selection active on first access and reused until CleanUp
                    // disposes it.
                    _selectionLinkManager = FENDALIO.PowerPointLinking.SelectionLinkManager.GetForActiveSelection(base.Application);
                }

                return _selectionLinkManager;
            }
        }

        protected override void AutomationTask()
        {
            StartNewUndoEntry();

            CurrentSelectionLinkManager.Paste(_destinationType, false);
            // Runs only after Paste returns; an exception from Paste skips both the window refresh
            // and the broadcast.
            MessageLimToRefreshDataIfOpen();
        }

        public override void CleanUp()
        {
            if (_selectionLinkManager != null)
            {
                _selectionLinkManager.Dispose();
                _selectionLinkManager = null;
            }
            base.CleanUp();
        }

        /// <summary>
        /// The window is messaged only when it reports as open, and the refresh-all request carries
        /// an empty object as its data; the broadcast is sent in either case.
        /// </summary>
        private void MessageLimToRefreshDataIfOpen()
        {
            using (PowerPointUiComBridge bridge = new PowerPointUiComBridge(Application))
            {
                string actionName = UiActionConstants.LaunchLinkManager;
                if (bridge.IsUiWindowOpen(actionName, true))
                {
                    string storageItemId = StorageItemIds.LimRefreshAllData;
                    object sessionData = new object();
                    bridge.SendSessionDataToOpenUiWindow(storageItemId, sessionData);
                }
            }
            PubSubManager.NotifyBroadcast(PubSubEvents.LinkedItemManager.RefreshLinks, this, Message.Empty);
        }

        private void SetOptionType()
        {
            switch (_destinationType)
            {
                case DestinationType.Picture:
                    _option = PowerPointPasteAsPictureOption.Default;
                    break;
                case DestinationType.Text:
                    _option = PowerPointPasteAsTextOption.Default;
                    break;
                case DestinationType.Table:
                    _option = PowerPointPasteAsTableOption.Default;
                    break;
                case DestinationType.Chart:
                    _option = PowerPointPasteAsChartOption.Default;
                    break;
                case DestinationType.Default:
                    _option = PowerPointDefaultPasteOption.Default;
                    break;
                // An unmatched type is only logged, so _option stays null.
                default:
                    Logger.Default.Error("Default type is invalid.");
                    break;
            }
        }
    }
}
