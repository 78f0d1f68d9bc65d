/*
 * Wraps the sequence of DeleteItem entries that makes up a delete report.
 */
using System.Collections.Generic;

namespace Relativity.Services.Objects.Models
{
	public class DeleteReport
	{
		public IEnumerable<DeleteItem> DeleteItems { get; set; }
	}
}
