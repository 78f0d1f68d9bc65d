/*
 * EqualTo is an alias of AnyOfThese, both with value 0; IsSet is 1.
 */
using System.ServiceModel;
namespace Relativity.Services
{
	public enum SingleChoiceConditionEnum
	{
		AnyOfThese = 0,
		IsSet = 1,
		EqualTo = AnyOfThese
	}
}
