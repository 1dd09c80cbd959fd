/*
 * Holds one audit entry for a user group's settings page, with each data property tagged with a
 * column name by ColumnAttribute, plus two text forms for display.
 */
using System;
using FENDALIO.Utilities.Data;

namespace FENDALIO.Settings
{
    [Serializable]
    public class UserGroupAuditHistory
    {
        #region properties
        [ColumnAttribute("auditTypeId")]
        public int AuditTypeId { get; set; }

        [ColumnAttribute("auditText")]
        public string AuditText { get; set; }

        [ColumnAttribute("settingPageName")]
        public string SettingPageName { get; set; }

        [ColumnAttribute("isPublish")]
        public int IsPublish { get; set; }

        [ColumnAttribute("auditDatetime")]
        public DateTime? AuditDateTime { get; set; }

        [ColumnAttribute("userFullName")]
        public string UserFullName { get; set; }

        public string IsPublishString
        {
            get
            {
                // An IsPublish of 0 shows as "Save", and any other value shows as "Publish".
                return IsPublish == 0 ? "Save" : "Publish";
            }
        }

        /// <summary>
        /// Needs AuditDateTime to hold a value, because reading .Value on null throws; gives a
        /// 12-hour time with AM/PM and the month abbreviated in the current culture.
        /// </summary>
        public string AuditDateTimeFormated
        {
            get
            {
                return AuditDateTime.Value.ToString("MMM-dd-yyyy hh:mm tt");
            }
        }
        #endregion
    }
}
