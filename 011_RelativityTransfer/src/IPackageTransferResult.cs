namespace Relativity.Transfer
{
	/// <summary>
	/// Represents the result of a transfer whose files were packaged first.
	/// </summary>
	public interface IPackageTransferResult : ITransferResult, IPackageResult
	{
	}
}
