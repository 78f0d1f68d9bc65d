namespace Relativity.Transfer
{
	using System;

	/// <summary>
	/// The base of the platform's file shares: the share, its credentials and, on a cloud instance, its number.
	/// </summary>
	public abstract class RelativityFileShareBase
	{
		public int ArtifactId { get; protected set; }

		public AsperaCredentials AsperaCredentials { get; protected set; }

		public bool CloudInstance { get; protected set; }

		public Credential Credential { get; protected set; }

		public string DocRoot { get; protected set; }

		public string Error { get; protected set; }

		public string Name { get; protected set; }

		public AsperaCredential NodeCredential => this.AsperaCredentials?.NodeCredential;

		public int Number { get; protected set; }

		public ResourceServerType ResourceServerType { get; protected set; }

		public AsperaCredential TransferCredential => this.AsperaCredentials?.TransferCredential;

		public abstract string Url { get; }

		/// <summary>
		/// Whether the path lies under this share (the share's host aliases count as the host).
		/// </summary>
		public bool IsBaseOf(string path)
		{
			if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(this.Url)
				|| !Uri.TryCreate(this.Url, UriKind.Absolute, out Uri shareUri)
				|| !Uri.TryCreate(path, UriKind.Absolute, out Uri pathUri))
			{
				return false;
			}

			return new DnsService().IsBaseOf(shareUri, pathUri);
		}

		/// <summary>
		/// On a cloud instance the share's number is read from its name.
		/// </summary>
		protected void AssignCloudInstanceProperties()
		{
			if (this.CloudInstance && !string.IsNullOrEmpty(this.Name))
			{
				this.Number = ResourceServerNameFormatter.GetCloudFileShareNumber(this.Name);
			}
		}
	}
}
