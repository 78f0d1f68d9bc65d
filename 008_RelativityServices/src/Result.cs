using System.Collections.Generic;

namespace Relativity.Services
{
	/// <summary>
	/// Holds a single artifact returned by an operation along with its status and messages.
	/// </summary>
	public class Result<T>
	{
		/// <summary>
		/// Success starts false and Artifact holds default(T) until the operation fills them.
		/// </summary>
		public Result()
		{
			this.Message = string.Empty;
			this.WarningMessages = new List<string>();
		}

		public bool Success { get; set; }

		public T Artifact { get; set; }

		public string Message { get; set; }

		public List<string> WarningMessages { get; set; }
	}
}
