/*
 * Boolean conditions: equal to a value (0), or whether it is set (1).
 */
using System.ServiceModel;
namespace Relativity.Services
{
	public enum BooleanConditionEnum
	{
		EqualTo = 0,
		IsSet = 1
	}
}
