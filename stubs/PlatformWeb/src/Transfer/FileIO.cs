// Stands in for the platform's FileIO web service: files written in chunks onto the file share, space reports and the BCP share.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Web.Services;
using System.Xml.Serialization;

namespace PlatformWeb.Transfer
{
    /// <summary>The outcome of a fill: the file name used, or the error.</summary>
    public class IoResponse
    {
        public bool Success;
        public string Filename;
        public string ErrorMessage;
        public string ErrorText;
    }

    /// <summary>
    /// Every call needs the session cookie of UserManager.Login. Directories are UNC paths on the file share
    /// (see <see cref="TransferStore"/>); a fill keeps the file name it is given.
    /// </summary>
    [WebService(Namespace = "http://www.kCura.com/EDDS/FileManager")]
    public class FileIO : WebService
    {
        /// <summary>The last file each user began to fill in each workspace (user, workspace) → local path.</summary>
        internal static readonly ConcurrentDictionary<Tuple<int, int>, string> LastFill = new ConcurrentDictionary<Tuple<int, int>, string>();

        /// <summary>Creates (or empties) the file in the directory, which is made when missing, and writes the first chunk.</summary>
        [WebMethod]
        public IoResponse BeginFill(int caseContextArtifactID, [XmlElement(DataType = "base64Binary")] byte[] b, string documentDirectory, string fileName) =>
            Fill(caseContextArtifactID, documentDirectory, fileName, b, true);

        /// <summary>Appends a chunk to a file begun by BeginFill.</summary>
        [WebMethod]
        public IoResponse FileFill(int caseContextArtifactID, string documentDirectory, string fileName, [XmlElement(DataType = "base64Binary")] byte[] b) =>
            Fill(caseContextArtifactID, documentDirectory, fileName, b, false);

        [WebMethod]
        public void RemoveFill(int caseContextArtifactID, string documentDirectory, string fileName)
        {
            Workspace(caseContextArtifactID);
            File.Delete(Path.Combine(TransferStore.ToLocal(documentDirectory), TransferStore.PlainName(fileName)));
        }

        /// <summary>Deletes a file of the workspace's default file location (the share's top folder).</summary>
        [WebMethod]
        public void RemoveTempFile(int caseContextArtifactID, string fileName)
        {
            Workspace(caseContextArtifactID);
            File.Delete(Path.Combine(TransferStore.ToLocal(TransferStore.ShareUnc), TransferStore.PlainName(fileName)));
        }

        [WebMethod]
        [return: XmlArrayItem("ArrayOfString")]
        [return: XmlArrayItem(NestingLevel = 1)]
        public string[][] GetDefaultRepositorySpaceReport(int caseContextArtifactID)
        {
            Workspace(caseContextArtifactID);
            return TransferStore.SpaceReport(TransferStore.ShareUnc, TransferStore.LocalRoot);
        }

        /// <summary>The BCP share of a workspace, or of the instance for -1.</summary>
        [WebMethod]
        public string GetBcpSharePath(int appID)
        {
            Workspace(appID);
            return TransferStore.BcpShareUnc;
        }

        [WebMethod]
        [return: XmlArrayItem("ArrayOfString")]
        [return: XmlArrayItem(NestingLevel = 1)]
        public string[][] GetBcpShareSpaceReport(int appID)
        {
            Workspace(appID);
            string local = TransferStore.ToLocal(TransferStore.BcpShareUnc);
            Directory.CreateDirectory(local);
            return TransferStore.SpaceReport(TransferStore.BcpShareUnc, local);
        }

        /// <summary>True when a file can be written to and removed from the BCP share.</summary>
        [WebMethod]
        public bool ValidateBcpShare(int appID)
        {
            Workspace(appID);
            try
            {
                string probe = Path.Combine(TransferStore.ToLocal(TransferStore.BcpShareUnc), Guid.NewGuid().ToString());
                Directory.CreateDirectory(Path.GetDirectoryName(probe));
                File.WriteAllText(probe, "");
                File.Delete(probe);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        IoResponse Fill(int workspaceId, string documentDirectory, string fileName, byte[] chunk, bool begin)
        {
            int user = Workspace(workspaceId);
            try
            {
                string directory = TransferStore.ToLocal(documentDirectory), path = Path.Combine(directory, TransferStore.PlainName(fileName));
                if (begin)
                    Directory.CreateDirectory(directory);
                using (var stream = new FileStream(path, begin ? FileMode.Create : FileMode.Open, FileAccess.Write))
                {
                    stream.Seek(0, SeekOrigin.End);
                    stream.Write(chunk ?? new byte[0], 0, chunk?.Length ?? 0);
                }
                if (begin)
                    LastFill[Tuple.Create(user, workspaceId)] = path;
                return new IoResponse { Success = true, Filename = fileName };
            }
            catch (Exception e)
            {
                return new IoResponse { Success = false, ErrorMessage = e.Message, ErrorText = e.ToString() };
            }
        }

        /// <summary>The signed-in user, when the workspace exists (-1: the instance).</summary>
        static int Workspace(int workspaceId)
        {
            int user = WebApiSession.RequireUser();
            if (workspaceId != -1 && !TransferStore.WorkspaceExists(workspaceId))
                throw new ArgumentException("No workspace " + workspaceId);
            return user;
        }
    }
}
