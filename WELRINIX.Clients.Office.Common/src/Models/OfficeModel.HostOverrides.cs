namespace WELRINIX.Clients.Office.Common.Models
{
    using WELRINIX.Clients.Office.Common.Models.Controls;

    /// <summary>
    /// The members of OfficeModel that each host fills in: audit selections and hidden context
    /// menu conditions need a host with cells, the auto-backup import needs the host's tools.
    /// </summary>
    public abstract partial class OfficeModel
    {
        /// <summary>
        /// Takes the selection queued for an audit window; a host without cells has none.
        /// </summary>
        public virtual string GetAuditDataSelection(string hostId = null, bool closingWindow = false)
        {
            return null;
        }

        /// <summary>
        /// Queues the current selection for the given audit window and returns its address; a
        /// host without cells has none.
        /// </summary>
        public virtual string SetAuditDataSelection(string hostId)
        {
            return string.Empty;
        }

        /// <summary>
        /// Whether the named context menu control shows; without a host condition, as the control
        /// is set.
        /// </summary>
        public virtual bool EvaluateHiddenControlCondition(string name)
        {
            ControlModel control;
            return this.controls.TryGetValue(name, out control) && control.Visible;
        }

        protected abstract void InvokeImportLatestAutobackupSettingsFromServer();
    }
}
