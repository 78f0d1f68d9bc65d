/*
 * Search criterion conditions numbered 0 to 13; Unknown is zero, so a criterion whose condition
 * was never assigned reads as Unknown.
 */
using System.ServiceModel;

namespace Relativity.Services.Search
{
    public enum CriteriaConditionEnum
    {
        Unknown = 0,

        AllOfThese = 1,

        AnyOfThese = 2,

        Contains = 3,

        GreaterThan = 4,

        GreaterThanOrEqualTo = 5,

        In = 6,

        Is = 7,

        IsLike = 8,

        IsLoggedInUser = 9,

        IsSet = 10,

        LessThan = 11,

        LessThanOrEqualTo = 12,

        LuceneSearch = 13
    }
}
