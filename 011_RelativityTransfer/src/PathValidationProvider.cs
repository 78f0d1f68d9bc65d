/*
 * Runs registered path validators in registration order. Single-path validation stops at the first
 * non-OK result. With no validators, the result is OK. Bulk validation calls every validator,
 * relying on them to throw.
 */
using System.Collections.Generic;

namespace Relativity.Transfer
{
	public class PathValidationProvider : IPathValidationProvider, IPathValidator
	{
		private readonly List<IPathValidator> validators = new List<IPathValidator>();

		public PathValidationResult Validate(TransferPath transferPath)
		{
			foreach (IPathValidator validator in validators)
			{
				PathValidationResult result = validator.Validate(transferPath);
				if (result.IsOk == false)
				{
					// A validator may also throw instead of returning an error, which ends the
					// loop the same way.
					return result;
				}
			}

			return PathValidationResult.Ok(transferPath);
		}

		public void Validate(IEnumerable<string> searchPaths, string targetPath)
		{
			foreach (IPathValidator validator in validators)
			{
				validator.Validate(searchPaths, targetPath);
			}
		}

		public void Register(IPathValidator pathValidator)
		{
			validators.Add(pathValidator);
		}
	}
}
