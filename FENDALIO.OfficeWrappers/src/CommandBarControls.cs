/*
 * Wraps a command bar's controls collection. The int indexer is zero-based and translates to the
 * one-based COM collection; the string indexer passes names through unchanged. Enumeration is
 * handed to ComWrapperEnumerator over this collection. DeleteAllControlButtons removes only plain
 * button controls and works backward through the live collection.
 */
using Microsoft.Office.Core;
using System;
using System.Collections.Generic;
using FENDALIO.ComWrappers;

namespace FENDALIO.OfficeWrappers
{
    /// <summary>
    /// 'Here is a wrapper with a simple set of functions
    /// </summary>
    /// 
    #region CommandBarControls
    public class CommandBarControls : ComWrapper<Microsoft.Office.Core.CommandBarControls>, IEnumerableComWrapper<CommandBarControl>, IEnumerable<CommandBarControl>
    {

        /// <summary>
        /// Pooled factory: reuse a wrapper from WrapperPoolsManager through Initialize, or
        /// construct a new one.
        /// </summary>
        public static CommandBarControls CreateWrapper(Microsoft.Office.Core.CommandBarControls wrappedObject)
        {
            CommandBarControls newInstance = WrapperPoolsManager.GetWrapper(typeof(CommandBarControls)) as CommandBarControls;
            if (newInstance != null)
            {
                newInstance.Initialize(wrappedObject);
            }
            else
            {
                newInstance = new CommandBarControls(wrappedObject);
            }

            return newInstance;
        }

        private CommandBarControls(Microsoft.Office.Core.CommandBarControls wrappedObject) : base(wrappedObject)
        {
        }

        public CommandBarControls Clone()
        {
            // Passes the wrapped object through IncrementRuntimeCallableWrapperReferenceCount,
            // then wraps the result. The clone and the original therefore refer to the same COM
            // collection through different wrappers.
            return CommandBarControls.CreateWrapper((Microsoft.Office.Core.CommandBarControls)ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(this.WrappedObject));
        }

        public int Count
        {
            get { return this.WrappedObject.Count; }
        }

        public CommandBar Parent
        {
            // Builds a new CommandBar wrapper around the COM parent on each read.
            get { return CommandBar.CreateWrapper(this.WrappedObject.Parent); }
        }

        public CommandBarPopup GetCommandBarPopupItemByName(string name)
        {
            // The named item is cast with as, so a control that is not a popup reaches
            // CreateWrapper as null.
            return CommandBarPopup.CreateWrapper(this.WrappedObject[name] as Microsoft.Office.Core.CommandBarPopup);
        }

        #region IEnumerableComWrapper<CommandBarControl>
        public CommandBarControl this[int i]
        {
            // Adds one to convert to the COM index, so this[0] reads WrappedObject[1] and the last
            // valid i is Count - 1.
            get { return CommandBarControl.CreateWrapper(this.WrappedObject[i + 1]); }
        }
        #endregion

        public CommandBarControl this[string name]
        {
            get { return CommandBarControl.CreateWrapper(this.WrappedObject[name]); }
        }

        public void DeleteAllControlButtons()
        {
            // Walks from Count down to 1, so deleting a control never shifts a position that has
            // not been visited yet. Example: with buttons at positions 2 and 3, i=3 deletes one,
            // i=2 deletes the other, and i=1 keeps a non-button. A forward loop would skip the
            // control that follows each deletion.
            for (int i = this.WrappedObject.Count; i > 0; i--)
            {
                Microsoft.Office.Core.CommandBarControl ctrl = this.WrappedObject[i];
                // Only controls whose type is msoControlButton are deleted; popups, combo boxes
                // and other types stay.
                if (ctrl.Type == MsoControlType.msoControlButton)
                {
                    ctrl.Delete();
                    ctrl = null;
                }
            }
        }

        #region IEnumerable
        public IEnumerator<CommandBarControl> GetEnumerator()
        {
            return new ComWrapperEnumerator<CommandBarControl>(this);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion
    }

    #endregion
}
