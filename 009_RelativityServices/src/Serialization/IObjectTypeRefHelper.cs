namespace Relativity.Services.Serialization
{
	using Relativity.Services.ObjectTypeReference;

	/// <summary>
	/// Defines helper methods that deserializes ObjectTypeRef objects.
	/// </summary>
	public interface IObjectTypeRefHelper
	{
		/// <summary>
		/// Deserializes a generic object into a <see cref="ObjectTypeRef"/>.
		/// </summary>
		/// <param name="objectTypeRef">The objectTypeRef object.</param>
		/// <returns>A deserialized ObjectTypeRef.</returns>
		ObjectTypeRef DeserializeObjectTypeRef(object objectTypeRef);
	}
}
