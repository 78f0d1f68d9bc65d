/*
 * Describes one line of a delete report as an object type, an action, a count and a connection.
 */
namespace Relativity.Services.Objects.Models
{
	public class DeleteItem
	{
		public string ObjectType { get; set; }
		public string Action { get; set; }
		public int Count { get; set; }
		public string Connection { get; set; }
	}
}
