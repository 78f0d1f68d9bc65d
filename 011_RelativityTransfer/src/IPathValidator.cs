using System.Collections.Generic;

namespace Relativity.Transfer
{
	/// <summary>
	/// Defines the contract for evaluating whether a provided file path is valid against other source.
	/// </summary>
	public interface IPathValidator
	{
		/// <summary>
		/// Performs a validation operation on the provided value, indicating the results of validation.
		/// </summary>
		/// <param name="transferPath">The target value to validate.</param>
		/// <returns>Indication of validation state.</returns>
		PathValidationResult Validate(TransferPath transferPath);

		/// <summary>
		/// Performs a validation operation on the provided values, indicating the results of validation.
		/// </summary>
		/// <param name="searchPaths">The source directories or files, as defined by the user, that need to be validated.</param>
		/// <param name="targetPath">The target destination or backend directory to validate against.</param>
		void Validate(IEnumerable<string> searchPaths, string targetPath);
	}
}
