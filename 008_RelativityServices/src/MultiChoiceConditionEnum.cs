/*
 * Multi-choice conditions: any of the choices, all of them, or whether set.
 */
using System.ServiceModel;
namespace Relativity.Services
{
	public enum MultiChoiceConditionEnum
	{
		AnyOfThese = 0,
		AllOfThese = 1,
		IsSet = 2
	}
}
