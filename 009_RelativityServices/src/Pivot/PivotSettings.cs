/*
 * Pivot request settings: the source query and artifact type, the group-by and pivot-on fields
 * with their date groupings, row and column caps, a timeout and a raw-data flag.
 */
using Relativity.Services.Field;

namespace Relativity.Services.Pivot
{
	public class PivotSettings
	{
		public PivotSettings()
		{
			// Both date groupings default to Date unless a caller overrides them.
			GroupByDateGrouping = PivotDateGrouping.Date;
			PivotOnDateGrouping = PivotDateGrouping.Date;
		}

		public Query ObjectSetQuery { get; set; }

		public int ArtifactTypeID { get; set; }

		public FieldRef GroupBy { get; set; }

		public FieldRef PivotOn { get; set; }

		public PivotDateGrouping GroupByDateGrouping { get; set; }

		public PivotDateGrouping PivotOnDateGrouping { get; set; }

		public int MaximumNumberOfColumns { get; set; }

		public int MaximumNumberOfRows { get; set; }

		public int Timeout { get; set; }

		public bool RawDataOnly { get; set; }
	}
}
