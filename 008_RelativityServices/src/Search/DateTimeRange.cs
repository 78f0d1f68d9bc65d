/*
 * Named relative date ranges; NotSet has value zero, which is what an unassigned field holds.
 */
using System.ServiceModel;

namespace Relativity.Services.Search
{
    public enum DateTimeRange
    {
        NotSet = 0,

        ThisWeek = 1,

        ThisMonth = 2,

        NextWeek = 3,

        LastWeek = 4,

        Last7Days = 5,

        Last30Days = 6,

        MonthOf = 7
    }
}
