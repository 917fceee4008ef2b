namespace NordaLix.API.Quality
{
    /// <summary>
    /// Names of the middleware objects that the quality wrappers read and write.
    /// </summary>
    internal static class TableConstants
    {
        public const string SAMPLE_ATTR = "sample_attr";
        public const string RESULT = "result";
        public const string RESULT_ATTR = "result_attr";
        public const string CHAR_ATTR_LINK = "char_attr_link";
        public const string QM_SPEC_ATTR_LINK = "qm_spec_attr_link";
        public const string QM_SPEC_RULE_LINK = "qm_spec_rule_link";
        public const string RULE_GROUP_LINK = "rule_group_link";
        public const string FACTOR = "factor";
    }
}
