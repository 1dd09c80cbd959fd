/*
 * Extends the control wrapper for combo boxes. Each member casts the base-typed wrapped object to
 * _CommandBarComboBox and calls it directly. CoreCommandBarComboBox_Change is the handler for the
 * COM Change event; it re-raises CommandBarComboBox_ChangeEvent with this wrapper as the argument.
 */
using Microsoft.Office.Core;
using FENDALIO.ComWrappers;

namespace FENDALIO.OfficeWrappers
{
    /// <summary>
    /// 'Here is a wrapper with a simple set of functions
    /// </summary>
    /// 
    #region CommandBarComboBox
    public partial class CommandBarComboBox : CommandBarControl
    {
        //CommandBarComboBox::Change
        /// <summary>
        ///  When the user selects or enters a value in a combo box control
        /// </summary>
        /// <param name="ctrl"></param>
        public delegate void CommandBarComboBoxChangekEventDelegate(CommandBarComboBox ctrl);

        /// <summary>
        /// Pooled factory: reuse an instance from WrapperPoolsManager through Initialize, or
        /// construct a new one.
        /// </summary>
        public static CommandBarComboBox CreateWrapper(Microsoft.Office.Core.CommandBarComboBox wrappedObject)
        {
            CommandBarComboBox newInstance = WrapperPoolsManager.GetWrapper(typeof(CommandBarComboBox)) as CommandBarComboBox;
            if (newInstance != null)
            {
                newInstance.Initialize(wrappedObject);
            }
            else
            {
                newInstance = new CommandBarComboBox(wrappedObject);
            }

            return newInstance;
        }

        public int ListCount
        {
            // If the wrapped control is not a combo box, the as cast yields null and every member
            // in this class throws NullReferenceException.
            get { return (this.WrappedObject as _CommandBarComboBox).ListCount; }
        }

        public int ListIndex 
        {
            get { return (this.WrappedObject as _CommandBarComboBox).ListIndex; }
            set { (this.WrappedObject as _CommandBarComboBox).ListIndex = value;  }
        }

        /// <summary>
        /// Converts between ComboStyle and MsoComboStyle by integer value, so the two enums must
        /// keep matching numbers.
        /// </summary>
        public OfficeWrapperEnums.ComboStyle Style 
        {
            get { return (OfficeWrapperEnums.ComboStyle)(this.WrappedObject as _CommandBarComboBox).Style; }
            set { (this.WrappedObject as _CommandBarComboBox).Style = (MsoComboStyle)value; }
        }
 
        public string Text
        {
            get { return (this.WrappedObject as _CommandBarComboBox).Text; }
        }

        /// <summary>
        /// index is passed to COM unchanged. This wrapper does not shift it from zero-based to
        /// one-based the way the collection indexers elsewhere do.
        /// </summary>
        public void AddItem(string str, int index)
        {
            (this.WrappedObject as _CommandBarComboBox).AddItem(str, index);
        }

        public void Clear()
        {
            (this.WrappedObject as _CommandBarComboBox).Clear();
        }

        public string GetList(int index)
        {
            // Reads the indexed List property through its generated get_List accessor. index is
            // not adjusted, so GetList(1) asks COM for item 1, while a wrapper indexer this[1]
            // would ask COM for item 2.
            return (this.WrappedObject as _CommandBarComboBox).get_List(index);
        }

        public event CommandBarComboBoxChangekEventDelegate CommandBarComboBox_ChangeEvent; //CommandBarComboBox::Change

        /// <summary>
        /// Ignores the COM ctrl argument and raises the wrapper event only when it has subscribers.
        /// </summary>
        public void CoreCommandBarComboBox_Change(Microsoft.Office.Core.CommandBarComboBox ctrl)
        {
            if (CommandBarComboBox_ChangeEvent != null)
            {
                CommandBarComboBox_ChangeEvent(this);
            }
        }
    }
    #endregion
}
