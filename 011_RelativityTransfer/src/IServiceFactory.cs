/*
 * Adds to the public service factory an internal method that creates Aspera node services.
 */
namespace Relativity.Transfer
{
	internal interface IServiceFactory : IRelativityServiceFactory
	{
		IAsperaNodeService CreateAsperaNodeService(HttpConnectionInfo nodeConnectionInfo);
	}
}
