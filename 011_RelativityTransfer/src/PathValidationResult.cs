/*
 * Immutable outcome of a path check, built only through the Ok and Error factories. It can turn
 * itself into an ErrorPath that names the path the failing status refers to.
 */
namespace Relativity.Transfer
{
	public class PathValidationResult
	{
		private PathValidationResult(PathValidationStatus status, TransferPath validatedPath, string errorMessage = "")
		{
			Status = status;
			ErrorMessage = errorMessage;
			ValidatedPath = validatedPath;
		}

		public static PathValidationResult Ok(TransferPath transferPath)
		{
			return new PathValidationResult(PathValidationStatus.Ok, transferPath);
		}

		public static PathValidationResult Error(TransferPath validatedPath, PathValidationStatus status, string errorMessage)
		{
			return new PathValidationResult(status, validatedPath, errorMessage);
		}

		public string ErrorMessage { get; }

		public TransferPath ValidatedPath { get; }

		public PathValidationStatus Status { get; }

		public bool IsOk
		{
			get { return this.Status.Equals(PathValidationStatus.Ok); }
		}

		/// <summary>
		/// For a target-length failure, the ErrorPath carries TargetPath as stored on the transfer
		/// path, not the combined path the validator measured. Any other status, including Ok,
		/// falls through to the path's ToString with the UnsupportedValidationResult message.
		/// </summary>
		public ErrorPath CreatesErrorPath()
		{
			switch (this.Status)
			{
				case PathValidationStatus.SourcePathTooLong:
					return new ErrorPath(this.ValidatedPath.SourcePath, this.ErrorMessage);
				case PathValidationStatus.TargetPathToLong:
					return new ErrorPath(this.ValidatedPath.TargetPath, this.ErrorMessage);
				case PathValidationStatus.WrongFileType:
					return new ErrorPath(this.ValidatedPath.SourcePath, this.ErrorMessage);
			}

			return new ErrorPath(this.ValidatedPath.ToString(), Resources.CoreStrings.UnsupportedValidationResult);
		}
	}
}
