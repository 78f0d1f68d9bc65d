/*
 * Writes objects to JSON files and reads them back using Json.NET's default serializer; each call
 * opens and closes its own file.
 */
namespace Relativity.Transfer
{
	using System.IO;

	using Newtonsoft.Json;

	/// <summary>
	/// Writes objects to JSON files and reads them back.
	/// </summary>
	internal class JsonFileSerializer : IFileSerializer
	{
		public static T Deserialize<T>(string file)
		{
			using (var reader = new StreamReader(file))
			using (var jsonReader = new JsonTextReader(reader))
			{
				return JsonSerializer.CreateDefault().Deserialize<T>(jsonReader);
			}
		}

		public void Serialize(object value, string file)
		{
			// Passing false overwrites an existing file instead of appending to it.
			using (var writer = new StreamWriter(file, false))
			{
				JsonSerializer.CreateDefault().Serialize(writer, value);
			}
		}

		T IFileSerializer.Deserialize<T>(string file) => Deserialize<T>(file);
	}
}
