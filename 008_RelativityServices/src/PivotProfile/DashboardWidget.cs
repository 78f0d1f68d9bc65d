/*
 * Base type for dashboard items, giving each one integer position (Top, Left) and size (Width,
 * Height).
 */
namespace Relativity.Services.PivotProfile
{
	public class DashboardWidget
	{
		public int Top { get; set; }

		public int Left { get; set; }

		public int Width { get; set; }

        public int Height { get; set; }
    }
}
