/*
 * Holds per-workspace display settings and turns the pivot-date setting into a concrete date. The
 * date comes from the acquisition or data date column of the summary row for the given artifact,
 * from today's local date, or from the setting itself read as a date. The old-record threshold is
 * read as text from the configuration table and falls back to a fixed default on any failure.
 * SettingsClass is a plain record of one setting's name, description, initial value and current
 * value.
 */
using System;
using System.Linq;
using Relativity.API;
using System.Data.SqlClient;
using System.ComponentModel;
                                
namespace daltenix_agent
{
	public class WorkspaceConfiguration
	{
		public string PivotDateSetting { get; set; }
	        public int RecentHistoryMonths { get; set; }
	        public bool ShowAdminTabs { get; set; }

         public DateTime GetRecentPivotDate(int artifact,IDBContext thisdBContext)
		{
                        // Matching is exact and case-sensitive, so any other spelling falls
                        // through to the literal-date branch.
                        if (PivotDateSetting == "Acquisition Date")
                        {
SqlParameter artpar = new SqlParameter("@art", artifact);
                                 DateTime pivotDate = (DateTime)thisdBContext.ExecuteSqlStatementAsScalar(@"select DateAcquired from eddsdbo.forensicviewsummary where artifactid = @art", artpar);
                                // Date drops the time of day, so the pivot is midnight of the
                                // stored day.
                                return pivotDate.Date;
                                
                        } else if(PivotDateSetting == "Data Date")
                        {
                                SqlParameter artpar = new SqlParameter("@art", artifact);
                                    DateTime pivotDate = (DateTime)thisdBContext.ExecuteSqlStatementAsScalar(@"select datadate from eddsdbo.forensicviewsummary where artifactid = @art", artpar);
                                return pivotDate.Date;
                        } else if(PivotDateSetting == "Today")
                        {
                                 // Uses the local clock, not UTC.
                                 return DateTime.Now.Date;
                        }
                        else
                        {
                                DateTime result;
                                // The setting must be a four-digit year, two-digit month and
                                // two-digit day, separated by slashes.
                                string format = "yyyy/MM/dd";

                                // Specify the custom format of the date that 
                                // you expect to parse. Specify the invariant
                                // culture so that the current culture is ignored.
                                if (DateTime.TryParseExact(PivotDateSetting, format, System.Globalization.CultureInfo.InvariantCulture,
                                                       System.Globalization.DateTimeStyles.RoundtripKind, out result))
                                        return result;
                                else {
                                        // Text that does not fit the format, including null or
                                        // empty, falls back to today.
                                        return DateTime.Now.Date;
                                }
                        }
                }

                internal int GetOldThresholdMonths(int art, IDBContext thisDBContext)
                {
                        try
                        { 
                                // The value is stored as text, so a missing row, non-numeric text
                                // or any database error lands in the catch.
                                return int.Parse((thisDBContext.ExecuteSqlStatementAsScalar(@"select value from eddsdbo.forensicviewconfiguration where [SettingName] = 'Old Threshold'")).ToString());
                        }catch
                        {
// Default threshold of 36 months.
return 36;
                        }
                }

        }

        internal class SettingsClass
        {
                public string SettingName { get; set; }
                public string Description { get; set; }
                public string InitialValue { get; set; }
                public string Value { get; set; }
        }
}
