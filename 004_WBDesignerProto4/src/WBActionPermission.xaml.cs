/*
 * Markup-side holder for one permission: its five string properties carry the attribute text that
 * WBPermissionMeta's loading constructor parses into typed values.
 */
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public class WBActionPermission : UserControl
    {
        public string GUID { get; set; }
        public string ActorName { get; set; }
        public string ActorType { get; set; }
        public string ActionGUID { get; set; }
        public string PermissionType { get; set; }
        public WBActionPermission()
        {
        }
    }
}
