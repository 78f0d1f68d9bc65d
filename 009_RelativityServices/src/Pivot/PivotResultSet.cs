namespace Relativity.Services.Pivot
{
	/// <summary>
	/// Result of a pivot, returned by the pivot manager.
	/// </summary>
	public class PivotResultSet
	{
	}
}
