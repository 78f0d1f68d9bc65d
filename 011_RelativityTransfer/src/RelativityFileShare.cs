namespace Relativity.Transfer
{
  using System;
  using System.Globalization;

  using Relativity.Transfer.Resources;

  /// <summary>
  /// Represents a file share resource.
  /// </summary>
  public sealed class RelativityFileShare : RelativityFileShareBase
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="RelativityFileShare"/> class.
    /// </summary>
    public RelativityFileShare()
    {
      // The parameterless form leaves every value empty and skips the cloud setup that the other
      // constructors run.
      this.ArtifactId = 0;
      this.AsperaCredentials = null;
      this.CloudInstance = false;
      this.Credential = null;
      this.DocRoot = null;
      this.Error = null;
      this.Name = null;
      this.Number = 0;
      this.ResourceServerType = null;
      this.Url = null;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RelativityFileShare"/> class.
    /// </summary>
    /// <param name="artifactId"> The agent file share artifact identifier. </param>
    /// <param name="name"> The file share name. </param>
    /// <param name="path"> The file share UNC path. </param>
    /// <param name="credentials">
    /// The credentials containing a credential specified by a <see cref="AsperaCredentialId"/> or a
    /// credential to use when processing a TransferPath. Value can be null if not connecting directly to Aspera and can also
    /// contain and encrypted or unencrypted credential. These credentials will be used also when choosing to use Aspera, this will overwrite Aspera Server and Node; credentials.
    /// </param>
    /// <param name="cloudInstance"> true if the transfer executes with Cloud component; otherwise, false. </param>
    /// <example>
    ///   The example below shows how to create and configure the RelativityFileShare properly.
    ///   <code language="cs">
    /// <![CDATA[
    ///  var file = new RelativityFileShare(123, "fileShareName", @"\\server\share", null, false);
    /// ]]></code>
    /// </example>
    public RelativityFileShare(int artifactId, string name, string path, AsperaCredentials credentials, bool cloudInstance)
      : this(artifactId, name, path, new ResourceServerType(1, "Fileshare"), credentials, cloudInstance)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RelativityFileShare"/> class.
    /// </summary>
    /// <param name="artifactId"> The agent file share artifact identifier. </param>
    /// <param name="name"> The file share name. </param>
    /// <param name="path"> The file share UNC path. </param>
    /// <param name="resourceServerType"> The file share resource server type. </param>
    /// <param name="credentials">
    /// The credentials containing a credential specified by a <see cref="AsperaCredentialId"/> or a
    /// credential to use when processing a TransferPath. Value can be null if not connecting directly to Aspera and can also
    /// contain and encrypted or unencrypted credential. These credentials will be used also when choosing to use Aspera, this will overwrite Aspera Server and Node; credentials.
    /// </param>
    /// <param name="cloudInstance"> true if the transfer executes with Cloud component; otherwise, false. </param>
    public RelativityFileShare(int artifactId, string name, string path, ResourceServerType resourceServerType, AsperaCredentials credentials, bool cloudInstance)
    {
      // Artifact ids start at 1, so 0 and negative values are rejected.
      if (artifactId < 1)
      {
        string message = string.Format(CultureInfo.CurrentCulture, CoreStrings.ArtifactOutOfRangeExceptionMessage, "File Share Resource Server");
        throw new ArgumentOutOfRangeException(nameof(artifactId), message);
      }

      // An empty name or path is reported as ArgumentNullException, the same as null.
      if (string.IsNullOrEmpty(name))
      {
        throw new ArgumentNullException(nameof(name));
      }

      if (string.IsNullOrEmpty(path))
      {
        throw new ArgumentNullException(nameof(path));
      }

      if (resourceServerType == null)
      {
        throw new ArgumentNullException(nameof(resourceServerType));
      }

      this.ArtifactId = artifactId;
      this.AsperaCredentials = credentials;
      // Credential is set only when a transfer credential is present; otherwise it is never
      // assigned here.
      if (this.AsperaCredentials != null && this.AsperaCredentials.TransferCredential != null)
      {
        this.Credential = this.AsperaCredentials.TransferCredential.CreateCredential();
      }
      this.CloudInstance = cloudInstance;
      this.DocRoot = null;
      this.Error = null;
      this.Name = name;
      this.ResourceServerType = resourceServerType;
      // The path is kept as given; it is not checked to be a UNC path.
      this.Url = path;
      // This runs last, so it can read the Url and CloudInstance values already set above.
      this.AssignCloudInstanceProperties();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RelativityFileShare"/> class.
    /// </summary>
    /// <param name="server"> The server. </param>
    /// <exception cref="ArgumentNullException"> <paramref name="server"/> is null. </exception>
    public RelativityFileShare(FileShareResourceServer server)
      : this(server, null, null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RelativityFileShare"/> class.
    /// </summary>
    /// <param name="server"> The server. </param>
    /// <param name="docRoot">
    /// The Server relative path. Starting with the '/' directory character, this is the virtual
    /// root bound to the physical address provided by the Relativity File Share resource server.
    /// </param>
    /// <param name="error"> The error. </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="server"/> is <see langword="null"/>.
    /// </exception>
    internal RelativityFileShare(FileShareResourceServer server, string docRoot, string error)
    {
      // Only the server object is required; docRoot and error may be null, as the single-argument
      // constructor passes them.
      if (server == null)
      {
        throw new ArgumentNullException(nameof(server));
      }

      this.ArtifactId = server.ArtifactId;
      this.AsperaCredentials = server.AsperaCredentials;
      if (this.AsperaCredentials != null && this.AsperaCredentials.TransferCredential != null)
      {
        this.Credential = this.AsperaCredentials.TransferCredential.CreateCredential();
      }
      this.CloudInstance = server.CloudInstance;
      this.DocRoot = docRoot;
      this.Error = error;
      this.Name = server.Name;
      this.ResourceServerType = server.ResourceServerType;
      this.Url = server.UncPath;
      this.AssignCloudInstanceProperties();
    }

    /// <summary>
    /// Gets the transfer client (file share) UNC path. This value must point to a network shared folder e.g. "\\\\SERVER-NODE1\\Test".
    /// </summary>
    public override string Url { get; }
  }
}
