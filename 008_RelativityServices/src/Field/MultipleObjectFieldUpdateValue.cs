/*
 * Data contract for updating a multiple-object field: a set of object references plus the
 * FieldUpdateBehavior to use with them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Relativity.Services.Objects.Models;

namespace Relativity.Services.Field
{
	[DataContract]
	public class MultipleObjectFieldUpdateValue
	{
		[DataMember]
		public IEnumerable<RelativityObjectRef> Objects { get; set; }

        /// <summary>
        /// IsRequired makes data-contract deserialization fail when Behavior is absent from the
        /// input.
        /// </summary>
        [DataMember(IsRequired = true)]
		public FieldUpdateBehavior Behavior { get; set; }
	}
}
