using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Xml;
using Microsoft.SharePoint;

namespace Sysabex.WorkBox.Common
{
    /// <summary>
    /// Reads and writes the workflow state held in a state file ("WorkBox:" + the encoded State XML).
    /// </summary>
    public class WorkBoxXMLParser
    {
        /// <summary>Encodes the state XML as the state files hold it: UTF-8, then UrlToken.</summary>
        public static string WBHtmlEncode(string text)
        {
            return HttpServerUtility.UrlTokenEncode(Encoding.UTF8.GetBytes(text));
        }

        public static string WBHtmlDecode(string text)
        {
            return Encoding.UTF8.GetString(HttpServerUtility.UrlTokenDecode(text));
        }

        /// <summary>The state's actions (/State/Actions/Action) with their fields.</summary>
        public List<Action> GetActions(string stateXml)
        {
            List<Action> actions = new List<Action>();
            foreach (XmlElement node in Load(stateXml).SelectNodes("/State/Actions/Action"))
            {
                Action action = new Action(node.GetAttribute("Name"), node.GetAttribute("Title"), node.GetAttribute("Description"));
                foreach (XmlElement field in node.SelectNodes("Fields/Field"))
                {
                    action.Fields.Add(new Action.Field(field.GetAttribute("Name"), field.GetAttribute("Title"),
                        field.SelectSingleNode("FieldValue").InnerText, field.SelectSingleNode("FieldType").InnerText));
                }
                actions.Add(action);
            }
            return actions;
        }

        /// <summary>
        /// Whether the current user may make the action: an empty Allow list allows everyone,
        /// otherwise the user's login or one of the user's groups must occur in it; a name that
        /// occurs in Disallow then refuses. Names match whole entries of the ";"-joined lists.
        /// An action that is not in the state is not allowed.
        /// </summary>
        public bool IsAllowed(string stateXml, string actionName)
        {
            XmlNode action = FindAction(Load(stateXml), actionName);
            if (action == null) return false;
            string allow = action.SelectSingleNode("Allow").InnerText;
            string disallow = action.SelectSingleNode("Disallow").InnerText;

            SPUser user = SPContext.Current.Web.CurrentUser;
            List<string> names = new List<string>();
            names.Add(user.LoginName);
            for (int i = 0; i < user.Groups.Count; i++)
                names.Add(user.Groups[i].Name);

            bool result = allow.Equals(string.Empty) || names.Exists(n => ContainsWholeName(allow, n));
            if (result && !disallow.Equals(string.Empty) && names.Exists(n => ContainsWholeName(disallow, n)))
                result = false;
            return result;
        }

        /// <summary>
        /// Whether the name is one of the entries of an Allow or Disallow list, which the workflow
        /// converter joins with ";".
        /// </summary>
        public static bool ContainsWholeName(string list, string name)
        {
            return Array.IndexOf(list.Split(';'), name) > -1;
        }

        public string SetChoosenActionName(string stateXml, string actionName)
        {
            XmlDocument doc = Load(stateXml);
            doc.SelectSingleNode("/State/ChoosenAction").InnerText = actionName;
            return doc.OuterXml;
        }

        /// <summary>Sets the FieldValue of one field of one action.</summary>
        public string ChangeFieldInAction(string stateXml, string actionName, string fieldName, string value)
        {
            XmlDocument doc = Load(stateXml);
            foreach (XmlElement field in FindAction(doc, actionName).SelectNodes("Fields/Field"))
            {
                if (field.GetAttribute("Name") == fieldName)
                    field.SelectSingleNode("FieldValue").InnerText = value;
            }
            return doc.OuterXml;
        }

        /// <summary>Records the user who makes the action (/State/User).</summary>
        public string SetUser(string stateXml, string userName, int userId)
        {
            XmlDocument doc = Load(stateXml);
            doc.SelectSingleNode("/State/User/UserName").InnerText = userName;
            doc.SelectSingleNode("/State/User/UserId").InnerText = userId.ToString();
            return doc.OuterXml;
        }

        private static XmlNode FindAction(XmlDocument doc, string actionName)
        {
            foreach (XmlElement action in doc.SelectNodes("/State/Actions/Action"))
            {
                if (action.GetAttribute("Name") == actionName) return action;
            }
            return null;
        }

        private static XmlDocument Load(string stateXml)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(stateXml);
            return doc;
        }
    }

    /// <summary>An action of a workflow state as the state XML describes it.</summary>
    public class Action
    {
        public class Field
        {
            public string FieldName;
            public string FieldTitle;
            public string FieldValue;
            public string FieldType;

            public Field(string fieldName, string fieldTitle, string fieldValue, string fieldType)
            {
                FieldName = fieldName;
                FieldTitle = fieldTitle;
                FieldValue = fieldValue;
                FieldType = fieldType;
            }
        }

        public string Name;
        public string Title;
        public string Description;
        public List<Field> Fields = new List<Field>();

        public Action(string name, string title, string description)
        {
            Name = name;
            Title = title;
            Description = description;
        }
    }
}
