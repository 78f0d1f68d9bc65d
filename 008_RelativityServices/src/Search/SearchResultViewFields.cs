namespace Relativity.Services.Search
{
    using System.Collections.Generic;
    using Relativity.Services.Field;

    /// <summary>
    ///  A list of fields to be used in the field picker.
    /// </summary>
    public class SearchResultViewFields
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SearchResultViewFields()
        {
            // Both lists start empty, not null, so a new picker has no fields on either side until
            // callers add them.
            this.FieldsIncluded = new List<FieldRef>();
            this.FieldsNotIncluded = new List<FieldRef>();
        }

        /// <summary>
        /// Fields the user wishes to see in the field picker
        /// </summary>
        public List<FieldRef> FieldsIncluded { get; set; }

        /// <summary>
        /// Fields the user does not see in the field picker
        /// </summary>
        public List<FieldRef> FieldsNotIncluded { get; set; }
    }
}
