/*
 * Sort direction; Ascending is zero, so it is the default value.
 */
using System.ServiceModel;
namespace Relativity.Services
{
	public enum SortEnum
	{
		Ascending = 0,
		Descending = 1
	}
}
