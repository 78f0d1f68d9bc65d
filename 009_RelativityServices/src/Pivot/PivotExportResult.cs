/*
 * Pivot export result whose content type defaults to the Office Open XML spreadsheet MIME type.
 */
namespace Relativity.Services.Pivot
{
	public class PivotExportResult
	{
		public PivotExportResult()
		{
			ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
			Content = null;
		}

		public string ContentType { get; set; }

		public string Content { get; set; }

		public bool Success { get; set; }
	}
}
