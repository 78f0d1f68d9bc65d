/*
 * Result of an object delete, carrying only the DeleteReport of the affected items.
 */
namespace Relativity.Services.Objects.Models
{
	public class ObjectDeleteResult
	{
		public DeleteReport DeleteReport { get; set; }
	}
}
