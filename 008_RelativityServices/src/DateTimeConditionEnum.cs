/*
 * Date comparison conditions with explicit values 0 to 6, including the Between range condition.
 */
using System.ServiceModel;

namespace Relativity.Services
{
	public enum DateTimeConditionEnum
	{
		EqualTo = 0,
		IsSet = 1,
		LessThan = 2,
		GreaterThan = 3,
		GreaterThanEqualTo = 4,
		LessThanEqualTo = 5,
		Between = 6
	}
}
