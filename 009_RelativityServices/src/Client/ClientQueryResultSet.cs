/*
 * Query result set of Client items, declared as its own data contract.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;

namespace Relativity.Services.Client
{
	[DataContract]
	public class ClientQueryResultSet : QueryResultSet<Client>
	{
	}
}
