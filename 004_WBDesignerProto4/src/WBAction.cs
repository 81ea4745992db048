/*
 * A WPF Canvas that carries an action's GUID, name and description, the GUID strings of its two
 * states and first activity, and two integer handler IDs.
 */
#region Using Directives

using System.Windows.Controls;

#endregion

namespace WBDesignerProto4
{
    public class WBAction : Canvas
    {
        public string GUID { get; set; }

        public string FirstStateGUID { get; set; }
        public string SecondStateGUID { get; set; }
        public string ActionName { get; set; }
        public string Description { get; set; }
        public string FirstActivityGUID { get; set; }
        public int FirstStateActionHandlerID { get; set; }
        public int SecondStateActionHandlerID { get; set; }
    }
}
