/*
 * Keeps each middleware column name in one compile-time string constant, inlined wherever it is
 * used, so all quality requests spell a name the same way.
 */
namespace NordaLix.API.Quality
{
    /// <summary>
    /// Column names used as parameters and filters in the middleware requests.
    /// </summary>
    internal static class ParamConstants
    {
        public const string SAMPLE_ID = "sample_id";
        public const string CHAR_ID = "char_id";
        public const string ATTR_ID = "attr_id";
        public const string ATTR_VALUE = "attr_value";
        public const string NOTES = "notes";
        /// <summary>
        /// NOTE differs from NOTES by one letter; they are separate constants with different
        /// values, so picking the wrong one names another column.
        /// </summary>
        public const string NOTE = "note";
        public const string VALUE_NO = "value_no";
        public const string RESULT_VALUE = "result_value";
        public const string ACT_SAMPLE_SIZE = "act_sample_size";
        public const string CREATED_BY = "created_by";
        public const string CREATED_AT = "created_at";
        /// <summary>
        /// CREATED_AT and CREATED_AT_LOCAL are distinct names; one does not stand in for the other.
        /// </summary>
        public const string CREATED_AT_LOCAL = "created_at_local";
        public const string SUPERSEDED = "superseded";
        public const string ROW_ID = "row_id";
        public const string CHAR_NAME = "char_name";
        public const string OPERATOR = "operator";
        public const string CAUSE_DESC = "cause_desc";
        public const string CONTROL_MOVE = "control_move";
        public const string IGNORE_SAMPLE = "ignore_sample";
        public const string EQUIPMENT = "equipment";
        public const string QM_SPEC_ID = "qm_spec_id";
        public const string RULE_ID = "rule_id";
        public const string RULE_GROUP_ID = "rule_group_id";
        public const string SAMPLE_SIZE = "sample_size";
        /// <summary>
        /// The three LAST_EDIT names are sent exactly as written, in lower case.
        /// </summary>
        public const string LAST_EDIT_AT = "last_edit_at";
        public const string LAST_EDIT_BY = "last_edit_by";
        public const string LAST_EDIT_COMMENT = "last_edit_comment";
    }
}
