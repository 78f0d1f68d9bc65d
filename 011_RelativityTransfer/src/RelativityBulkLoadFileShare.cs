/*
 * Builds a bulk-load file share description from a SQL resource server, copying its identity,
 * Aspera credentials and cloud flag, and taking the URL from the server's BCP path.
 */
namespace Relativity.Transfer
{
	using System;

	/// <summary>
	/// Represents all the properties required to define the file share resource server hosting the user files.
	/// </summary>
	public sealed class RelativityBulkLoadFileShare : RelativityFileShareBase
	{
		internal RelativityBulkLoadFileShare(SqlResourceServer server, string docRoot, string error)
		{
			if (server == null)
			{
				throw new ArgumentNullException(nameof(server));
			}

			this.ArtifactId = server.ArtifactId;
			this.AsperaCredentials = server.AsperaCredentials;

			// A transfer credential is created only when both credential levels are present;
			// otherwise Credential keeps its default.
			if (this.AsperaCredentials != null
                && this.AsperaCredentials.TransferCredential != null)
			{
				this.Credential = this.AsperaCredentials.TransferCredential.CreateCredential();
			}

			this.CloudInstance = server.CloudInstance;
			this.DocRoot = docRoot;
			this.Error = error;
			this.Name = server.Name;
			this.ResourceServerType = server.ResourceServerType;
			this.Url = server.BcpPath;

			this.AssignCloudInstanceProperties();
		}

		public override string Url { get; }
	}
}
