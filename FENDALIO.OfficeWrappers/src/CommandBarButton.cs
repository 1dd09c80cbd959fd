/*
 * Extends the control wrapper with button-only features. The wrapped object is stored as a general
 * control, so each button property casts it to _CommandBarButton before use.
 * CoreCommandBarButton_Click is the handler for the COM Click event; it re-raises
 * CommandBarButton_ClickEvent and passes this wrapper instead of the raw COM object.
 */
using Microsoft.Office.Core;
using stdole;
using FENDALIO.ComWrappers;

namespace FENDALIO.OfficeWrappers
{
    /// <summary>
    /// 'Here is a wrapper with a simple set of functions
    /// </summary>
    /// 
    #region CommandBarButton
    public partial class CommandBarButton : CommandBarControl
    {
        /// <summary>
        /// 'CommandBarButton
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="cancel"></param>
        public delegate void CommandBarButtonClickEventDelegate(CommandBarButton ctrl, ref bool cancel);

        /// <summary>
        /// Pooled factory: a recycled CommandBarButton from WrapperPoolsManager is rebound with
        /// Initialize; otherwise a new one is constructed.
        /// </summary>
        public static CommandBarButton CreateWrapper(Microsoft.Office.Core.CommandBarButton wrappedObject)
        {
            CommandBarButton newInstance = WrapperPoolsManager.GetWrapper(typeof(CommandBarButton)) as CommandBarButton;
            if (newInstance != null)
            {
                newInstance.Initialize(wrappedObject);
            }
            else
            {
                newInstance = new CommandBarButton(wrappedObject);
            }

            return newInstance;
        }

        /// <summary>
        /// The as cast gives null when the wrapped control is not a button. The property access
        /// then throws NullReferenceException. Picture and Style below cast the same way.
        /// </summary>
        public IPictureDisp Mask
        {
            get { return (this.WrappedObject as _CommandBarButton).Mask; }
            set { (this.WrappedObject as _CommandBarButton).Mask = value; }
        }

        public IPictureDisp Picture
        {
            get { return (this.WrappedObject as _CommandBarButton).Picture; }
            set { (this.WrappedObject as _CommandBarButton).Picture = value; }
        }

        public OfficeWrapperEnums.ButtonStyle Style
        {
            // Converts between the wrapper's ButtonStyle and MsoButtonStyle by integer value in
            // both directions.
            get { return (OfficeWrapperEnums.ButtonStyle)(this.WrappedObject as _CommandBarButton).Style; }
            set { (this.WrappedObject as _CommandBarButton).Style = (MsoButtonStyle)value; }
        }

        public event CommandBarButtonClickEventDelegate CommandBarButton_ClickEvent; //CommandBarButton::Click

        /// <summary>
        /// The COM ctrl argument is ignored. cancel is passed by reference, so a subscriber that
        /// sets it to true hands that value back to the COM caller. With no subscribers nothing
        /// happens.
        /// </summary>
        public void CoreCommandBarButton_Click(Microsoft.Office.Core.CommandBarButton ctrl, ref bool cancel)
        {
            if (CommandBarButton_ClickEvent != null)
            {
                CommandBarButton_ClickEvent(this, ref cancel);
            }
        }
    }

    #endregion
}
