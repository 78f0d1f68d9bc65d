/*
 * Internal string keys for diagnostic options, named in the same hyphenated style as the client
 * configuration keys.
 */
namespace Relativity.Transfer
{
	internal static class DiagnosticConfigurationKeys
	{
		public const string DeleteUploadTestFiles = "delete-upload-test-files";
		public const string DirectFileExistCheck = "direct-file-exist-check";
		public const string UploadValidation = "upload-validation";
	}
}
