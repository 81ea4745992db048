/*
 * Keeps lookup references: each WBLookupMeta pairs a GUID with a display name, path and types, and
 * may be linked to a link control and a host text box. The collection finds lookups by GUID and
 * serialises them all inside one WBLookupCollection element. Deleting a lookup removes it both
 * from its host text box and from the collection reached through WBWorkflowManager.
 */
using System;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;

namespace WBDesignerProto4
{
    public class WBLookupMetaCollection : List<WBLookupMeta>
    {
        /// <summary>
        /// Scans in order and returns the first match. It returns null for an empty list or an
        /// unknown GUID; if GUIDs repeat, later entries are never reached.
        /// </summary>
        public WBLookupMeta FindLookup(Guid lookupGuid)
        {
            foreach (WBLookupMeta lookup in this)
            {
                if (lookup.GUID == lookupGuid)
                {
                    return lookup;
                }
            }
            return null;
        }
        /// <summary>
        /// An empty collection still yields the opening and closing tags with nothing between them.
        /// </summary>
        public string GetXAML()
        {
            string xaml = "";
            xaml += "<WBDesignerProto4:WBLookupCollection>";
            foreach (WBLookupMeta lookup in this)
            {
                xaml += lookup.GetXAML();
            }
            xaml += "</WBDesignerProto4:WBLookupCollection>";
            return xaml;
        }
    }
    public class WBLookupMeta : WBMetaBaseObject
    {
        public string DisplayName { get; set; }
        public string Path { get; set; }
        public WBLookupType Type { get; set; }
        public WBLookupReadOnlyTextBox HostTextBox;
        public WBLookupControl LookupControl { get; set; }
        public WBActivityEntitySelectorMetaDescription EntityMeta { get; set; }
        public WBActivityParameterEditForm ActivityParameterEditForm { get; set; }
        public WBActivityParameterDataType DataType { get; set; }
        public WBValueType ValueType { get; set; }
        public Boolean IsNewlyCreated = true;

        public Boolean IsReady;
        public WBLookupMeta()
        {
            GUID = Guid.NewGuid();
            Path = "";
        }
        public WBLookupMeta(WBLookup baseLookup)
        {
            // Keeps the saved GUID rather than making a new one, so the identity written by
            // GetXAML and GetAsString carries over from save to load.
            GUID = WBHelper.CreateGuidFromString(baseLookup.GUID);
            DisplayName = baseLookup.DisplayName;
            Path = baseLookup.Path;
            Type = (WBLookupType)WBHelper.TypeFromString(baseLookup.Type, true, typeof(WBLookupType));
            ValueType = (WBValueType)WBHelper.TypeFromString(baseLookup.ValueType, true, typeof(WBValueType));
        }
        /// <summary>
        /// DisplayName raises no change notification, so call this after changing it. Without a
        /// LookupControl it does nothing.
        /// </summary>
        public void UpdateControl()
        {
            if (LookupControl != null)
            {
                LookupControl.LookupLink.Content = DisplayName;
            }
        }
        public string GetAsString()
        {
            string returnString = "";
            // The GUID is concatenated in its default hyphenated form, so GUID
            // 1b4e28ba-2fa1-11d2-883f-0016d3cca427 appears as-is between the prefix and the
            // closing bracket.
            returnString = "[€L:" + GUID + "]";
            return returnString;
        }
       
 
        /// <summary>
        /// DisplayName is written escaped; Path is held encoded already, so it is written as stored.
        /// </summary>
        public string GetXAML()
        {
            string xaml = "";
            xaml += "<WBDesignerProto4:WBLookup";
            xaml += " GUID=\"" + this.GUID.ToString() + "\"";
            xaml += " DisplayName=\"" + System.Windows.Browser.HttpUtility.HtmlEncode(this.DisplayName) + "\"";
            xaml += " Path=\"" + this.Path + "\"";
            xaml += " Type=\"" + this.Type.ToString() + "\"";
            xaml += " ValueType=\"" + this.ValueType.ToString() + "\"";
            xaml += " />";
            return xaml;
        }
        /// <summary>
        /// Does nothing unless the lookup sits in a host text box. The entry is found by GUID first
        /// because the stored object need not be this instance.
        /// </summary>
        public void DeleteLookup()
        {
            if (this.HostTextBox != null)
            {
                this.HostTextBox.DeleteLookup(this.GUID);
                WBLookupMeta enumeratedMeta = WBWorkflowManager.LookupMetaCollection.FindLookup(this.GUID);
                if (enumeratedMeta != null)
                {
                    WBWorkflowManager.LookupMetaCollection.Remove(enumeratedMeta);
                }
            }
        }
    }
}
