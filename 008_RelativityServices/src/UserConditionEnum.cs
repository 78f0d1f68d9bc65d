/*
 * User conditions, mostly text-style matches, numbered 0 to 5.
 */
using System.ServiceModel;

namespace Relativity.Services
{
	public enum UserConditionEnum
	{
		EqualTo = 0,
		Like = 1,
		IsSet = 2,
		StartsWith = 3,
		EndsWith = 4,
		Contains = 5
	}
}
