/*
 * Result of reading one object: the RelativityObject plus an accompanying message.
 */
namespace Relativity.Services.Objects.Models
{
	public class ObjectReadResult
	{
		public string Message { get; set; }
		public RelativityObject RelativityObject { get; set; }
	}
}
