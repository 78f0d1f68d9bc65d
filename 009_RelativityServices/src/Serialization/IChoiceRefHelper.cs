namespace Relativity.Services.Serialization
{
	using System.Collections.Generic;

	using Relativity.Services.Choice;
	using Relativity.Services.Field;

	/// <summary>
	/// Defines helper methods that deserialize choice objects into their respective types.
	/// </summary>
	public interface IChoiceRefHelper
	{
		/// <summary>
		/// Deserializes any object into a proper <see cref="ChoiceRef"/> .
		/// </summary>
		/// <param name="choiceObject">The choice object.</param>
		/// <returns>A <see cref="ChoiceRef"/>.</returns>
		ChoiceRef DeserializeChoiceRef(object choiceObject);

		/// <summary>
		/// Deserializes any object into a proper <see cref="IEnumerable{T}"/> of <see cref="ChoiceRef"/>.
		/// </summary>
		/// <param name="choiceListObjects">The object to be deserialized.</param>
		/// <returns>A <see cref="IEnumerable{T}"/> of <see cref="ChoiceRef"/> objects.</returns>
		IEnumerable<ChoiceRef> DeserializeChoiceRefEnumerable(object choiceListObjects);

		/// <summary>
		/// Deserializes any object into a proper <see cref="MultipleChoiceFieldUpdateValue"/>.
		/// </summary>
		/// <param name="value">The object to be deserialized.</param>
		/// <returns>A deserialized <see cref="MultipleChoiceFieldUpdateValue"/>.</returns>
		MultipleChoiceFieldUpdateValue DeserializeMultiChoiceFieldUpdateValue(object value);
	}
}
