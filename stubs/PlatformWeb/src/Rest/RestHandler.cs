// Stands in for the platform's REST API (the routes the loader calls), over the workspace databases.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Data;
using kCura.Relativity.ImportAPI;
using PlatformApi;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PlatformWeb.Rest
{
    /// <summary>
    /// Routes below /Relativity.REST/ (Basic sign-in and the X-CSRF-Header required):
    ///   POST Relativity/Workspace/QueryResult                 the workspaces
    ///   GET  Workspace/{ws}/Object Type/{guid}                 200 when the type is installed
    ///   GET  Workspace/{ws}/Choice/{guid}                      the choice's artifact id
    ///   POST Workspace/{ws}/{type}/QueryResult                 objects where 'field' == 'value'
    ///   POST Workspace/{ws}/{type}                             create (201)
    ///   PUT  Workspace/{ws}/{type}/{id}                        update
    /// </summary>
    public class RestHandler : IHttpHandler
    {
        public bool IsReusable => true;

        class HttpError : Exception
        {
            public readonly int Status;
            public HttpError(int status, string message) : base(message) { Status = status; }
        }

        public void ProcessRequest(HttpContext context)
        {
            HttpRequest request = context.Request;
            int status = 200;
            JToken result;
            try
            {
                if (request.Headers["X-CSRF-Header"] == null)
                    throw new HttpError(400, "The X-CSRF-Header header is required");
                SignIn(request.Headers["Authorization"]);
                string path = request.Path;
                int start = path.IndexOf("/Relativity.REST/", StringComparison.OrdinalIgnoreCase);
                string[] parts = path.Substring(start + "/Relativity.REST/".Length).Split('/').Select(HttpUtility.UrlDecode).ToArray();
                string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                result = Route(request.HttpMethod, parts, body, ref status);
            }
            catch (HttpError e)
            {
                status = e.Status;
                result = new JObject { ["Message"] = e.Message };
            }
            catch (Exception e)
            {
                status = 500;
                result = new JObject { ["Message"] = e.Message };
            }
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.Write(result.ToString(Formatting.None));
        }

        static void SignIn(string authorization)
        {
            if (authorization == null || !authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                throw new HttpError(401, "Sign-in required");
            string pair = Encoding.GetEncoding("ISO-8859-1").GetString(Convert.FromBase64String(authorization.Substring(6).Trim()));
            int colon = pair.IndexOf(':');
            if (colon < 0 || !Users.Check(pair.Substring(0, colon), pair.Substring(colon + 1)))
                throw new HttpError(401, "Invalid user name or password");
        }

        static JToken Route(string method, string[] p, string body, ref int status)
        {
            JToken transfer = PlatformWeb.Transfer.TransferRoutes.Route(method, p, body);
            if (transfer != null)
                return transfer;
            if (method == "POST" && p.Length == 3 && p[0] == "Relativity" && p[1] == "Workspace" && p[2] == "QueryResult")
            {
                var all = ImportStore.Workspaces();
                return new JObject
                {
                    ["TotalResultCount"] = all.Count,
                    ["Results"] = new JArray(all.Select(w => PlatformWeb.Transfer.TransferRoutes.WithTransferFields(new JObject { ["Artifact ID"] = w.ArtifactID, ["Relativity Text Identifier"] = w.Name }, w.ArtifactID, w.Name))),
                    ["NextPage"] = null
                };
            }
            if (p.Length < 3 || p[0] != "Workspace" || !int.TryParse(p[1], out int ws))
                throw new HttpError(404, "No such route");
            if (!ImportStore.Workspaces().Any(w => w.ArtifactID == ws))
                throw new HttpError(404, "No workspace " + ws);

            Renew(ws);
            using (var store = new WorkspaceStore(ws))
            {
                if (method == "GET" && p.Length == 4 && p[2] == "Object Type")
                {
                    var t = (Guid.TryParse(p[3], out Guid g) ? store.ObjectType(g) : null) ?? throw new HttpError(404, "No object type " + p[3]);
                    return new JObject { ["Artifact ID"] = t.ArtifactID, ["Name"] = t.Name };
                }
                if (method == "GET" && p.Length == 4 && p[2] == "Choice")
                {
                    object id = (Guid.TryParse(p[3], out Guid g) ? Pg.Scalar(store.Connection, "select artifactid from eddsdbo.choice where guid = @p0", g) : null) ?? throw new HttpError(404, "No choice " + p[3]);
                    return new JObject { ["Artifact ID"] = (int)id, ["Name"] = store.ChoiceName((int)id) };
                }

                var type = store.ObjectType(p[2]) ?? throw new HttpError(404, "No object type " + p[2]);
                if (method == "POST" && p.Length == 4 && p[3] == "QueryResult")
                    return Query(store, type, JObject.Parse(body));
                if (method == "POST" && p.Length == 3)
                {
                    int id = store.InsertObject(type, ImportStore.ToColumns(store, type, Values(JObject.Parse(body))));
                    status = 201;
                    return new JObject { ["Results"] = new JArray(new JObject { ["ArtifactID"] = id }) };
                }
                if (method == "PUT" && p.Length == 4 && int.TryParse(p[3], out int artifactID))
                {
                    if (store.SelectObjects(type, "artifactid = @p0", artifactID).Rows.Count == 0)
                        throw new HttpError(404, "No " + type.Name + " " + artifactID);
                    store.UpdateObject(type, artifactID, ImportStore.ToColumns(store, type, Values(JObject.Parse(body))));
                    return new JObject { ["Results"] = new JArray(new JObject { ["ArtifactID"] = artifactID }) };
                }
            }
            throw new HttpError(404, "No such route");
        }

        static readonly Dictionary<int, long> databaseOids = new Dictionary<int, long>();

        /// <summary>
        /// A workspace database dropped and made again under the same name leaves dead pooled
        /// connections and old type ids behind: the pools and the types are renewed then.
        /// </summary>
        static void Renew(int ws)
        {
            long oid;
            using (var c = Pg.Open(Pg.InstanceDatabase))
                oid = Convert.ToInt64(Pg.Scalar(c, "select oid from pg_database where datname = @p0", Pg.WorkspaceDatabase(ws)));
            lock (databaseOids)
            {
                if (databaseOids.TryGetValue(ws, out long known) && known != oid)
                {
                    Npgsql.NpgsqlConnection.ClearAllPools();
                    using (var c = Pg.Open(Pg.WorkspaceDatabase(ws)))
                        c.ReloadTypes();
                }
                databaseOids[ws] = oid;
            }
        }

        /// <summary>Field values of a create or update body; references come as {"Artifact ID": n}.</summary>
        static Dictionary<string, object> Values(JObject body)
        {
            var values = new Dictionary<string, object>();
            foreach (JProperty f in body.Properties())
            {
                if (f.Name == "Artifact ID" || f.Name == "Artifact Type Name" || f.Name == "Parent Artifact")
                    continue;
                values[f.Name] = f.Value is JObject reference ? reference["Artifact ID"].Value<int>() : ((JValue)f.Value).Value;
            }
            return values;
        }

        /// <summary>A condition of the form " 'Field' == 'value' "; fields ["*"] or a list of names.</summary>
        static JObject Query(WorkspaceStore store, WorkspaceStore.ObjectTypeInfo type, JObject request)
        {
            // Only one equality test of the form 'Field' == 'value' is accepted here, and anything
            // else gets a 400. The platform's REST query also takes other operators, such as IN
            // and LIKE, and conditions joined with AND or OR.
            Match m = Regex.Match((string)request["condition"] ?? "", @"^\s*'([^']+)'\s*==\s*'(.*)'\s*$");
            if (!m.Success)
                throw new HttpError(400, "Unsupported condition: " + request["condition"]);
            var field = type.Fields.FirstOrDefault(f => f.Name.Equals(m.Groups[1].Value, StringComparison.OrdinalIgnoreCase))
                ?? throw new HttpError(400, "No field " + m.Groups[1].Value + " on " + type.Name);
            var value = ImportStore.ToColumns(store, type, new Dictionary<string, object> { { field.Name, m.Groups[2].Value } })[field];
            List<string> wanted = request["fields"]?.Values<string>().ToList() ?? new List<string> { "*" };
            var results = new JArray();
            foreach (DataRow row in store.SelectObjects(type, field.Column + " = @p0", value).Rows)
            {
                var o = new JObject { ["Artifact ID"] = (int)row["artifactid"] };
                foreach (var f in type.Fields.Where(f => wanted.Contains("*") || wanted.Contains(f.Name)))
                    o[f.Name] = row.IsNull(f.Column) ? JValue.CreateNull() : JToken.FromObject(row[f.Column]);
                results.Add(o);
            }
            return new JObject { ["TotalResultCount"] = results.Count, ["Results"] = results };
        }
    }
}
