using Relativity.Kepler.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Relativity.Services.RelativityOneIntegration
{
	/// <summary>
	/// Service for getting Relativity One Integration Point Specific Types
	/// </summary>
	[WebService("Relativity One Metadata Manager")]
	[ServiceAudience(Audience.Private)]
	public interface IRelativityOneMetadataManager : IDisposable
	{
		/// <summary>
		/// Gets the Relativity One URIs.
		/// </summary>
		Task<List<Uri>> GetRelativityOneUrisAsync();
	}
}
