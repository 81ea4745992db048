namespace WBDesignerProto4
{
    /// <summary>
    /// One activity condition: its left and right sides and the comparison between them.
    /// </summary>
    public class WBActivityConditionHelper
    {
        public string ConditionLeft { get; set; }
        public string ConditionRight { get; set; }
        public WBLookupConditionType ConditionType { get; set; }
    }
}
