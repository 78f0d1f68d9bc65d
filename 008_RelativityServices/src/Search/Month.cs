/*
 * Months take their calendar numbers 1 to 12, so a month number casts straight to its member;
 * NotSet is 0.
 */
using System.ServiceModel;

namespace Relativity.Services.Search
{
    public enum Month
    {
        NotSet = 0,

        January = 1,

        February = 2,

        March = 3,

        April = 4,

        May = 5,

        June = 6,

        July = 7,

        August = 8,

        September = 9,

        October = 10,

        November = 11,

        December = 12
    }
}
