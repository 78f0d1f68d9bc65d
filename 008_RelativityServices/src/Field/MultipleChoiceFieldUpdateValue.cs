/*
 * Data contract for updating a multiple-choice field: a set of choice references plus the
 * FieldUpdateBehavior to use with them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Relativity.Services.Choice;

namespace Relativity.Services.Field
{
	[DataContract]
	public class MultipleChoiceFieldUpdateValue
	{
		[DataMember]
		public IEnumerable<ChoiceRef> Choices { get; set; }

        /// <summary>
        /// IsRequired makes data-contract deserialization fail when Behavior is absent from the
        /// input.
        /// </summary>
        [DataMember(IsRequired = true)]
		public FieldUpdateBehavior Behavior { get; set; }
	}
}
