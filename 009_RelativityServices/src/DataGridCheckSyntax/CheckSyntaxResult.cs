/*
 * Carries a syntax check outcome: one overall warning, a count, and per-query warnings that each
 * add the query text.
 */
namespace Relativity.Services.DataGridCheckSyntax
{
	public class CheckSyntaxResult
	{
		public SyntaxWarning OverallWarning { get; set; }

		public int WarningCount { get; set; }

		public QuerySyntaxWarning[] QueryWarnings { get; set; }
	}

	public class QuerySyntaxWarning : SyntaxWarning
	{
		public string Query { get; set; }
	}

	public class SyntaxWarning
	{
		public string WarningText { get; set; }

		public string HelpUrl { get; set; }
	}
}
