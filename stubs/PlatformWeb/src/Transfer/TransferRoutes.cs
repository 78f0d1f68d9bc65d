// Stands in for the platform's REST services the transfer library queries: instance settings, credentials, resource servers and pools, version, a workspace's servers.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Newtonsoft.Json.Linq;
using PlatformApi;

namespace PlatformWeb.Transfer
{
    /// <summary>
    /// Routes below /Relativity.REST/ (the REST handler signs the caller in first):
    ///   POST api/{module}/{service}/QueryAsync           {"query":{"Condition":..}} → {Success, TotalCount, Results:[{Artifact, Success}]}
    ///     Instance Setting Manager, CredentialManager, File Share Resource Server Manager, Resource Server Manager, Resource Pool Service
    ///   POST api/.../Resource Pool Service/RetrieveResourceServersAsync   {"resourcepool":{"ArtifactId":n}} → the pool's servers
    ///   POST api/.../InstanceDetailsService/GetRelativityVersionAsync      → "version" (of this stand-in)
    ///   GET  Relativity/Workspace/{id}/FileShareResourceServers | SqlResourceServers
    /// The stand-in's one pool holds every server.
    /// </summary>
    public static class TransferRoutes
    {
        /// <summary>The answer of a transfer route, or null when the path is not one.</summary>
        public static JToken Route(string method, string[] p, string body)
        {
            if (method == "POST" && p.Length == 4 && p[0].Equals("api", StringComparison.OrdinalIgnoreCase))
                return Api(p[2], p[3], string.IsNullOrEmpty(body) ? new JObject() : JObject.Parse(body));
            if (method == "GET" && p.Length == 4 && p[0] == "Relativity" && p[1] == "Workspace" && int.TryParse(p[2], out int ws) && TransferStore.WorkspaceExists(ws))
            {
                if (p[3] == "FileShareResourceServers")
                    return JArray.FromObject(TransferStore.FileShares());
                if (p[3] == "SqlResourceServers")
                {
                    // The Version field is the PostgreSQL version string from show server_version,
                    // whereas the platform reports the version of its SQL Server.
                    string version = (string)TransferStore.Query("show server_version").Rows[0][0];
                    return JArray.FromObject(TransferStore.Query("select s.ArtifactID, s.Name::text from eddsdbo.\"case\" c join eddsdbo.ResourceServer s on s.ArtifactID = c.ServerID where c.ArtifactID = @p0", ws)
                        .Rows.Cast<DataRow>().Select(r => new Dictionary<string, object>
                        {
                            ["ArtifactID"] = r[0], ["Name"] = r[1], ["ServerType"] = new { ArtifactID = 1, Name = "SQL - Primary" },
                            ["BCPPath"] = TransferStore.BcpShareUnc, ["Version"] = version
                        }));
                }
            }
            return null;
        }

        /// <summary>Adds what the transfer library reads of a workspace to a row of the workspace query.</summary>
        public static JObject WithTransferFields(JObject row, int workspaceId, string name)
        {
            row["Case Artifact ID"] = workspaceId;
            row["Name"] = name;
            row["Download Handler Application Path"] = TransferStore.DownloadHandlerPath;
            row["Default File Location"] = TransferStore.ShareUnc;
            return row;
        }

        static JToken Api(string service, string operation, JObject body)
        {
            if (operation == "GetRelativityVersionAsync" && service == "InstanceDetailsService")
                return typeof(TransferRoutes).Assembly.GetName().Version.ToString();
            if (operation == "RetrieveResourceServersAsync" && service == "Resource Pool Service")
            {
                int pool = (int)(body["resourcepool"]?["ArtifactId"] ?? body["resourcepool"]?["ArtifactID"] ?? 0);
                if (TransferStore.Query("select 1 from eddsdbo.ResourcePool where ArtifactID = @p0", pool).Rows.Count == 0)
                    throw new ArgumentException("No resource pool " + pool);
                return JArray.FromObject(TransferStore.ResourceServers());
            }
            if (operation != "QueryAsync")
                return null;
            List<Dictionary<string, object>> rows;
            switch (service)
            {
                case "Instance Setting Manager":
                    rows = Rows("select ArtifactID, Section::text, Name::text, Value::text, InitialValue::text, Description::text, Machine::text from eddsdbo.InstanceSetting order by ArtifactID");
                    break;
                case "CredentialManager":
                    rows = Rows("select ArtifactID, Name::text, CredentialType::text, SecretValues from eddsdbo.Credential order by ArtifactID");
                    foreach (var r in rows)
                    {
                        r["CredentialType"] = new { Name = r["CredentialType"] };
                        r["SecretValues"] = r["SecretValues"] == null ? null : JObject.Parse((string)r["SecretValues"]);
                    }
                    break;
                case "File Share Resource Server Manager":
                    rows = TransferStore.FileShares();
                    break;
                case "Resource Server Manager":
                    rows = TransferStore.ResourceServers();
                    break;
                case "Resource Pool Service":
                    rows = Rows("select ArtifactID, Name::text from eddsdbo.ResourcePool order by ArtifactID");
                    break;
                default:
                    return null;
            }
            var matches = Condition.Parse((string)body["query"]?["Condition"]);
            var results = rows.Where(r => matches(r)).Select(r => new JObject { ["Artifact"] = JObject.FromObject(r), ["Success"] = true, ["Message"] = "" }).ToList();
            return new JObject { ["Success"] = true, ["Message"] = "", ["TotalCount"] = results.Count, ["QueryToken"] = "", ["Results"] = new JArray(results) };
        }

        static List<Dictionary<string, object>> Rows(string sql)
        {
            DataTable table = TransferStore.Query(sql);
            return table.Rows.Cast<DataRow>().Select(r => table.Columns.Cast<DataColumn>()
                .ToDictionary(c => c.ColumnName, c => r.IsNull(c) ? null : r[c], StringComparer.OrdinalIgnoreCase)).ToList();
        }
    }
}
