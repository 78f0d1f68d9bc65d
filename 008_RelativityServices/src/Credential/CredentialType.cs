using System;
using System.ServiceModel;

namespace Relativity.Services.Credential
{
	/// <summary>
	/// Credential Type
	/// </summary>
	public enum CredentialType
	{
		/// <summary>
		/// Unknown type
		/// </summary>
		Unknown,

		/// <summary>
		/// Aspera Type
		/// </summary>
		Aspera,

		/// <summary>
		/// Azure Type
		/// </summary>
		Azure,

		/// <summary>
		/// Container Type
		/// </summary>
		Container,
		
		/// <summary>
		/// Amazon type
		/// </summary>
	AFS,
	/// <summary>
	/// Every member takes an implicit value counted from Unknown = 0, so this one is 5. Inserting
	/// or reordering members would shift each value that follows.
	/// </summary>
	AsperaNode
	}
}
