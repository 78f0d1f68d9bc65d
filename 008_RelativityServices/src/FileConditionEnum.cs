/*
 * Files support a single condition, IsSet, with value zero.
 */
using System.ServiceModel;
namespace Relativity.Services
{
	public enum FileConditionEnum
	{
		IsSet = 0
	}
}
