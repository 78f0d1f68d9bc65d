using Relativity.Services.Field;

namespace Relativity.Services.Search
{
    /// <summary>
    /// The base of a container storing a criteria condition.
    /// </summary>
    public class CriteriaConditionBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CriteriaConditionBase()
        {
            // A fresh FieldRef is made so FieldIdentifier is never null after default
            // construction; the subclass constructors that take a field replace it, and they may
            // pass null.
            this.FieldIdentifier = new FieldRef();
        }

        /// <summary>
        /// The field used in the condition.
        /// </summary>
        public FieldRef FieldIdentifier { get; set; }

        /// <summary>
        /// The value to test the field for.
        /// </summary>
        public virtual object Value { get; set; }

        /// <summary>
        /// Whether the condition is negated.
        /// </summary>
        public bool NotOperator { get; set; }

        /// <summary>
        /// Identifier of the condition.
        /// </summary>
        internal string Identifier { get; set; }
    }
}
