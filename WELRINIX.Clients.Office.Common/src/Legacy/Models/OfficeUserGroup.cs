/*
 * Describes a user group: its id and name, the admin links in GroupAdmins and the views derived
 * from them, member user ids, and publish and save times kept as tick counts. The DateTime
 * properties are XmlIgnore wrappers over the tick properties, so XML carries only the numbers.
 * CompareTo matches groups by id, name and set of administrators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    [Serializable]
    public class OfficeUserGroup : IComparable<OfficeUserGroup>
    {
        public OfficeUserGroup() { }

        public int GroupId { get; set; }
        public string GroupName { get; set; }

        private List<OfficeUserGroupToAdmin> groupAdmins = new List<OfficeUserGroupToAdmin>();

        public List<OfficeUserGroupToAdmin> GroupAdmins
        {
            get { return groupAdmins; }
            set { groupAdmins = value; }
        }

        public IList<int> AdministratorIds
        {
            get
            {
                // Built again from GroupAdmins on each read, so adding to the returned list does
                // not change the group.
                return GroupAdmins.Select(ga => ga.UserId).ToList();
            }
        }

        [XmlIgnore]
        public DateTime LastPublishDate
        {
            get
            {
                // new DateTime(ticks) produces a value with unspecified kind, so whether a value
                // was UTC or local is not kept. Zero ticks, the unset state, gives
                // DateTime.MinValue.
                return new DateTime(this.LastPublishDateTicks);
            }

            set
            {
                this.LastPublishDateTicks = value.Ticks;
            }

        }

        /// <summary>
        /// Returns the last user save date
        /// </summary>
        [XmlIgnore]
        public DateTime LastUserSaveDate
        {
            get
            {
                return new DateTime(this.LastUserSaveDateTicks);
            }

            set
            {
                this.LastUserSaveDateTicks = value.Ticks;
            }

        }


        /// <summary>
        /// The serialized form of LastPublishDate: the XML holds this tick count, not a date.
        /// </summary>
        public long LastPublishDateTicks { get; set; }

        /// <summary>
        /// Returns the last user save date for this group
        /// </summary>
        public long LastUserSaveDateTicks
        {
            get;
            set;
        }


        /// <summary>
        /// Returns the last publish on user level overriding company for this group.
        /// </summary>
        [XmlIgnore]
        public DateTime LastPublishDateUserCompany
        {
            get
            {
                return new DateTime(this.LastPublishDateTicksUserCompany);
            }
            set
            {
                this.LastPublishDateTicksUserCompany = value.Ticks;
            }
        }

        public long LastPublishDateTicksUserCompany { get; set; }
        public bool LastPublishForceQuickLinks { get; set; }
        public bool LastPublishForceQuickKeys { get; set; }


        public IList<OfficeUser> Administrators
        {
            get
            {
                // Projects each admin link into a new OfficeUser on every read, copying id, name,
                // email and user name. Edits to these objects are not written back to groupAdmins.
                return groupAdmins.Select(ga => new OfficeUser
                {
                    UserId = ga.UserId,
                    FullName = ga.FullName,
                    EmailAddress = ga.Email,
                    UserName = ga.UserName
                })
                    .ToList();
            }

        }

        /// <summary>
        /// Has no initializer, so it is null until assigned.
        /// </summary>
        public List<int> Users { get; set; }

        public bool LastPublishHasQuickKeys { get; set; }
        public bool LastPublishHasQuickLinks { get; set; }

        public override string ToString() { return GroupName; }

        public int CompareTo(OfficeUserGroup other)
        {
            // Equal only when ids and names match, every administrator has a match in the other
            // group, and the reverse holds, using OfficeUser.CompareTo. Counts are not compared,
            // so admins [A, A] and [A] count as equal. Administrators is rebuilt on each access
            // inside the lambdas. Any mismatch gives -1, never 1.
            if (GroupId.CompareTo(other.GroupId) == 0
                && GroupName.CompareTo(other.GroupName) == 0
                && Administrators.All(admin => other.Administrators.Any(otherAdmin => (otherAdmin.CompareTo(admin) == 0)))
                && other.Administrators.All(otherAdmin => Administrators.Any(admin => otherAdmin.CompareTo(admin) == 0)))
            {
                return 0;
            }
            return -1;
        }
    }
}
