/*
 * Holds one issue raised during a transfer. The copy constructor copies every ITransferIssue
 * property, including the timestamp.
 */
namespace Relativity.Transfer
{
	using System;

	/// <summary>
	/// An issue (warning or error) raised during a transfer.
	/// </summary>
	public sealed class TransferIssue : ITransferIssue
	{
		public TransferIssue()
		{
			this.Attributes = IssueAttributes.None;
			// The timestamp uses local time at construction.
			this.Timestamp = DateTime.Now;
		}

		public TransferIssue(ITransferIssue source)
		{
			if (source == null)
			{
				throw new ArgumentNullException(nameof(source));
			}

			this.Attributes = source.Attributes;
			this.Code = source.Code;
			this.Index = source.Index;
			this.IsRetryable = source.IsRetryable;
			this.MaxRetryAttempts = source.MaxRetryAttempts;
			this.Message = source.Message;
			// TransferPath is a class, so the copy shares the same path object with the source.
			this.Path = source.Path;
			this.RetryAttempt = source.RetryAttempt;
			// The copy keeps the source's time rather than the time of copying.
			this.Timestamp = source.Timestamp;
		}

		public IssueAttributes Attributes { get; set; }

		public int? Code { get; set; }

		public int Index { get; set; }

		public bool IsRetryable { get; set; }

		public int MaxRetryAttempts { get; set; }

		public string Message { get; set; }

		public TransferPath Path { get; set; }

		public int RetryAttempt { get; set; }

		public DateTime Timestamp { get; set; }
	}
}
