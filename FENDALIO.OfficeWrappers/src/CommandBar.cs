/*
 * Wraps a single Office command bar and passes most properties straight through to it. Each
 * FindControl variant fills the chosen criteria into the COM FindControl call, passes Type.Missing
 * for the rest, and returns a new wrapper on a hit or null on a miss. Two classifiers compare the
 * bar's Id against the static id constants. Child objects such as Controls are wrapped again on
 * every read, so callers receive separate wrapper instances each time.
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
    #region CommandBar
    public class CommandBar : ComWrapper<Microsoft.Office.Core.CommandBar>
    {
        //Reference https://msdn.microsoft.com/en-us/library/office/aa189579(v=office.10).aspx?f=255&MSPPError=-2147217396
        public static readonly int CELL_NORMAL_VIEW_ID = 424;
        /// <summary>
        /// These constants and CELL_NORMAL_VIEW_ID are the seven ids that isRightClickCommandBar
        /// tests. The four PAGE_BREAK ones are the whole set that IsPageBreakViewCommandBar tests.
        /// </summary>
        public static readonly int COLUMN_NORMAL_VIEW_ID = 426;
        public static readonly int ROW_NORMAL_VIEW_ID = 425;
        public static readonly int CELL_PAGE_BREAK_VIEW_ID = 427;
        public static readonly int COLUMN_PAGE_BREAK_VIEW_ID = 429;
        public static readonly int ROW_PAGE_BREAK_VIEW_ID = 428;
        public static readonly int XLM_CELL_PAGE_BREAK_VIEW_ID = 431;

        /// <summary>
        /// Uses the same pooled factory as every other wrapper: reuse an instance from
        /// WrapperPoolsManager through Initialize, or construct one.
        /// </summary>
        public static CommandBar CreateWrapper(Microsoft.Office.Core.CommandBar wrappedObject)
        {
            CommandBar newInstance = WrapperPoolsManager.GetWrapper(typeof(CommandBar)) as CommandBar;
            if (newInstance != null)
            {
                newInstance.Initialize(wrappedObject);
            }
            else
            {
                newInstance = new CommandBar(wrappedObject);
            }

            return newInstance;
        }

        private CommandBar(Microsoft.Office.Core.CommandBar wrappedObject) : base(wrappedObject)
        {
        }

        public string Name
        {
            get { return this.WrappedObject.Name; }
            set { this.WrappedObject.Name = value; }
        }

        public CommandBarControls Controls
        {
            // Each read calls CommandBarControls.CreateWrapper on whatever COM collection the bar
            // returns at that moment. Two reads therefore give two wrappers.
            get { return CommandBarControls.CreateWrapper(this.WrappedObject.Controls); }
        }

        public int Index
        {
            get { return this.WrappedObject.Index; }
        }

        public bool Visible
        {
            get { return this.WrappedObject.Visible; }
            set { this.WrappedObject.Visible = value; }
        }

        /// <summary>
        /// Both directions cast through the underlying integer. BarPosition must keep the same
        /// numeric values as MsoBarPosition, or a position maps silently to a different one instead
        /// of failing.
        /// </summary>
        public OfficeWrapperEnums.BarPosition Position
        {
            get { return (OfficeWrapperEnums.BarPosition)this.WrappedObject.Position; }
            set { this.WrappedObject.Position = (MsoBarPosition)value; }
        }

        public int Top
        {
            get { return this.WrappedObject.Top; }
            set { this.WrappedObject.Top = value; }
        }

        public int Left
        {
            get { return this.WrappedObject.Left; }
            set { this.WrappedObject.Left = value; }
        }

        public int RowIndex
        {
            get { return this.WrappedObject.RowIndex; }
            set { this.WrappedObject.RowIndex = value; }
        }

        public int Id
        {
            get { return this.WrappedObject.Id; }
        }

        public bool IsPageBreakViewCommandBar
        {
            get
            {
                // Id is read from COM once and then reused for all four comparisons.
                int id = this.WrappedObject.Id;
                return ((id == CELL_PAGE_BREAK_VIEW_ID) || (id == ROW_PAGE_BREAK_VIEW_ID) ||
                        (id == COLUMN_PAGE_BREAK_VIEW_ID) || (id == XLM_CELL_PAGE_BREAK_VIEW_ID));
            }

        }
        /// <summary>
        /// Only the tag argument is supplied, so the search matches by tag alone. A null from COM
        /// becomes a null return, not a wrapper around null.
        /// </summary>
        public CommandBarControl FindControl(string tag)
        {
            Microsoft.Office.Core.CommandBarControl control = this.WrappedObject.FindControl(Type.Missing, Type.Missing, tag, Type.Missing, Type.Missing);
            if (control != null)
            {
                return CommandBarControl.CreateWrapper(control);
            }

            return null;
        }

        /// <summary>
        /// Searches by control id only. A miss returns null.
        /// </summary>
        public CommandBarControl FindControl(int id)
        {
            Microsoft.Office.Core.CommandBarControl control = this.WrappedObject.FindControl(Type.Missing, id, Type.Missing, Type.Missing, Type.Missing);
            if (control != null)
            {
                return CommandBarControl.CreateWrapper(control);
            }

            return null;
        }

        /// <summary>
        /// Casts the wrapper enum to MsoControlType by value and forwards recursive as the last
        /// FindControl argument.
        /// </summary>
        public CommandBarControl FindControl(OfficeWrapperEnums.ControlType type, int id, bool recursive)
        {
            Microsoft.Office.Core.CommandBarControl control = this.WrappedObject.FindControl((MsoControlType)type, id, Type.Missing, Type.Missing, recursive);
            if (control != null)
            {
                return CommandBarControl.CreateWrapper(control);
            }

            return null;
        }

        /// <summary>
        /// Limits the search to popup controls, then casts the hit with as. If nothing is found, or
        /// the hit is not a CommandBarPopup, the method returns null.
        /// </summary>
        public CommandBarPopup FindPopupControl(string tag)        
        {
            Microsoft.Office.Core.CommandBarPopup popupControl = this.WrappedObject.FindControl(MsoControlType.msoControlPopup, Type.Missing, tag, Type.Missing, Type.Missing) as Microsoft.Office.Core.CommandBarPopup;
            if (popupControl != null)
            {
                return CommandBarPopup.CreateWrapper(popupControl);
            }

            return null;
        }

        public void Delete()
        {
            this.WrappedObject.Delete();
        }

        /// <summary>
        /// Returns true when Id equals any of the seven constants. The four page-break ids are part
        /// of this set, so any bar where IsPageBreakViewCommandBar is true also returns true here.
        /// </summary>
        public bool isRightClickCommandBar()
        {
            int id = this.WrappedObject.Id;
            return (id == CELL_NORMAL_VIEW_ID) ||
                (id == COLUMN_NORMAL_VIEW_ID) ||
                (id == ROW_NORMAL_VIEW_ID) ||
                (id == CELL_PAGE_BREAK_VIEW_ID) ||
                (id == COLUMN_PAGE_BREAK_VIEW_ID) ||
                (id == ROW_PAGE_BREAK_VIEW_ID) ||
                (id == XLM_CELL_PAGE_BREAK_VIEW_ID);

        }
    }

    #endregion
}
