/*
 * Boolean operator values, with None as the zero default, then And and Or.
 */
using System.ServiceModel;

namespace Relativity.Services.Search
{
    public enum BooleanOperatorEnum
    {
        None = 0,

        And = 1,

        Or = 2
    }
}
