// Stand-in for the SharePoint host (see SPContent.cs): the content web service and its web.config
// modifications. Update() keeps the collection as it is then (SharePoint stores it in its
// configuration database); ApplyWebConfigModifications() brings the web.config file up to that
// kept collection: it removes the nodes of modifications applied before and kept no longer, and
// adds each kept EnsureChildNode modification's node where its Name finds nothing under its Path.
// SharePoint writes every web application's web.config; here it is the one file WebConfigFile names.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;

namespace Microsoft.SharePoint.Administration
{
    public partial class SPWebService
    {
        private static readonly SPWebService contentService = new SPWebService();

        private List<SPWebConfigModification> kept = new List<SPWebConfigModification>();
        private List<SPWebConfigModification> applied = new List<SPWebConfigModification>();

        public static SPWebService ContentService
        {
            get { return contentService; }
        }

        public Collection<SPWebConfigModification> WebConfigModifications { get; } = new Collection<SPWebConfigModification>();

        /// <summary>Stand-in only: the web.config file that ApplyWebConfigModifications changes.</summary>
        public string WebConfigFile { get; set; }

        public void Update()
        {
            kept = new List<SPWebConfigModification>(WebConfigModifications);
        }

        public void ApplyWebConfigModifications()
        {
            if (string.IsNullOrEmpty(WebConfigFile))
            {
                throw new InvalidOperationException("SPWebService.WebConfigFile names no web.config file.");
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(WebConfigFile);
            foreach (SPWebConfigModification modification in applied)
            {
                if (kept.Contains(modification)) continue;
                foreach (XmlNode node in doc.SelectNodes(modification.Path + "/" + modification.Name))
                {
                    node.ParentNode.RemoveChild(node);
                }
            }
            foreach (SPWebConfigModification modification in kept)
            {
                XmlNode parent = doc.SelectSingleNode(modification.Path);
                if (parent == null)
                {
                    throw new SPException("The node " + modification.Path + " of " + modification.Name + " was not found in " + WebConfigFile + ".");
                }
                if (parent.SelectSingleNode(modification.Name) != null) continue;
                XmlDocumentFragment fragment = doc.CreateDocumentFragment();
                fragment.InnerXml = modification.Value;
                parent.AppendChild(fragment);
            }
            doc.Save(WebConfigFile);
            applied = kept;
        }
    }

    /// <summary>One change to web.config; two with the same values are equal.</summary>
    public partial class SPWebConfigModification
    {
        public enum SPWebConfigModificationType
        {
            EnsureChildNode
        }

        public string Path { get; set; }
        public string Name { get; set; }
        public uint Sequence { get; set; }
        public string Owner { get; set; }
        public SPWebConfigModificationType Type { get; set; }
        public string Value { get; set; }

        public override bool Equals(object obj)
        {
            SPWebConfigModification other = obj as SPWebConfigModification;
            return other != null && other.Path == Path && other.Name == Name && other.Sequence == Sequence
                && other.Owner == Owner && other.Type == Type && other.Value == Value;
        }

        public override int GetHashCode()
        {
            return (Path + "/" + Name).GetHashCode();
        }
    }
}
