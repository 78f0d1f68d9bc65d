/*
 * Six flags that choose what a dashboard header includes: workspace, view, dashboard, user, logo,
 * and date and time.
 */
namespace Relativity.Services.PivotProfile
{
    public class HeaderSettings
    {
        public bool IncludeWorkspace { get; set; }

        public bool IncludeView { get; set; }

        public bool IncludeDashboard { get; set; }

        public bool IncludeUser { get; set; }

        public bool IncludeLogo { get; set; }

        public bool IncludeDateAndTime { get; set; }
    }
}
