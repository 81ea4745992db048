using System;
using System.Text;
using System.Xml;
using Microsoft.SharePoint;

namespace Sysabex.WorkBox.Common
{
    /// <summary>
    /// The workflow's WorkBox.data file: its description and the list column the workflow owns,
    /// as plain XML: &lt;WorkBoxData&gt;&lt;Description/&gt;&lt;Column/&gt;&lt;/WorkBoxData&gt;.
    /// </summary>
    public class WorkBoxData
    {
        public string Description = string.Empty;
        private string columnInternalName = string.Empty;

        public WorkBoxData(SPFile file)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(Encoding.UTF8.GetString(file.OpenBinary()));
            Description = doc.SelectSingleNode("WorkBoxData/Description").InnerText;
            columnInternalName = doc.SelectSingleNode("WorkBoxData/Column").InnerText;
        }

        public string GetColumnInternalname()
        {
            return columnInternalName;
        }
    }
}
