/*
 * Declares a method that maps one TransferPathStatus to another and returns the result.
 */
namespace Relativity.Transfer.Paths
{
	internal interface IPathStatusResolver
	{
		TransferPathStatus Resolve(TransferPathStatus pathStatus);
	
	}
}
