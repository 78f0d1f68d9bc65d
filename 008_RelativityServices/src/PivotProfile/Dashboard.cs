/*
 * Describes a dashboard: its name, pivot and image widgets, header settings, optional saved search
 * and view IDs, workspace, view and user names, and a cell ratio.
 */
namespace Relativity.Services.PivotProfile
{
    public class Dashboard
    {
        public string DashboardName { get; set; }

        public DashboardPivot[] Pivots { get; set; }

        public DashboardImage[] Images { get; set; }

        public bool AddFullDashboardSheet { get; set; }

        public HeaderSettings HeaderSettings { get; set; }

        public bool ShowChildSheets { get; set; }
        
        /// <summary>
        /// SavedSearchId and ViewId are nullable, so either can be left unset.
        /// </summary>
        public int? SavedSearchId { get; set; }

        public int? ViewId { get; set; }

        public string WorkspaceName { get; set; }

        public string ViewName { get; set; }

        public string UserName { get; set; }

        public float CellRatio { get; set; }
    }
}
