/*
 * Query result set of FolderRef items, declared as its own data contract.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;

namespace Relativity.Services.Folder
{
	[DataContract]
	public class FolderResultSet : QueryResultSet<FolderRef>	{
	}
}
