namespace Relativity.Transfer
{
	/// <summary>
	/// The outcome of validating a transfer path.
	/// </summary>
	public enum PathValidationStatus
	{
		Valid,
		Ok = Valid,
		SourcePathTooLong,
		TargetPathToLong,
		WrongFileType
	}
}
