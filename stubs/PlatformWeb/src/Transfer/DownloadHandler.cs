// Stands in for the platform's download page (Download.aspx): streams a workspace's native file to a holder of a distributed token.
using System;
using System.IO;
using System.Linq;
using System.Web;

namespace PlatformWeb.Transfer
{
    /// <summary>
    /// GET Download.aspx?ArtifactID=..&amp;GUID=..&amp;AppID=..&amp;AuthenticationToken=.. : the file named GUID under the workspace's
    /// folder EDDS&lt;AppID&gt; on the file share. The stand-in keeps no documents: the GUID alone finds the file, ArtifactID
    /// is only required, and without a GUID (the connection check) the caller's last file begun in that workspace is sent.
    /// Extracted text, long text and file field downloads need documents and are answered 404.
    /// </summary>
    public class DownloadHandler : IHttpHandler
    {
        public bool IsReusable => true;

        public void ProcessRequest(HttpContext context)
        {
            var q = context.Request.QueryString;
            int? user = WebApiSession.UserOf(q["AuthenticationToken"], "Distributed");
            int workspace;
            string path = null;
            if (user == null)
                Fail(context, 401, "A distributed authentication token is required");
            else if (!int.TryParse(q["AppID"], out workspace) || !TransferStore.WorkspaceExists(workspace))
                Fail(context, 404, "No workspace " + q["AppID"]);
            else if (q["ArtifactID"] == null || q["ExtractedText"] != null || q["LongTextFieldArtifactID"] != null)
                Fail(context, 404, "The stand-in keeps native files only");
            else if (!string.IsNullOrEmpty(q["GUID"]))
            {
                string folder = TransferStore.ToLocal(TransferStore.ShareUnc + "EDDS" + workspace);
                path = Directory.Exists(folder) ? Directory.EnumerateFiles(folder, TransferStore.PlainName(q["GUID"]), SearchOption.AllDirectories).FirstOrDefault() : null;
            }
            else
                FileIO.LastFill.TryGetValue(Tuple.Create(user.Value, workspace), out path);

            if (context.Response.StatusCode != 200)
                return;
            if (path == null || !File.Exists(path))
            {
                Fail(context, 404, "No such file");
                return;
            }
            context.Response.ContentType = "application/octet-stream";
            context.Response.AddHeader("Content-Length", new FileInfo(path).Length.ToString());
            context.Response.TransmitFile(path);
        }

        static void Fail(HttpContext context, int status, string message)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/plain";
            context.Response.Write(message);
        }
    }
}
