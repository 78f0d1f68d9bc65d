// Stands in for the platform's RSAPI client (kCura.Relativity.Client): client, options, results, mass delete.
using System;
using System.Collections.Generic;
using kCura.Relativity.Client.Repositories;
using PlatformApi;
using Relativity.API;

namespace kCura.Relativity.Client
{
    public interface IRSAPIClient : IDisposable
    {
        APIOptions APIOptions { get; set; }
        RepositoryGroup Repositories { get; }
        ResultSet MassDelete(APIOptions options, MassDeleteOptions massDeleteOptions, List<int> artifactIds);
    }

    /// <summary>WorkspaceID -1 is the instance (admin) level.</summary>
    public class APIOptions
    {
        public APIOptions() : this(-1) { }
        public APIOptions(int workspaceId) { WorkspaceID = workspaceId; }
        public int WorkspaceID { get; set; }
    }

    public class ResultSet
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }

    public class MassDeleteOptions
    {
        public MassDeleteOptions(int artifactTypeId) { ArtifactTypeID = artifactTypeId; }
        public int ArtifactTypeID { get; }
        public bool CascadeDelete { get; set; }
    }

    public class APIException : Exception
    {
        public APIException(string message) : base(message) { }
    }

    /// <summary>The client over the workspace databases; every call works in APIOptions.WorkspaceID.</summary>
    public class RSAPIClient : IRSAPIClient
    {
        /// <summary>The identity is taken as given: the stand-in has no permissions to check.</summary>
        public RSAPIClient(ExecutionIdentity identity)
        {
            APIOptions = new APIOptions();
            Repositories = new RepositoryGroup(this);
        }

        public APIOptions APIOptions { get; set; }
        public RepositoryGroup Repositories { get; }

        /// <summary>Deletes the objects of the given type; a failure comes back as Success false.</summary>
        public ResultSet MassDelete(APIOptions options, MassDeleteOptions massDeleteOptions, List<int> artifactIds)
        {
            try
            {
                using (var store = new WorkspaceStore(options.WorkspaceID))
                using (var tx = store.Connection.BeginTransaction())
                {
                    var type = store.ObjectType(massDeleteOptions.ArtifactTypeID)
                        ?? throw new APIException("No object type with artifact type id " + massDeleteOptions.ArtifactTypeID);
                    store.DeleteObjects(type, artifactIds, massDeleteOptions.CascadeDelete);
                    tx.Commit();
                }
                return new ResultSet { Success = true, Message = "" };
            }
            catch (Exception e)
            {
                return new ResultSet { Success = false, Message = e.Message };
            }
        }

        public void Dispose() { }
    }
}
