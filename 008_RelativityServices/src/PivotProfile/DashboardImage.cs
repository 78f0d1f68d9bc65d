/*
 * A dashboard widget that holds a named image as a Base64-encoded string.
 */
namespace Relativity.Services.PivotProfile
{
	public class DashboardImage : DashboardWidget
	{
		public string ImageBase64Encoded { get; set; }

		public string Name { get; set; }
	}
}
