/*
 * Builds path validation providers for HTTP transfers, each checking path length against the HTTP
 * client limits.
 */
namespace Relativity.Transfer.Http
{
	internal class HttpPathValidationFactory : IPathValidationFactory
	{
		public ITransferLog Log { get; set; }

		public HttpPathValidationFactory(ITransferLog log)
		{
			this.Log = log;
		}

		public IPathValidationProvider CreatePathValidationProvider()
		{
			// Each call creates a new provider and limits object; only the file system service is
			// fetched from the shared service locator.
			PathValidationProvider pathValidationProvider = new PathValidationProvider();
			HttpClientLimits limits = new HttpClientLimits();
			IFileSystemService fileSystemService = ServiceObjectLocator.GetService<IFileSystemService>();
			IPathValidator pathLengthValidator = new PathLengthValidator(limits, fileSystemService, this.Log);
			pathValidationProvider.Register(pathLengthValidator);
			return pathValidationProvider;
		}
	}
}
