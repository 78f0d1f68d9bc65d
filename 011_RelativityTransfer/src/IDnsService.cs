using System;
using System.Collections.Generic;

namespace Relativity.Transfer
{
	/// <summary>
	/// Defines the contract for interacting with DNS.
	/// </summary>
	public interface IDnsService
	{
		/// <summary>
		/// The get aliases.
		/// </summary>
		/// <param name="hostName">The host name.</param>
		/// <returns>Gets a list of aliases.</returns>
		IList<string> GetAliases(string hostName);

		/// <summary>
		/// Gets the a value indicating a uri is a base path of another.
		/// </summary>
		/// <param name="serverPath">Defines the server path to look up.</param>
		/// <param name="path">Defines the value to look for.</param>
		/// <returns>True if the resolved server path contains the provided path.</returns>
		bool IsBaseOf(Uri serverPath, Uri path);
	}
}
