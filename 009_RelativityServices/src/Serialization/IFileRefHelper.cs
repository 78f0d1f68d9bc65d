/*
 * Declares a helper that converts an untyped value into a FileRef.
 */
namespace Relativity.Services.Serialization
{
	using Relativity.Services.Files;

	public interface IFileRefHelper
	{
		FileRef DeserializeFileRef(object value);
	}
}
