using System;
using System.IO;
using System.Xml;

namespace Sysabex.WorkBox.Common
{
    /// <summary>
    /// The activities definition (WBActivities.xml, shipped in this assembly): the activity types
    /// with their parameters, in the form the designer reads.
    /// </summary>
    public class WBActivitiesXMLParser
    {
        public string ActivitiesXmlContent = string.Empty;
        private readonly XmlDocument activities = new XmlDocument();

        public WBActivitiesXMLParser()
        {
            using (Stream stream = typeof(WBActivitiesXMLParser).Assembly.GetManifestResourceStream("Sysabex.WorkBox.Common.WBActivities.xml"))
            using (StreamReader reader = new StreamReader(stream))
            {
                ActivitiesXmlContent = reader.ReadToEnd();
            }
            activities.XmlResolver = null;
            activities.LoadXml(ActivitiesXmlContent);
        }

        /// <summary>An attribute of an activity type; empty when the activity or attribute is unknown.</summary>
        public string GetActivityAttributeValue(string activityName, string attributeName)
        {
            return Attribute(FindActivity(activityName), attributeName);
        }

        /// <summary>An attribute of an activity type's parameter; empty when any of them is unknown.</summary>
        public string GetActivityParameterAttribute(string activityName, string parameterName, string attributeName)
        {
            XmlElement activity = FindActivity(activityName);
            XmlElement parameter = activity == null ? null : (XmlElement)activity.SelectSingleNode("Parameter[@Name=" + Quote(parameterName) + "]");
            return Attribute(parameter, attributeName);
        }

        public WBVariableType GetActivityParameterType(string activityName, string parameterName)
        {
            return WBVariableTypeHelper.ParseFromXaml(GetActivityParameterAttribute(activityName, parameterName, "Type"));
        }

        private XmlElement FindActivity(string activityName)
        {
            return (XmlElement)activities.SelectSingleNode("/Activities/Activity[@Name=" + Quote(activityName) + "]");
        }

        private static string Attribute(XmlElement element, string attributeName)
        {
            return element == null ? string.Empty : element.GetAttribute(attributeName);
        }

        private static string Quote(string value)
        {
            return value.Contains("'") ? "\"" + value + "\"" : "'" + value + "'";
        }
    }
}
