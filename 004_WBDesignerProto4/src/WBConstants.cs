namespace WBDesignerProto4
{
    public static class WBConstants
    {
        /// <summary>
        /// Length of a lookup's reference in the internal text: "[€L:", the Guid's 36 characters, "]".
        /// </summary>
        public const int LOOKUP_GUID_INTERNAL_REPRESENTATION_LENGTH = 41;
    }
}
