/*
 * Numeric conditions; AnyOfThese is an alias that shares value 4 with In.
 */
using System.ServiceModel;
namespace Relativity.Services
{
	public enum NumericConditionEnum
	{
		EqualTo = 0,
		IsSet = 1,
		LessThan = 2,
		GreaterThan = 3,
		In = 4,
		GreaterThanEqualTo = 5,
		LessThanEqualTo = 6,
		AnyOfThese = In
	}
}
