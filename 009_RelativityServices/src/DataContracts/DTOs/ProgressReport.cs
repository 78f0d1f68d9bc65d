/*
 * A progress message with optional step counts. The setters are private, so callers can't change
 * the three values the constructor sets.
 */
namespace Relativity.Services.DataContracts.DTOs
{
	public class ProgressReport
	{
		public ProgressReport(string message, int? completedSteps, int? totalSteps)
		{
			this.Message = message;
			this.CompletedSteps = completedSteps;
			this.TotalSteps = totalSteps;
		}

		public string Message { get; private set; }
		public int? CompletedSteps { get; private set; }
		public int? TotalSteps { get; private set; }
	}
}
