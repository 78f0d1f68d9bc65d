/*
 * Names four pivot date groupings, each pinned to an explicit integer value from 0 to 3.
 */
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;

namespace Relativity.Services.Pivot
{
    [SuppressMessage("Microsoft.Design", "CA1028:EnumStorageShouldBeInt32", Justification = "known type")]
    public enum PivotDateGrouping
    {
        Date = 0,
        Month = 1,
        Year = 2,
        YearMonth = 3        
    }

}
