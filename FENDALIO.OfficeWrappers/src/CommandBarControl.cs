/*
 * Wraps any command bar control and serves as the base class for the button, combo box and popup
 * wrappers. The base stores the COM object typed as a general control, so subclasses cast it back
 * to reach their own members. The properties and methods here forward directly to COM.
 * GetCommandBarPopup views the same COM control as a popup.
 */
using Microsoft.Office.Core;
using System;
using FENDALIO.ComWrappers;

namespace FENDALIO.OfficeWrappers
{
    /// <summary>
    /// 'Here is a wrapper with a simple set of functions
    /// </summary>
    /// 
    #region CommandBarControl
    public class CommandBarControl : ComWrapper<Microsoft.Office.Core.CommandBarControl>
    {

        #region Factories
        /// <summary>
        /// Pooled factory that looks up WrapperPoolsManager by typeof(CommandBarControl) and
        /// rebinds a hit with Initialize; otherwise it constructs a new wrapper.
        /// </summary>
        public static CommandBarControl CreateWrapper(Microsoft.Office.Core.CommandBarControl wrappedObject)
        {
            CommandBarControl newInstance = WrapperPoolsManager.GetWrapper(typeof(CommandBarControl)) as CommandBarControl;
            if (newInstance != null)
            {
                newInstance.Initialize(wrappedObject);
            }
            else
            {
                newInstance = new CommandBarControl(wrappedObject);
            }

            return newInstance;
        }

        /// <summary>
        /// The constructor is protected so that subclasses can pass their derived COM objects into
        /// the shared base.
        /// </summary>
        protected CommandBarControl(Microsoft.Office.Core.CommandBarControl wrappedObject) : base(wrappedObject)
        {
        }
        #endregion

        #region Properties
        public bool BeginGroup
        {
            get { return this.WrappedObject.BeginGroup; }
            set { this.WrappedObject.BeginGroup = value; }
        }

        public string Caption
        {
            get { return this.WrappedObject.Caption; }
            set { this.WrappedObject.Caption = value; }
        }

        public bool Enabled
        {
            get { return this.WrappedObject.Enabled; }
            set { this.WrappedObject.Enabled = value; }
        }

        public string Tag
        {
            get { return this.WrappedObject.Tag; }
            set { this.WrappedObject.Tag = value; }
        }

        public string TooltipText
        {
            get { return this.WrappedObject.TooltipText; }
            set { this.WrappedObject.TooltipText = value; }
        }

        public OfficeWrapperEnums.ControlType Type
        {
            // Casts MsoControlType to ControlType by value, so the two enums must keep the same
            // numbers.
            get { return (OfficeWrapperEnums.ControlType)this.WrappedObject.Type; }
        }

        public bool Visible
        {
            get { return this.WrappedObject.Visible; }
            set { this.WrappedObject.Visible = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// temporary is forwarded unchanged and defaults to false when the caller omits it.
        /// </summary>
        public void Delete(bool temporary = false)
        {
            this.WrappedObject.Delete(temporary);
        }

        public void Execute()
        {
            this.WrappedObject.Execute();
        }

        public CommandBarPopup GetCommandBarPopup()
        {
            // When the control is not a popup, the as cast yields null, and that null is what
            // CommandBarPopup.CreateWrapper receives. Callers holding other control types should
            // check Type first.
            return CommandBarPopup.CreateWrapper(this.WrappedObject as Microsoft.Office.Core.CommandBarPopup);
        }

        public void SetFocus()
        {
            this.WrappedObject.SetFocus();
        }
        #endregion
    }

    #endregion
}
