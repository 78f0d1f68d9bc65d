/*
 * Publishes, as an exported IConfigurationDetail, documentation items reflected from a default
 * Aspera client configuration.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Relativity.Transfer.Aspera
{
	[Export(typeof(IConfigurationDetail))]
	public class AsperaConfigurationDetail : IConfigurationDetail
	{
		public IEnumerable<ConfigurationDocItem> GetDocs()
		{
			return ClientConfiguration.GetReflectedDocItems(new AsperaClientConfiguration());
		}
	}
}
