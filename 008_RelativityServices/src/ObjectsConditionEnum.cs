/*
 * Multi-object conditions numbered 0 to 4, which add AllOfThese and IsNotSet.
 */
using System.ServiceModel;
namespace Relativity.Services
{
	public enum ObjectsConditionEnum
	{
		EqualTo = 0,
		IsSet = 1,
		AnyOfThese = 2,
		AllOfThese = 3,
		IsNotSet = 4
	}
}
