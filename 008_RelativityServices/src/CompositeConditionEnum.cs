/*
 * Joins conditions with And (0, the default value) or Or, which implicitly takes 1.
 */
using System.ServiceModel;
namespace Relativity.Services
{
	public enum CompositeConditionEnum
	{
		And = 0,
		Or
	}
}
