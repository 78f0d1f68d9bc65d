/*
 * Single-object conditions: equal to, any of these, or is set, numbered 0 to 2.
 */
using System.ServiceModel;
namespace Relativity.Services
{
	public enum ObjectConditionEnum
	{
		EqualTo = 0,
		AnyOfThese = 1,
		IsSet = 2
	}
}
