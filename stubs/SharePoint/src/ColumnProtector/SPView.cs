// Stand-in for the SharePoint host (see SPContent.cs): a list's views and their fields.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.SharePoint
{
    public partial class SPView
    {
        public Guid ID { get; private set; }
        public string Title { get; set; }
        /// <summary>HTML, GRID, CALENDAR, ...</summary>
        public string Type { get; private set; }
        public SPViewFieldCollection ViewFields { get; private set; }

        internal SPView(Guid id, string title, string type, IEnumerable<string> fields)
        {
            ID = id;
            Title = title;
            Type = type;
            ViewFields = new SPViewFieldCollection(fields);
        }
    }

    /// <summary>The internal names of a view's fields.</summary>
    public partial class SPViewFieldCollection : IEnumerable
    {
        private readonly List<string> names;

        internal SPViewFieldCollection(IEnumerable<string> names)
        {
            this.names = new List<string>(names);
        }

        public IEnumerator GetEnumerator()
        {
            return names.GetEnumerator();
        }
    }

    public partial class SPViewCollection : IEnumerable
    {
        private readonly List<SPView> views = new List<SPView>();

        internal void Add(SPView view)
        {
            views.Add(view);
        }

        public SPView this[int index]
        {
            get { return views[index]; }
        }

        public SPView this[Guid id]
        {
            get
            {
                SPView view = views.Find(v => v.ID == id);
                if (view == null) throw new ArgumentException("The view " + id + " does not exist.");
                return view;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return views.GetEnumerator();
        }
    }

    public partial class SPList
    {
        private SPViewCollection views;

        public SPViewCollection Views
        {
            get { return views ?? (views = new SPViewCollection()); }
        }
    }
}
