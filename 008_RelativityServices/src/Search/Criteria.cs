namespace Relativity.Services.Search
{
    /// <summary>
    /// A container to store a criteria condition.
    /// </summary>
    public class Criteria : CriteriaBase
    {
        /// <summary>
        /// A container to store a criteria condition session.
        /// </summary>
        public CriteriaConditionBase Condition { get; set; }

        /// <summary>
        /// The type of operator to use between conditions.
        /// </summary>
        public BooleanOperatorEnum BooleanOperator { get; set; }

        /// <summary>
        /// Is this user have permissions for a search
        /// </summary>
        public bool? HasPermission { get; set; }
    }
}
