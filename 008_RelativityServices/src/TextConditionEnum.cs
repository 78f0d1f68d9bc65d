/*
 * Text conditions numbered 0 to 9; AnyOfThese is an alias that shares value 5 with In.
 */
using System.ServiceModel;

namespace Relativity.Services
{
	public enum TextConditionEnum
	{
		EqualTo = 0,
		Like = 1,
		IsSet = 2,
		StartsWith = 3,
		EndsWith = 4,
		In = 5,
		IsLessThan = 6,
		IsGreaterThan = 7,
		Contains = 8,
		LuceneSearch = 9,
		AnyOfThese = In
	}
}
