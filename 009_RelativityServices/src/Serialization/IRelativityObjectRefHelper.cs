namespace Relativity.Services.Serialization
{
	using System.Collections.Generic;

	using Relativity.Services.Field;
	using Relativity.Services.Objects.Models;

	/// <summary>
	/// Defines helper methods that deserializes Relativity Object objects.
	/// </summary>
	public interface IRelativityObjectRefHelper
	{
		/// <summary>
		/// Deserializes a generic object into a <see cref="RelativityObjectRef"/>.
		/// </summary>
		/// <param name="value">The object instance to deserialize.</param>
		/// <returns>A deserialized <see cref="RelativityObjectRef"/>.</returns>
		RelativityObjectRef DeserializeRelativityObjectRef(object value);

		/// <summary>
		/// Deserializes a generic object into an <see cref="IEnumerable{RelativityObjectRef}" />.
		/// </summary>
		/// <param name="value">The object instance to deserialize.</param>
		/// <returns>A deserialized <see cref="IEnumerable{RelativityObjectRef}" />.</returns>
		IEnumerable<RelativityObjectRef> DeserializeRelativityObjectRefEnumerable(object value);

		/// <summary>
		/// Deserializes a generic object into an <see cref="MultipleObjectFieldUpdateValue" />.
		/// </summary>
		/// <param name="value">The object instance to deserialize.</param>
		/// <returns>
		/// A deserialized <see cref="MultipleObjectFieldUpdateValue" />.
		/// </returns>
		MultipleObjectFieldUpdateValue DeserializeMultiObjectFieldUpdateValue(object value);
	}
}
