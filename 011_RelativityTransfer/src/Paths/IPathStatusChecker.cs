/*
 * Public contract with two boolean tests on a TransferPathStatus: IsCompleted and IsRetrayable.
 */
namespace Relativity.Transfer.Paths
{
	public interface IPathStatusChecker
	{
		bool IsCompleted(TransferPathStatus status);

		bool IsRetrayable(TransferPathStatus status);
	}
}
