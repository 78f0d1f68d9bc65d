/*
 * Matter field name strings, adding matter and client names to the system metadata names inherited
 * from ArtifactFieldNames.
 */
namespace Relativity.Services
{
	public class MatterFieldNames : ArtifactFieldNames
	{
		public const string Name = "Name";
		public const string Number = "Number";
		public const string ClientName = "ClientName";
		public const string ClientArtifactID = "ClientArtifactID";
		public const string Status = "Status";
		public const string StatusName = "StatusName";
	}
}
