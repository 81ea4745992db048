namespace WBDesignerProto4
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using System.Windows.Controls.Primitives;
    using System.Collections.Generic;

    /// <summary>
    /// Collection of workflow parameters.
    /// </summary>
    public class WBWorkflowParameterMetaCollection : List<WBWorkflowParameterMeta>
    {
        // [ Properties ]----------------------------------------------------------------
        /// <summary>
        /// Alias to search workflow parameter by GUID.
        /// </summary>
        /// <param name="guid">
        /// GUID to search.
        /// </param>
        /// <returns>
        /// Workflow parameter meta.
        /// </returns>
        public WBWorkflowParameterMeta this[Guid guid]
        {
            // Linear scan in list order, so with duplicate GUIDs the first matching parameter is
            // returned.
            get
            {
                for (int ind = 0; ind < this.Count; ind++)
                    {
                        if (this[ind].GUID.Equals(guid))
                        {
                            return this[ind];
                        }
                    }
                    // No parameter has the GUID. Unlike the int indexer, this returns null instead
                    // of throwing, so callers must check.
                    return null;
            }
        }

        // [ Methods ]-------------------------------------------------------------------
        /// <summary>
        /// Create a clone of this instance.
        /// </summary>
        /// <returns>
        /// Collection with workflow parameters.
        /// </returns>
        public WBWorkflowParameterMetaCollection Clone()
        {
            // Initialize resulting collection.
            WBWorkflowParameterMetaCollection col = new WBWorkflowParameterMetaCollection();
            
            // Process each data item.
            foreach (WBWorkflowParameterMeta item in this)
            {
                // The result is a separate list, so adding or removing items there does not change
                // this collection.
                col.Add(item.Clone());
            }
            return col;
        }

        /// <summary>
        /// Get XAML string representing collection of workflow parameters.
        /// </summary>
        /// <param name="envelopeInRootElement">
        /// Whether to envelope collection in root element.
        /// </param>
        /// <returns>
        /// XAML string.
        /// </returns>
        public string GetXAML(bool envelopeInRootElement)
        {
            // An empty collection gives an empty string without the envelope, and only the opening
            // and closing tags with it.
            string xaml = "";
            if (envelopeInRootElement)
            {
                // The element name is WBWorkflowParameterCollection, not this class's name. The
                // closing tag below must use the same name.
                xaml = "<WBDesignerProto4:WBWorkflowParameterCollection>";
            }
            foreach (WBWorkflowParameterMeta item in this)
            {
                // Items are written in list order, so the markup keeps the collection's order.
                xaml += item.GetXAML();
            }
            if (envelopeInRootElement)
            {
                xaml += "</WBDesignerProto4:WBWorkflowParameterCollection>";
            }
            return xaml;
        }
    }
}
