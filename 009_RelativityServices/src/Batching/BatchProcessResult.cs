/*
 * Serializable result pairing an integer Count with an Action string.
 */
using Relativity.Services.Security.Models;

namespace Relativity.Services.Batching
{
	[System.Serializable]
	public class BatchProcessResult
	{
		public int Count { get; set; }
		public string Action { get; set; }
	}
}
