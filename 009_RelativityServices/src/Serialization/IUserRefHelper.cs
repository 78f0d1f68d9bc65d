namespace Relativity.Services.Serialization
{
	using Relativity.Services.User;

	/// <summary>
	/// Defines helper methods that deserialize UserRef objects into their respective types.
	/// </summary>
	public interface IUserRefHelper
	{
		/// <summary>
		/// Deserializes a user object into a <see cref="UserRef"/>.
		/// </summary>
		/// <param name="value">The object instance to deserialize.</param>
		/// <returns>A deserialized <see cref="UserRef"/>.</returns>
		UserRef DeserializeUserRef(object value);
	}
}
