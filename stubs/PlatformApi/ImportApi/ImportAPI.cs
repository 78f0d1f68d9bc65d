// Stands in for the platform Import API's entry point: sign-in, workspaces, object types, fields, jobs.
using System;
using System.Collections.Generic;
using System.Linq;
using kCura.Relativity.DataReaderClient;
using kCura.Relativity.ImportAPI.Data;
using PlatformApi;

namespace kCura.Relativity.ImportAPI
{
    public class ImportAPI
    {
        /// <summary>Signs in; throws when the user name and password are refused.</summary>
        public ImportAPI(string userName, string password, string webServiceUrl)
        {
            // This stub ignores webServiceUrl and checks the user locally; the real Import API
            // signs in through the web service at that URL.
            if (!Users.Check(userName, password))
                throw new Exception("Invalid user name or password");
        }

        public IEnumerable<Workspace> Workspaces()
        {
            return ImportStore.Workspaces();
        }

        public IEnumerable<ArtifactType> GetUploadableArtifactTypes(int caseArtifactID)
        {
            using (var store = new WorkspaceStore(caseArtifactID))
                return ImportStore.ObjectTypes(store);
        }

        public IEnumerable<Field> GetWorkspaceFields(int workspaceArtifactID, int artifactTypeID)
        {
            using (var store = new WorkspaceStore(workspaceArtifactID))
                return store.ObjectType(artifactTypeID).Fields.Select(f => new Field { ArtifactID = f.ArtifactID, Name = f.Name }).ToList();
        }

        public ImportBulkArtifactJob NewObjectImportJob(int artifactTypeId)
        {
            return new ImportBulkArtifactJob(artifactTypeId);
        }
    }
}
