/*
 * Describes one user: the identity fields, the group memberships in UserGroups and a Selected
 * flag. GroupString joins the membership names for display, ToString gives the full name, and
 * CompareTo only tells whether two users match on id, name and email.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    [Serializable]
    public class OfficeUser : IComparable<OfficeUser>
    {
        public OfficeUser()
        {
        }

        public OfficeUser(int userId, string fullName, string emailAddress)
        {
            this.UserId = userId;
            this.FullName = fullName;
            this.EmailAddress = emailAddress;
        }

        public OfficeUser(int userId, string fullName, string emailAddress, string userName)
        {
            this.UserId = userId;
            this.FullName = fullName;
            this.EmailAddress = emailAddress;
            this.UserName = userName;
        }

        public int UserId { get; set; }
        public int PersonId { get; set; }
        public string FullName { get; set; }
        public string EmailAddress { get; set; }
        public string UserName { get; set; }

        /// <summary>
        /// Starts as an empty list. GroupString enumerates it, so it must not be replaced with
        /// null.
        /// </summary>
        private List<OfficeUserToUserGroup> userGroups = new List<OfficeUserToUserGroup>();

        public List<OfficeUserToUserGroup> UserGroups
        {
            get { return userGroups; }
            set { userGroups = value; }
        }

        public string GroupString
        {
            get
            {
                // Each name is followed by "; ", including the last one. Groups Sales and Ops give
                // "Sales; Ops; ", and no groups gives "".
                StringBuilder sb = new StringBuilder();
                foreach (OfficeUserToUserGroup group in UserGroups)
                {
                    sb.Append(group.UserGroupName).Append("; ");
                }
                return sb.ToString();
            }
        }

        public bool Selected { get; set; }

        public override string ToString() { return this.FullName; }

        public int CompareTo(OfficeUser other)
        {
            // Returns 0 only when UserId, FullName and EmailAddress all match, using
            // culture-sensitive string comparison. Any difference gives -1, never 1, so this works
            // as an equality test rather than an ordering. PersonId, UserName and groups are
            // ignored. A null other throws, and a null FullName or EmailAddress on this instance
            // throws once that field is reached.
            if (UserId.CompareTo(other.UserId) == 0
                && FullName.CompareTo(other.FullName) == 0
                && EmailAddress.CompareTo(other.EmailAddress) == 0)
            {
                return 0;
            }
            return -1;
        }
    }
}
