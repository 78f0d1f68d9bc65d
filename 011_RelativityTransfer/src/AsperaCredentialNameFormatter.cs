/*
 * Builds Aspera transfer and node credential names from a tenant id and file share number. The
 * Format methods first parse both values from a resource server name through
 * ResourceServerNameFormatter, then pass them to the matching Get method.
 */
using System;

namespace Relativity.Transfer
{
	/// <summary>
	/// Provides Aspera user name related logic.
	/// </summary>
	internal static class AsperaCredentialNameFormatter
	{
		public static string GetTransferCredentialName(string tenantId, int fileShareNumber)
		{
			var name = string.Format("{0}-Aspera-files", tenantId.ToUpperInvariant());

			// A share number of 1 or less adds no suffix. For example, tenant "abc" with share 3
			// gives "ABC-Aspera-files3", and with share 1 gives "ABC-Aspera-files".
			if (fileShareNumber > 1)
			{
				name = name + fileShareNumber;
			}

			return name;
		}

		public static string GetNodeCredentialName(string tenantId, int fileShareNumber)
		{
			var name = string.Format("{0}-AsperaNode-files", tenantId.ToUpperInvariant());

			if (fileShareNumber > 1)
			{
				name = name + fileShareNumber;
			}

			return name;
		}

		public static string FormatTransferCredentialName(string name)
		{
			// An empty name throws ArgumentNullException as well as a null one.
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException("name");
			}

			var number = ResourceServerNameFormatter.GetCloudFileShareNumber(name);
			return GetTransferCredentialName(ResourceServerNameFormatter.GetCloudTenantId(name), number);
		}

		public static string FormatNodeCredentialName(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException("name");
			}

			var number = ResourceServerNameFormatter.GetCloudFileShareNumber(name);
			return GetNodeCredentialName(ResourceServerNameFormatter.GetCloudTenantId(name), number);
		}
	}
}
