namespace WBDesignerProto4
{
    /// <summary>
    /// Has no members yet; only the constructor is defined.
    /// </summary>
    public class WBActivityControlCollection
    {
        /// <summary>
        /// Constructor for WBActivityControlCollection
        /// </summary>
        public WBActivityControlCollection()
            : base()
        {
        }
    }
}
