/*
 * Holds five string values describing a lookup (an identifier, a display name, a path, a type and
 * a value type) as settable properties on a user control with no content or behavior of its own.
 */
namespace WBDesignerProto4
{
    /*--------------------------------------------------------------------------*/

    public class WBLookup : System.Windows.Controls.UserControl
    {
        /*--------------------------------------------------------------------------*/

        public string GUID { get; set; }
        public string DisplayName { get; set; }
        public string Path { get; set; }
        public string Type { get; set; }
        public string ValueType { get; set; }

        /*--------------------------------------------------------------------------*/

        public WBLookup()
        {
        }

        /*--------------------------------------------------------------------------*/
    }

    /*--------------------------------------------------------------------------*/
}
