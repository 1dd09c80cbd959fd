/*
 * Dictionary of user groups keyed by GroupId, with a default-group lookup and add and update
 * methods that return false instead of acting when the key state is wrong.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    [Serializable]
    public class OfficeUserGroupCollection: SerializableDictionary<int, OfficeUserGroup>
    {
        public int DefaultGroupId { get; set; }

        public OfficeUserGroup DefaultGroup
        {
            get
            {
                // Empty gives null. An unknown DefaultGroupId falls back to the first entry in
                // enumeration order, so with DefaultGroupId 0 and keys 5 and 7 a stored group is
                // still returned.
                if (!this.Any())
                {
                    return null;
                }
                else if (!this.ContainsKey(this.DefaultGroupId))
                {
                    return this.First().Value;
                }
                else
                {
                    return this[this.DefaultGroupId];
                }
            }
        }

        public bool HasGroups
        {
            get
            {
                return this.Any();
            }
        }

        public bool UpdateUserGroup(OfficeUserGroup group)
        {
            if (!this.ContainsKey(group.GroupId))
            {
                return false;
            }

            // Copies name, admins and users onto the stored instance; its other properties stay as
            // they were and the passed object itself is not kept.
            this[group.GroupId].GroupName = group.GroupName;
            this[group.GroupId].GroupAdmins = group.GroupAdmins;
            this[group.GroupId].Users = group.Users;
            return true;
        }

        public bool SaveNewUserGroup(OfficeUserGroup group)
        {
            if (this.ContainsKey(group.GroupId))
            {
                return false;
            }

            this.Add(group.GroupId, group);
            return true;
        }

        public OfficeUserGroupCollection()
        {
        }

        public OfficeUserGroupCollection(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
