using System;

namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    /// <summary>
    /// An administrator of a user group, as the settings service lists it.
    /// </summary>
    [Serializable]
    public class OfficeUserGroupToAdmin
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
    }
}
