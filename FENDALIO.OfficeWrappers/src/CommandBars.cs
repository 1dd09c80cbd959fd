/*
 * Wraps the application's collection of command bars and exposes lookup, Mso command queries and
 * OnUpdate notification. Both construction and the Initialize hook call Subscribe, so a fresh
 * wrapper and a reused wrapper both get their event hookup. Dispose calls UnSubscribe before the
 * base disposal. The private OnUpdate method relays to OnUpdateEvent. Most members cast the
 * wrapped object to _CommandBars. Lookups wrap a hit and return null on a miss.
 */
using Microsoft.Office.Core;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FENDALIO.ComWrappers;

namespace FENDALIO.OfficeWrappers
{
    /// <summary>
    /// Wrapper for the CommandBars object, exposes methods to add, remove and utilize the commandbars
    /// Also subscribes to and provides access to the OnUpdate Event handler for setting toolbar icon states.
    /// </summary>
    /// 
    #region CommandBars
    public partial class CommandBars : ComWrapper<Microsoft.Office.Core.CommandBars>, IEnumerableComWrapper<CommandBar>, IEnumerable<CommandBar>
    {
        //CommandBars::OnUpdate
        //This event occurs when the user selects a context-sensitive menu that includes a ComboBox control, such as the Control Toolbox 
        //toolbar in Microsoft Office Excel 2003, or when the state of a toolbar changes.
        public delegate void OnUpdateEventDelegate();

        /// <summary>
        /// Pooled factory: a recycled instance is rebound through Initialize(wrappedObject), and a
        /// new one is constructed otherwise.
        /// </summary>
        public static CommandBars CreateWrapper(Microsoft.Office.Core.CommandBars wrappedObject)
        {
            CommandBars newInstance = WrapperPoolsManager.GetWrapper(typeof(CommandBars)) as CommandBars;
            if (newInstance != null)
            {
                newInstance.Initialize(wrappedObject);
            }
            else
            {
                newInstance = new CommandBars(wrappedObject);
            }

            return newInstance;
        }

        /// <summary>
        /// Base setup runs first, then Subscribe, so an instance that is set up through this
        /// override has its event hookup restored.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            
            Subscribe();
        }

        private CommandBars(Microsoft.Office.Core.CommandBars wrappedObject) : base(wrappedObject)
        {
            Subscribe();
        }

        /// <summary>
        /// UnSubscribe runs before base.Dispose so that the event hookup is removed before the base
        /// disposal runs.
        /// </summary>
        public override void Dispose()
        {
            UnSubscribe();
            base.Dispose();
        }

        public event OnUpdateEventDelegate OnUpdateEvent;

        /// <summary>
        /// Raises OnUpdateEvent only when it has subscribers.
        /// </summary>
        private void OnUpdate()
        {
            if (OnUpdateEvent != null)
            {
                OnUpdateEvent();
            }
        }

        public int Count
        {
            get { return (this.WrappedObject as _CommandBars).Count; }
        }

        public int Creator
        {
            get { return (this.WrappedObject as _CommandBars).Creator; }
        }

        public CommandBar ActiveMenuBar
        {
            get { return CommandBar.CreateWrapper((this.WrappedObject as _CommandBars).ActiveMenuBar); }
        }
        public CommandBars Clone()
        {
            return CommandBars.CreateWrapper((Microsoft.Office.Core.CommandBars)ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(this.WrappedObject));
        }

        #region IEnumerableComWrapper<CommandBar>

        public CommandBar this[int i]
        {
            // Converts the zero-based i to the one-based COM index, so this[0] is COM item 1.
            get { return CommandBar.CreateWrapper((this.WrappedObject as _CommandBars)[i + 1]); }
        }
        #endregion

        public CommandBar this[string name]
        {
            get { return CommandBar.CreateWrapper((this.WrappedObject as _CommandBars)[name]); }
        }

