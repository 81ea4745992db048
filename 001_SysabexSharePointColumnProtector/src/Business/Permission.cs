/*
 * Permission holds a member list of RoleAssignment entries, and each entry stores a single name.
 * Users are stored by their login name and groups by their group name. The lists are built from
 * SharePoint role assignments or from a comma-separated string. Exist decides whether a user is
 * covered by a list. It accepts the system account, a direct login match, a named site group that
 * contains the current user, or a role reported by HttpContext.
 */
using System.Web;
using System.Xml.Serialization;
using Microsoft.SharePoint;
using System.Collections.Generic;
namespace Sysabex.SharePointColumnProtector.Business
{
    public class Permission
    {
        private RoleAssignment[] members;
        [XmlArray("Members"), XmlArrayItem("Member")]
        public RoleAssignment[] Members
        {
            get { return members; }
            set { members = value; }
        }

        public Permission()
        {
        }

        public Permission(RoleAssignment[] members)
            : this()
        {
            this.Members = members;
        }

        public Permission(SPRoleAssignmentCollection spRoleAssignmentCollection)
            : this()
        {                         
                // One member is added per role assignment, in collection order.
                List<RoleAssignment> spMembers = new List<RoleAssignment>();
                foreach (SPRoleAssignment roleAssignment in spRoleAssignmentCollection)
                {
                    spMembers.Add(new RoleAssignment(roleAssignment));
                }
                this.Members = spMembers.ToArray();
        }
    }

    public class RoleAssignment
    {
        string _LoginName;
        [XmlAttribute]
        public string LoginName
        {
            get { return _LoginName; }
            set { _LoginName = value; }
        }

        public RoleAssignment()
        {
        }

        public RoleAssignment(SPRoleAssignment spRoleAssignment)
            : this(spRoleAssignment.Member)
        {
        }

        /// <summary>
        /// Any principal that is not an SPGroup is cast to SPUser, so Members mixes group names and
        /// user logins. Exist therefore tests each entry both ways.
        /// </summary>
        public RoleAssignment(SPPrincipal member)
            : this()
        {
            if (member is SPGroup)
            {
                this.LoginName = member.Name;
            }
            else
            {
                this.LoginName = ((SPUser)member).LoginName;
            }
        }

        public RoleAssignment(string loginName)
            : this()
        {
            LoginName = loginName;
        }

        public static RoleAssignment[] GetArray(string commaSeparatedMembers, SPList list)
        {
            // For example, "a,,b" yields the members "a" and "b". An empty string or ",," returns
            // null rather than an empty array. Entries are not trimmed, so " b" keeps its leading
            // space.
            string[] commaSeparatedMembersArray = commaSeparatedMembers.Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
            if (commaSeparatedMembersArray.Length < 1)
                return null;
            List<RoleAssignment> roleAssignment = new List<RoleAssignment>();
            foreach (string member in commaSeparatedMembersArray)
            {
                roleAssignment.Add(new RoleAssignment(member));
            }
            return roleAssignment.ToArray();
        }
        /// <summary>
        /// The group name comparison ignores case. ContainsCurrentUser tests the request's current
        /// user, not the user passed to Exist.
        /// </summary>
        private static bool IsMemberOfSPGroup(SPGroupCollection spGroups, RoleAssignment roleAssignment)
        {
            foreach (SPGroup group in spGroups)
            {
                if (string.Compare(group.Name, roleAssignment.LoginName, true) == 0 && group.ContainsCurrentUser)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A null permission or a null Members list returns false. This is how an unset Edit,
        /// Display or Deny counts as "no match".
        /// </summary>
        public static bool Exist(Permission permission, SPUser user, SPGroupCollection spGroupCollection)
        {
            if (permission == null || permission.Members == null)
            {
                return false;
            }
            // System Account always has full access
            if (user.LoginName == @"SHAREPOINT\system")
            {
                return true;
            }
            foreach (RoleAssignment member in permission.Members)
            {
                // return true, if user has access directly
                if (string.Compare(member.LoginName, user.LoginName, true) == 0)
                {
                    return true;
                }
                // return true, if user is member of group that has access
                else if (IsMemberOfSPGroup(spGroupCollection, member))
                {
                    return true;
                }
                else if (HttpContext.Current.User.IsInRole(member.LoginName))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
