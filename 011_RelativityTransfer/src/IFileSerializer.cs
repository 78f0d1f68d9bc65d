namespace Relativity.Transfer
{
	/// <summary>
	/// Defines the contract for serializing objects to and from files.
	/// </summary>
	internal interface IFileSerializer
	{
		/// <summary>
		/// Serializes the value to the file.
		/// </summary>
		/// <param name="value">The value to serialize.</param>
		/// <param name="file">The target file.</param>
		void Serialize(object value, string file);

		/// <summary>
		/// Deserializes the file content.
		/// </summary>
		/// <typeparam name="T">The type to deserialize.</typeparam>
		/// <param name="file">The source file.</param>
		/// <returns>The deserialized value.</returns>
		T Deserialize<T>(string file);
	}
}
