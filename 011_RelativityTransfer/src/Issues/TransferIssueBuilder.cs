/*
 * Builds one TransferIssue through chained methods that each set a field and return the builder.
 * Build stamps the local time on that same instance and returns it.
 */
using System;

namespace Relativity.Transfer.Issues
{
	internal class TransferIssueBuilder : ITransferIssueBuilder
	{
		/// <summary>
		/// Created once per builder, so calling Build again returns the same object with a new
		/// Timestamp, and later setters change an issue already handed out.
		/// </summary>
		protected TransferIssue TransferIssue;
		
		
		public TransferIssueBuilder()
		{
			this.TransferIssue = new TransferIssue();
		}

		public ITransferIssueBuilder WithAttributes(IssueAttributes attributes)
		{
			this.TransferIssue.Attributes = attributes;

			return this;
		}

		public ITransferIssueBuilder WithMaxRetryAttempts(int maxRetryAttempts)
		{
			this.TransferIssue.MaxRetryAttempts = maxRetryAttempts;

			return this;
		}

		public ITransferIssueBuilder WithRetryAttempt(int retryAttempt)
		{
			this.TransferIssue.RetryAttempt = retryAttempt;

			return this;
		}

		public ITransferIssueBuilder FromJobPath(JobTransferPath jobPath)
		{
			if (jobPath == null)
			{
				throw new ArgumentNullException(nameof(jobPath));
			}

			this.TransferIssue.Path = jobPath.Path;
			// Overwrites any earlier WithRetryAttempt value, and a later WithRetryAttempt call
			// overwrites this one. Unlike FromPath, a null argument here throws.
			this.TransferIssue.RetryAttempt = jobPath.RetryCount;

			return this;
		}

		public ITransferIssueBuilder FromPath(TransferPath path)
		{
			this.TransferIssue.Path = path;

			return this;
		}

		public ITransferIssueBuilder WithIndex(int index)
		{
			this.TransferIssue.Index = index;

			return this;
		}

		public ITransferIssue Build()
		{
			// DateTime.Now is local time, not UTC.
			this.TransferIssue.Timestamp = DateTime.Now;

			return this.TransferIssue;
		}

		public ITransferIssueBuilder WithMessage(string message)
		{
			this.TransferIssue.Message = message;

			return this;
		}

		public ITransferIssueBuilder WithRetryable(bool retrayable)
		{
			this.TransferIssue.IsRetryable = retrayable;

			return this;
		}
	}
}
