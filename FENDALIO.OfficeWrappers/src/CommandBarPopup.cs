/*
 * Wraps a popup control, which is a control that owns its own command bar of child controls. The
 * constructor is private, and the base holds the COM object typed as a general control, so these
 * members cast it back to CommandBarPopup. The CommandBar and Controls properties return new
 * wrappers on each read. Move repositions the popup.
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
    #region CommandBarPopup
    public class CommandBarPopup : CommandBarControl
    {
        /// <summary>
        /// Pooled factory: reuse a recycled popup wrapper from WrapperPoolsManager through
        /// Initialize, or construct a new one.
        /// </summary>
        public static CommandBarPopup CreateWrapper(Microsoft.Office.Core.CommandBarPopup wrappedObject)
        {
            CommandBarPopup newInstance = WrapperPoolsManager.GetWrapper(typeof(CommandBarPopup)) as CommandBarPopup;
            if (newInstance != null)
            {
                newInstance.Initialize(wrappedObject);
            }
            else
            {
                newInstance = new CommandBarPopup(wrappedObject);
            }

            return newInstance;
        }

        private CommandBarPopup(Microsoft.Office.Core.CommandBarPopup wrappedObject) : base(wrappedObject)
        {
        }

        #region Properties
        /// <summary>
        /// The cast back to CommandBarPopup works because CreateWrapper only accepts popups. Each
        /// read wraps the popup's bar again.
        /// </summary>
        public CommandBar CommandBar { get { return CommandBar.CreateWrapper( (this.WrappedObject as Microsoft.Office.Core.CommandBarPopup).CommandBar); } }

        public CommandBarControls Controls { get { return CommandBarControls.CreateWrapper((this.WrappedObject as Microsoft.Office.Core.CommandBarPopup).Controls); } }

        public int Index { get { return this.WrappedObject.Index; } }

        #endregion

        public void Move(int before)
        {
            // Leaves the target-bar argument as Missing and passes before as the position
            // argument.
            this.WrappedObject.Move(System.Reflection.Missing.Value, before);
        }
    }
    #endregion
}
