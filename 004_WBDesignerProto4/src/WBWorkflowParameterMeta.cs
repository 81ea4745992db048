/*
 * Metadata for one workflow parameter: its name, description and value type, plus an optional
 * associated action. It can be built from a WBWorkflowParameter by parsing the GUID and type and
 * decoding newline markers, and it can optionally be registered in the shared workflow parameter
 * collection. GetXAML writes a standalone WBWorkflowParameter element, or, when an action is
 * associated, a WBActionWorkflowParameter element that links the parameter GUID to the action
 * GUID.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public class WBWorkflowParameterMeta : WBMetaBaseObject
    {
        public string ParameterName { get; set; }

        public string ParameterDescription { get; set; }

        public WBValueType Type { get; set; }

        public WBActionMeta AssociatedActionMeta { get; set; }

        public WBWorkflowParameterMeta()
        { 
        }
        
        public WBWorkflowParameterMeta(WBWorkflowParameter baseParameter, bool addToCollection)
        {
            this.GUID = WBHelper.CreateGuidFromString(baseParameter.GUID);
            // Newline markers are decoded here and re-encoded in GetXAML, so the two helpers must
            // stay consistent for the text to round-trip.
            this.ParameterName = WBHelper.DecodeNewLineChar(baseParameter.ParameterName);
            this.ParameterDescription = WBHelper.DecodeNewLineChar(baseParameter.ParameterDescription);
            this.Type = (WBValueType)WBHelper.TypeFromString(baseParameter.Type, true, typeof(WBValueType));

            // When addToCollection is false, the instance is not added to
            // WBObjectManager.wbWorkflowParameterMetaCollection, so code that searches that
            // collection will not find it.
            if (addToCollection)
            {
                WBObjectManager.wbWorkflowParameterMetaCollection.Add(this);
            }
        }

        /// <summary>
        /// Copies the GUID, edit flag, name, description and type but not AssociatedActionMeta, so
        /// a clone's GetXAML always writes the standalone element.
        /// </summary>
        public WBWorkflowParameterMeta Clone()
        {
            WBWorkflowParameterMeta clone = new WBWorkflowParameterMeta();
            clone.GUID = this.GUID;
            clone.IsEdited = this.IsEdited;
            clone.ParameterDescription = this.ParameterDescription;
            clone.ParameterName = this.ParameterName;
            clone.Type = this.Type;

            return clone;
        }

        public string GetXAML()
        {
            string result = "";

            if (this.AssociatedActionMeta == null)
            {
                result += "<WBDesignerProto4:WBWorkflowParameter";

                result += " GUID=\"" + GUID.ToString() + "\"";
                // Text is newline-encoded first and then HTML-encoded, so characters such as & and
                // < do not break the attribute markup.
                result += " ParameterName=\"" + System.Windows.Browser.HttpUtility.HtmlEncode(WBHelper.EncodeNewLineChar(ParameterName)) + "\"";
                result += " ParameterDescription=\"" + System.Windows.Browser.HttpUtility.HtmlEncode(WBHelper.EncodeNewLineChar(ParameterDescription)) + "\"";
                result += " Type=\"" + Type.ToString() + "\"";
            }
            else
            {
                // The action-linked element writes only the two GUIDs; name, description and type
                // are left out.
                result += "<WBDesignerProto4:WBActionWorkflowParameter";

                result += " WorkflowParameterGUID=\"" + GUID.ToString() + "\"";
                result += " ActionGUID=\"" + AssociatedActionMeta.GUID.ToString() + "\"";
            }

            result += " />";

            return result;
        }
    }
}
