/*
 * A dashboard widget that holds a pivot, through an optional profile ID and its settings.
 */
using Relativity.Services.PivotProfile;

namespace Relativity.Services.PivotProfile
{
	public class DashboardPivot : DashboardWidget
	{
		public int? PivotProfileID { get; set; }

		public PivotBase PivotSettings { get; set; }
	}
}
