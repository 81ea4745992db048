/*
 * Holds the two states, their action handler IDs and their handler controls while a new action is
 * being built between them.
 */
namespace WBDesignerProto4
{
    public class WBDesignerNewAction
    {
        public WBStateControl FirstState { get; set; }
        public WBStateControl SecondState { get; set; }
        public int FirstStateActionHandlerID { get; set; }
        public int SecondStateActionHandlerID { get; set; }
        public WBActionHandlerControl FirstStateActionHandlerControl { get; set; }
        public WBActionHandlerControl SecondStateActionHandlerControl { get; set; }

        /// <summary>
        /// Clear resets the states and IDs but leaves both action handler control references
        /// pointing at their last values.
        /// </summary>
        public void Clear()
        {
            FirstState = null;
            SecondState = null;
            FirstStateActionHandlerID = 0;
            SecondStateActionHandlerID = 0;
        }
    }


}
