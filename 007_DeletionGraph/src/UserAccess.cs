/*
 * Checks access to a Relativity dynamic object by trying to read it through an RSAPI proxy under
 * the given identity, and treats a successful read as having access.
 */
using System;
using System.Data.SqlClient;
using Relativity.API;
using kCura.Relativity.Client;
using Relativity.CustomPages;
using System.Web;
using System.Data.SqlTypes;
using kCura.Relativity.Client.DTOs;
using Newtonsoft.Json;


namespace DeletionGraph
{
    public static class  UserAccess
    {

        // this functions checks if the User has Access to RDO based on its System Name
        public static Boolean DoesUserHaveAccessToRdoByType(IServicesMgr svcMgr, ExecutionIdentity identity, int workspaceArtifactId, Guid guid, string artifactTypeName)
        {

            ResultSet<RDO> result;
            using (var client = svcMgr.CreateProxy<IRSAPIClient>(identity))
            {
                // The workspace is set before the read because the RDO is looked up by its GUID
                // within that workspace.
                client.APIOptions.WorkspaceID = workspaceArtifactId;
                var dto = new RDO(guid);
                dto.ArtifactTypeName = artifactTypeName;
                result = client.Repositories.RDO.Read(dto);
            }

            return result.Success;
        }

    }
}
