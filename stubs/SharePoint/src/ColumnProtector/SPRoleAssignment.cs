// Stand-in for the SharePoint host (see SPContent.cs): a web's and a list's role assignments and the rights
// check on them. Each assignment carries its permissions directly (in SharePoint they come from the
// bound role definitions); a user has the rights of the assignments made to them or to a group
// they belong to; the system account has every right.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.SharePoint
{
    [Flags]
    public enum SPBasePermissions : ulong
    {
        EmptyMask = 0,
        ViewListItems = 0x1,
        AddListItems = 0x2,
        EditListItems = 0x4,
        DeleteListItems = 0x8,
        ManageLists = 0x800,
        ManagePermissions = 0x2000000,
        FullMask = 0x7FFFFFFFFFFFFFFF
    }

    public enum SPBaseType
    {
        GenericList = 0,
        DocumentLibrary = 1
    }

    public partial interface ISecurableObject
    {
        SPRoleAssignmentCollection RoleAssignments { get; }
    }

    public partial class SPRoleAssignment
    {
        public SPPrincipal Member { get; private set; }
        internal SPBasePermissions Permissions { get; private set; }

        internal SPRoleAssignment(SPPrincipal member, SPBasePermissions permissions)
        {
            Member = member;
            Permissions = permissions;
        }
    }

    public partial class SPRoleAssignmentCollection : IEnumerable
    {
        private readonly List<SPRoleAssignment> assignments = new List<SPRoleAssignment>();

        internal void Add(SPRoleAssignment assignment)
        {
            assignments.Add(assignment);
        }

        /// <summary>The rights the assignments give the user with this login name.</summary>
        internal SPBasePermissions PermissionsOf(string loginName)
        {
            SPBasePermissions granted = SPBasePermissions.EmptyMask;
            foreach (SPRoleAssignment assignment in assignments)
            {
                SPGroup group = assignment.Member as SPGroup;
                if (group != null ? group.Users.Find(loginName) != null : string.Equals(assignment.Member.LoginName, loginName, StringComparison.OrdinalIgnoreCase))
                {
                    granted |= assignment.Permissions;
                }
            }
            return granted;
        }

        /// <summary>Whether the current user holds every right of the mask.</summary>
        internal bool Grant(SPBasePermissions permissionMask)
        {
            string login = SPContext.CurrentLoginName;
            if (string.Equals(login, SPContent.SystemAccount, StringComparison.OrdinalIgnoreCase)) return true;
            return (PermissionsOf(login) & permissionMask) == permissionMask;
        }

        public IEnumerator GetEnumerator()
        {
            return assignments.GetEnumerator();
        }
    }

    public partial class SPList : ISecurableObject
    {
        private SPRoleAssignmentCollection roleAssignments;

        public SPBaseType BaseType { get; set; }

        public SPRoleAssignmentCollection RoleAssignments
        {
            get { return roleAssignments ?? (roleAssignments = new SPRoleAssignmentCollection()); }
        }

        public bool DoesUserHavePermissions(SPBasePermissions permissionMask)
        {
            return RoleAssignments.Grant(permissionMask);
        }
    }

    public partial class SPWeb : ISecurableObject
    {
        private SPRoleAssignmentCollection roleAssignments;

        public SPRoleAssignmentCollection RoleAssignments
        {
            get { return roleAssignments ?? (roleAssignments = new SPRoleAssignmentCollection()); }
        }

        public bool DoesUserHavePermissions(SPBasePermissions permissionMask)
        {
            return RoleAssignments.Grant(permissionMask);
        }
    }

    public partial class SPGroup
    {
        public bool ContainsCurrentUser
        {
            get { return Users.Find(SPContext.CurrentLoginName) != null; }
        }
    }
}
