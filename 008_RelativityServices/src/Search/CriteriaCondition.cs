using Relativity.Services.Field;

namespace Relativity.Services.Search
{
    /// <summary>
    /// A container to store a criteria condition session.
    /// </summary>
    public class CriteriaCondition : CriteriaConditionBase
    {
        /// <summary>
        /// Constructor for Criteria Condition.
        /// </summary>
        public CriteriaCondition()
        {
        }

        /// <summary>
        /// Constructor for Criteria Condition.
        /// </summary>
        /// <param name="fieldIdentifier">Field used in condition.</param>
        /// <param name="op">Conditional operator used in condition.</param>
        /// <param name="value">Value to test field for.</param>
        public CriteriaCondition(FieldRef fieldIdentifier, CriteriaConditionEnum op, object value)
        {
            // This overload runs the base constructor first, so the default FieldRef made there is
            // thrown away and replaced by the caller's field.
            this.FieldIdentifier = fieldIdentifier;
            this.Value = value;
            this.Operator = op;
        }


        /// <summary>
        /// Constructor for Criteria Condition.
        /// </summary>
        /// <param name="fieldIdentifier">Field used in condition.</param>
        /// <param name="op">Conditional operator used in condition.</param>
        public CriteriaCondition(FieldRef fieldIdentifier, CriteriaConditionEnum op)
        {
            // Value is left at its default of null here, for operators that test only whether the
            // field is set and need no value to compare.
            this.FieldIdentifier = fieldIdentifier;
            this.Operator = op;
        }

        /// <summary>
        /// The operator to compare the field identifier.
        /// </summary>
        public CriteriaConditionEnum Operator { get; set; }
    }
}
