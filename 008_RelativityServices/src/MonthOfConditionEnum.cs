/*
 * Month conditions: In has value 0 and IsNo has value 1.
 */
using System.ServiceModel;
namespace Relativity.Services
{
	public enum MonthOfConditionEnum
	{
		In = 0,
		IsNo = 1
	}
}
