/*
 * Maps an application GUID to its URL and to a relative path for its custom pages.
 */
using System;

namespace Relativity.API
{
	public interface IUrlHelper
	{
		Uri GetApplicationURL(Guid appGuid);
		String GetRelativePathToCustomPages(Guid appGuid);
	}
}
