/*
 * Serializable pairing of a user id with a user group's id and name.
 */
using System;

namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    [Serializable]
    public class OfficeUserToUserGroup
    {
        public int UserId { get; set; }
        public int UserGroupId { get; set; }
        public string UserGroupName { get; set; }
    }
}