        /// <summary>
        /// Scans positions 1 to Count and re-reads Count on every pass. Each bar that does not
        /// match is released with SafeComRelease before the next one is fetched. The matching bar
        /// is not released; it is handed to the new wrapper instead. Example: for a bar at position
        /// 3, bars 1 and 2 are released and bar 3 is wrapped. When nothing matches, every bar
        /// fetched has been released and the method returns null.
        /// </summary>
        public CommandBar FindCommandBarById(int id)
        {
            Microsoft.Office.Core.CommandBar commandBar = null;
            for (int i = 1; i <= (this.WrappedObject as _CommandBars).Count; i++)
            {
                commandBar = (this.WrappedObject as _CommandBars)[i];
                if (commandBar.Id == id)
                {
                    return CommandBar.CreateWrapper(commandBar);
                }
                ComWrapperHelperFunctions.SafeComRelease(commandBar);
            }

            return null;
        }

        public CommandBarControl FindControl(uint id)
        {
            // Only the id is supplied; type, tag and visibility are left as Type.Missing.
            Microsoft.Office.Core.CommandBarControl ctrl = (this.WrappedObject as _CommandBars).FindControl(Type.Missing, id, Type.Missing, Type.Missing);
            if (ctrl != null)
            {
                return CommandBarControl.CreateWrapper(ctrl);
            }

            return null;
        }

        public CommandBarComboBox FindComboBox(uint id)
        {
            // A hit that is not a combo box becomes null through the as cast, and that null goes
            // to CommandBarComboBox.CreateWrapper instead of producing a null return.
            Microsoft.Office.Core.CommandBarControl ctrl = (this.WrappedObject as _CommandBars).FindControl(Type.Missing, id, Type.Missing, Type.Missing);
            if (ctrl != null)
            {
                return CommandBarComboBox.CreateWrapper(ctrl as Microsoft.Office.Core.CommandBarComboBox);
            }

            return null;
        }

        public CommandBarControl FindControl(OfficeWrapperEnums.ControlType type, uint id)
        {
            Microsoft.Office.Core.CommandBarControl ctrl = (this.WrappedObject as _CommandBars).FindControl(type, id, Type.Missing, Type.Missing);
            if (ctrl != null)
            {
                return CommandBarControl.CreateWrapper(ctrl);
            }

            return null;
        }


        public CommandBarControl FindControl(OfficeWrapperEnums.ControlType type, string tag)
        {
            // Searches by control type and tag, with id and visibility left as Type.Missing.
            Microsoft.Office.Core.CommandBarControl ctrl = (this.WrappedObject as _CommandBars).FindControl(type, Type.Missing, tag, Type.Missing);
            if (ctrl != null)
            {
                return CommandBarControl.CreateWrapper(ctrl);
            }

            return null;
        }

        public bool GetVisibleMso(string idMso)
        {
            // Passes through to COM, so exceptions from COM reach the caller. GetEnabledMso below
            // is the only Mso member in this class that catches one.
            return (this.WrappedObject as _CommandBars).GetVisibleMso(idMso);
        }

        public void ExecuteMso(string idMso)
        {
            (this.WrappedObject as _CommandBars).ExecuteMso(idMso);
        }

        public string GetLabelMso(string idMso)
        {
            return (this.WrappedObject as _CommandBars).GetLabelMso(idMso);
        }

        public string GetScreentipMso(string idMso)
        {
            return (this.WrappedObject as _CommandBars).GetScreentipMso(idMso);
        }

        public string GetSupertipMso(string idMso)
        {
            return (this.WrappedObject as _CommandBars).GetSupertipMso(idMso);
        }

        /// <summary>
        /// Any ArgumentException from COM comes back as false. A rejected idMso therefore looks the
        /// same as a disabled one, and other exception types still propagate.
        /// </summary>
        public bool GetEnabledMso(string idMso)
        {
            try
            {
                return (this.WrappedObject as _CommandBars).GetEnabledMso(idMso);
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        #region IEnumerable

        public IEnumerator<CommandBar> GetEnumerator()
        {
            return new ComWrapperEnumerator<CommandBar>(this);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion
    }
    #endregion
}
