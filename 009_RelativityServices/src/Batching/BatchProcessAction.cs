/*
 * Two batch actions to choose between: Create or Purge.
 */
namespace Relativity.Services.Batching
{
	public enum BatchProcessAction
	{
		Create,
		Purge
	}
}
