using System.Threading.Tasks;
using Relativity.Kepler.Services;

namespace Relativity.Services.DocumentPrintData
{
	/// <summary>
	/// Interface to print data manager
	/// </summary>
	[WebService("DocumentPrintDataManager")]
	[ServiceAudience(Audience.Private)]
	public interface IDocumentPrintDataManager : System.IDisposable
	{
		/// <summary>
		/// Gets the data for printing.
		/// </summary>
		/// <param name="printOptions">Print options as serialized JSON object</param>
		/// <param name="workspaceId">Workspace's id</param>
		/// <returns>Serialized JSON object that contains information that is required for running print job.</returns>
		Task<string> GetDocumentPrintDataAsync(string printOptions, int workspaceId);
	}
}
