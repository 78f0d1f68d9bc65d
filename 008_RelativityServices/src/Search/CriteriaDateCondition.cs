namespace Relativity.Services.Search
{
    using Relativity.Services.Field;

    /// <summary>
    /// A container to store a criteria condition session.
    /// </summary>
    public class CriteriaDateCondition : CriteriaConditionBase
    {
        /// <summary>
        /// Constructor for Criteria Condition.
        /// </summary>
        public CriteriaDateCondition()
        {
        }

        /// <summary>
        /// Constructor for Criteria Condition.
        /// </summary>
        /// <param name="fieldIdentifier">Field used in condition.</param>
        /// <param name="op">Conditional operator used in condition.</param>
        /// <param name="value">Value to test field for.</param>
        public CriteriaDateCondition(FieldRef fieldIdentifier, CriteriaDateConditionEnum op, object value)
        {
            // Value is typed object, so any value is accepted here; nothing in this class checks
            // that it suits the chosen operator.
            this.FieldIdentifier = fieldIdentifier;
            this.Value = value;
            this.Operator = op;
        }

        /// <summary>
        /// Constructor for Criteria Condition.
        /// </summary>
        /// <param name="fieldIdentifier">Field used in condition.</param>
        /// <param name="op">Conditional operator used in condition.</param>
        /// <param name="dateTimeRange">Value to test field for.</param>
        public CriteriaDateCondition(FieldRef fieldIdentifier, CriteriaDateConditionEnum op, DateTimeRange dateTimeRange)
        {
            // Stores the range in the same Value slot the plain overload uses, so readers must
            // check whether Value holds a DateTimeRange before casting it.
            this.FieldIdentifier = fieldIdentifier;
            this.Operator = op;
            this.Value = dateTimeRange;
        }

        /// <summary>
        /// Constructor for Criteria Condition.
        /// </summary>
        /// <param name="fieldIdentifier">Field used in condition.</param>
        /// <param name="op">Conditional operator used in condition.</param>
        /// <param name="dateTimeRange">Value to test field for.</param>
        /// <param name="month">Month value to test field for</param>
        public CriteriaDateCondition(FieldRef fieldIdentifier, CriteriaDateConditionEnum op, DateTimeRange dateTimeRange, Month month = Month.NotSet)
        {
            // A call with three arguments where the third is a DateTimeRange resolves to the
            // three-parameter overload above, not this one; this overload is reached only when a
            // month is passed.
            this.FieldIdentifier = fieldIdentifier;
            this.Operator = op;
            this.Value = dateTimeRange;
            // When no month is given this holds Month.NotSet, the same default the three-argument
            // overload leaves in place.
            this.Month = month;
        }

        /// <summary>
        /// Constructor for Criteria Condition.
        /// </summary>
        /// <param name="fieldIdentifier">Field used in condition.</param>
        /// <param name="op">Conditional operator used in condition.</param>
        public CriteriaDateCondition(FieldRef fieldIdentifier, CriteriaDateConditionEnum op)
        {
            // With no value given, Value stays null; this suits IS_SET and IS_NOT_SET, whose value
            // is ignored anyway.
            this.FieldIdentifier = fieldIdentifier;
            this.Operator = op;
        }

        /// <summary>
        /// The operator to compare the field identifier.
        /// </summary>
        public CriteriaDateConditionEnum Operator { get; set; }

        /// <summary>
        /// Gets or sets month value.
        /// </summary>
        public Month Month { get; set; }

        /// <summary>
        /// The value to search for. Note that if the QueryOperator is IS_SET or IS_NOT_SET then the FieldValue is ignored.
        /// </summary>
        public override object Value { get; set; }
    }
}
