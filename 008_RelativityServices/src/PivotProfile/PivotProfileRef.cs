/*
 * Pivot settings with an added 64-bit ID.
 */
namespace Relativity.Services.PivotProfile
{
	public class PivotProfileRef : PivotBase
	{
		public long ID { get; set; }
    }
}
