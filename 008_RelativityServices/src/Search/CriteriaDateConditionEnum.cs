using System.Runtime.Serialization;

namespace Relativity.Services.Search
{
    /// <summary>
    ///     Enumeration to denote the type of date search condition.
    /// </summary>
    public enum CriteriaDateConditionEnum
    {
        /// <summary>
        ///     An unknown field condition.
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        ///     A between field condition.
        /// </summary>
        [EnumMember]
        Between,

        /// <summary>
        ///     An in field condition.
        /// </summary>
        [EnumMember]
        In,

        /// <summary>
        ///     An is field condition.
        /// </summary>
        [EnumMember]
        Is,

        /// <summary>
        ///     An is after field condition.
        /// </summary>
        [EnumMember]
        IsAfter,

        /// <summary>
        ///		An is after or on field condition.
        /// </summary>
        [EnumMember]
        IsAfterOrOn,

        /// <summary>
        ///     An is before field condition.
        /// </summary>
        [EnumMember]
        IsBefore,

        /// <summary>
        ///		An is before or on field condition.
        /// </summary>
        [EnumMember]
        IsBeforeOrOn,

        /// <summary>
        ///     An is set field condition.
        /// </summary>
        [EnumMember]
        IsSet,

        /// <summary>
        ///     The in field condition under its wire name, taking a date range.
        /// </summary>
        WILLOCCURINTHE = In,

        /// <summary>
        ///     The is field condition under its wire name, taking a list of dates.
        /// </summary>
        ISEQUALTO = Is,
    }
}
