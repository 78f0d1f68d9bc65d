/*
 * Client field name strings, adding to the system metadata names inherited from
 * ArtifactFieldNames.
 */
namespace Relativity.Services
{
	public class ClientFieldNames : ArtifactFieldNames
	{
		public const string Name = "Name";
		public const string Number = "Number";
		public const string Status = "Status";
		public const string StatusName = "StatusName";
		public const string TenancyStatus = "TenancyStatus";
	}
}
