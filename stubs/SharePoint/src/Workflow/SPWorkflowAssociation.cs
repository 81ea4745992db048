// Stand-in for the SharePoint host (see SPContent.cs): a list's workflow associations.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Microsoft.SharePoint.Workflow
{
    public partial class SPWorkflowAssociation
    {
        public Guid Id { get; private set; }
        public Guid BaseId { get; private set; }
        public string Name { get; set; }
        public bool Enabled { get; set; }
        public bool AllowManual { get; set; }
        public bool AutoStartChange { get; set; }
        public bool AutoStartCreate { get; set; }
        public SPList ParentList { get; internal set; }

        /// <summary>
        /// This constructor is public in this stub; SharePoint's own SPWorkflowAssociation has none
        /// and is built through its static Create…Association methods.
        /// </summary>
        public SPWorkflowAssociation(Guid baseId, string name)
        {
            Id = Guid.NewGuid();
            BaseId = baseId;
            Name = name;
            Enabled = true;
        }
    }

    public partial class SPWorkflowAssociationCollection : IEnumerable
    {
        private readonly SPList list;
        private readonly List<SPWorkflowAssociation> associations = new List<SPWorkflowAssociation>();

        internal SPWorkflowAssociationCollection(SPList list)
        {
            this.list = list;
        }

        public int Count
        {
            get { return associations.Count; }
        }

        public SPWorkflowAssociation this[int index]
        {
            get { return associations[index]; }
        }

        public SPWorkflowAssociation this[Guid id]
        {
            get { return associations.Find(a => a.Id == id); }
        }

        /// <summary>
        /// The culture argument is ignored in this stub; names are compared case-insensitively
        /// under the current culture.
        /// </summary>
        public SPWorkflowAssociation GetAssociationByName(string name, CultureInfo culture)
        {
            return associations.Find(a => string.Equals(a.Name, name, StringComparison.CurrentCultureIgnoreCase));
        }

        public SPWorkflowAssociation GetAssociationByBaseID(Guid baseId)
        {
            return associations.Find(a => a.BaseId == baseId);
        }

        public SPWorkflowAssociation Add(SPWorkflowAssociation association)
        {
            association.ParentList = list;
            associations.Add(association);
            return association;
        }

        public void Remove(SPWorkflowAssociation association)
        {
            associations.Remove(association);
        }

        public void Remove(Guid id)
        {
            associations.RemoveAll(a => a.Id == id);
        }

        public IEnumerator GetEnumerator()
        {
            return associations.GetEnumerator();
        }
    }
}
