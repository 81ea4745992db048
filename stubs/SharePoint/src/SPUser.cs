// Stand-in for the SharePoint host (see SPContent.cs): users and groups.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.SharePoint
{
    public abstract partial class SPPrincipal
    {
        public int ID { get; protected set; }
        public string Name { get; protected set; }
        public abstract string LoginName { get; }
    }

    public partial class SPUser : SPPrincipal
    {
        private readonly SPSite site;
        private readonly string loginName;

        public string Email { get; private set; }

        internal SPUser(int id, string loginName, string name, string email, SPSite site)
        {
            ID = id;
            this.loginName = loginName;
            Name = name;
            Email = email;
            this.site = site;
        }

        public override string LoginName
        {
            get { return loginName; }
        }

        /// <summary>The site's groups this user is a member of.</summary>
        public SPGroupCollection Groups
        {
            get
            {
                SPGroupCollection groups = new SPGroupCollection();
                foreach (SPGroup group in site.Groups)
                {
                    if (group.Users.Find(loginName) != null) groups.Add(group);
                }
                return groups;
            }
        }
    }

    public partial class SPGroup : SPPrincipal
    {
        public SPUserCollection Users { get; private set; }

        internal SPGroup(int id, string name)
        {
            ID = id;
            Name = name;
            Users = new SPUserCollection();
        }

        public override string LoginName
        {
            get { return Name; }
        }
    }

    public partial class SPUserCollection : IEnumerable
    {
        private readonly List<SPUser> users = new List<SPUser>();

        internal void Add(SPUser user)
        {
            users.Add(user);
        }

        public int Count
        {
            get { return users.Count; }
        }

        public SPUser this[int index]
        {
            get { return users[index]; }
        }

        public SPUser this[string loginName]
        {
            get
            {
                SPUser user = Find(loginName);
                if (user == null) throw new SPException("The user " + loginName + " does not exist.");
                return user;
            }
        }

        public SPUser GetByID(int id)
        {
            SPUser user = users.Find(u => u.ID == id);
            if (user == null) throw new SPException("The user " + id + " does not exist.");
            return user;
        }

        internal SPUser Find(string loginName)
        {
            return users.Find(u => string.Equals(u.LoginName, loginName, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerator GetEnumerator()
        {
            return users.GetEnumerator();
        }
    }

    public partial class SPGroupCollection : IEnumerable
    {
        private readonly List<SPGroup> groups = new List<SPGroup>();

        internal void Add(SPGroup group)
        {
            groups.Add(group);
        }

        public int Count
        {
            get { return groups.Count; }
        }

        public SPGroup this[int index]
        {
            get { return groups[index]; }
        }

        public SPGroup this[string name]
        {
            get
            {
                SPGroup group = groups.Find(g => string.Equals(g.Name, name, StringComparison.OrdinalIgnoreCase));
                if (group == null) throw new SPException("The group " + name + " does not exist.");
                return group;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return groups.GetEnumerator();
        }
    }
}
