/*
 * Exports, through MEF, the configuration documentation built by reflecting over a new default
 * HTTP client configuration.
 */
namespace Relativity.Transfer.Http
{
	using System.Collections.Generic;
	using System.ComponentModel.Composition;

	[Export(typeof(IConfigurationDetail))]
	public class HttpConfigurationDetail : IConfigurationDetail
	{
		#region Methods

		public IEnumerable<ConfigurationDocItem> GetDocs() => ClientConfiguration.GetReflectedDocItems(new HttpClientConfiguration());

		#endregion
	}
}
