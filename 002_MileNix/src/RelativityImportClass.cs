/*
 * Wraps the Relativity Import API to log in with a password protected by Windows DPAPI, list
 * workspaces, pick one, and bulk-load DataTable rows into an object type in that workspace. Only
 * Login assigns iapi, and the other methods call through it. SetWorkspace stores the workspace ID
 * that the later lookups use; it stays 0 until set. LoadDataTable starts an import job and then
 * polls shared fields that its OnComplete and OnFatalException handlers set, so it blocks until
 * one of them reports. RelativityDetails carries the connection settings and the encrypted
 * credentials.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using kCura.Relativity.DataReaderClient;
using kCura.Relativity.ImportAPI;
using kCura.Relativity.ImportAPI.Data;
using DataTable = System.Data.DataTable;
using DataColumn = System.Data.DataColumn;

namespace MileNix
{
    class RelativityImportClass
    {
        public ImportAPI iapi;
        /// <summary>
        /// Maps object type names to artifact type IDs for the selected workspace; GetArtifactTypes
        /// fills it.
        /// </summary>
        public Dictionary<string, int> DalteNixArtifactTypes;

        private RelativityDetails relativitydetails;
        private int SelectedWorkspaceArtifactID = 0;
        /// <summary>
        /// These three fields are shared between LoadDataTable, which polls them, and the job event
        /// handlers, which set them.
        /// </summary>
        private bool CurrentImportJobFinished = false;
        private bool CurrentImportJobSuccessful = false;
        private string CurrentImportJobMessage;

        public RelativityImportClass(RelativityDetails relativitydetails)
        {
            this.relativitydetails = relativitydetails;
        }
        public bool Login()
        {
            try
            {
                // CurrentUser scope means only the Windows account that protected the bytes can
                // unprotect them, and only with the same Entropy bytes; a failure throws and is
                // caught below, so Login returns false.
                string Password_UnProtected = Encoding.UTF8.GetString(ProtectedData.Unprotect(
                    relativitydetails.Password_Encrypted,
                    relativitydetails.Entropy,
                    DataProtectionScope.CurrentUser
                    )
                    );

                iapi = new ImportAPI(
                    relativitydetails.Username,
                    Password_UnProtected,
                    relativitydetails.WebAPIURL
                    );

                return true;
            }
            catch (Exception ex)
            {
                // If building the detailed message fails, a shorter message with only ex.Message
                // is logged instead.
                try
                { Logger.log("Could not log in to Relativity: " + ex.Message + " - " + ex.InnerException + " - " + ex.Source + " - " + ex.StackTrace); }
                catch
                { Logger.log("Could not log in to Relativity: " + ex.Message + ". Additionally an error was encountered when retrieving the error details"); }
                
                return false;
            }
        }
        /// <summary>
        /// Searches the workspace's uploadable artifact types for the name "Forensic View Summary".
        /// Any exception also returns false, so false does not separate a missing type from an
        /// error.
        /// </summary>
        public bool HasAFVInstalled()
        {
            bool hasAFVInstalled = false;
            try
            {
                foreach (ArtifactType at in iapi.GetUploadableArtifactTypes(SelectedWorkspaceArtifactID))
                {
                    if (at.Name == "Forensic View Summary")
                    { 
                        hasAFVInstalled = true;
                        break;
                    }
                }
                return hasAFVInstalled;
            }
            catch
            {
                return false;
            }
        }
        public Dictionary<int, string> GetWorkspaceNames()
        {
            try
            {
                Dictionary<int, string> WorkspaceNames = new Dictionary<int, string>();
                foreach (kCura.Relativity.ImportAPI.Data.Workspace wp in iapi.Workspaces())
                {
                    try
                    {
                        // Add throws on a duplicate ArtifactID; the empty catch skips that
                        // workspace and keeps the first name.
                        WorkspaceNames.Add(wp.ArtifactID, wp.Name);
                    }
                    catch { }
                }
                return WorkspaceNames;
            }
            catch(Exception ex)
            {
                Logger.log("Error getting workspace list: " + ex.Message);
                // Callers get null rather than an empty dictionary on failure and must check for
                // it.
                return null;
            }
        }
        public void SetWorkspace(int id)
        {
            SelectedWorkspaceArtifactID = id;
        }
        public int GetWorkspace()
        {
            return SelectedWorkspaceArtifactID;
        }
        public void GetArtifactTypes()
        {
            // The dictionary is rebuilt on each call, so IDs from an earlier workspace are
            // discarded.
            DalteNixArtifactTypes = new Dictionary<string, int>();

            // The key list is fixed here, and -1 marks a type not found. If the workspace has
            // "CFDevicesDisksVolumes" with ID 1000042, the entry becomes 1000042; otherwise it
            // stays -1.
            DalteNixArtifactTypes.Add("CFDevicesDisksVolumes", -1);

            IEnumerable<ArtifactType> artifactTypes = iapi.GetUploadableArtifactTypes(SelectedWorkspaceArtifactID);
            foreach (ArtifactType at in artifactTypes)
            {
                if (DalteNixArtifactTypes.ContainsKey(at.Name))
                {
                    DalteNixArtifactTypes[at.Name] = at.ID;
                }
            }
        }
        public bool LoadDataTable(System.Data.DataTable t, string ObjectName, string IdentifierFieldName, bool overlayOnly = false)
        {

            // An empty table returns success without looking up types or creating a job.
            if (t.Rows.Count == 0)
            {
                Logger.log("Import job finished successfully - No rows to load");
                return true;
            }

            int workspaceArtifactId = SelectedWorkspaceArtifactID;
            IEnumerable<ArtifactType> artifactTypes = iapi.GetUploadableArtifactTypes(workspaceArtifactId);
            // Single throws when zero or more than one type has this name; that exception is not
            // caught here.
            ArtifactType artifactType = artifactTypes.Single(at => at.Name.Equals(ObjectName));

            // Clears the message so text from an earlier job does not carry over.
            CurrentImportJobMessage = "";

            ImportBulkArtifactJob iobj = iapi.NewObjectImportJob(artifactType.ID);
            
            // Handlers are attached to a new job object on each call.
            iobj.OnComplete += ImportJobOnComplete;
            iobj.OnFatalException += ImportJobOnFatalException;

            //Binding Field
            int fieldArtifactId = -1;
            IEnumerable<Field> fields = iapi.GetWorkspaceFields(workspaceArtifactId, artifactType.ID);
            // The loop has no break, so the last field with a matching name wins; -1 means none
            // matched.
            foreach (Field f in fields)
            {
                if (f.Name == IdentifierFieldName)
                    fieldArtifactId = f.ArtifactID;
            }
            if (fieldArtifactId == -1)
            {
                Logger.log("Identity field " + IdentifierFieldName + " did not exist");
                return false;
            }

            iobj.Settings.SelectedIdentifierFieldName = IdentifierFieldName;
            iobj.Settings.IdentityFieldId = fieldArtifactId;
            iobj.Settings.CaseArtifactId = SelectedWorkspaceArtifactID;
            // Overlay only updates existing records matched by the identifier field; AppendOverlay
            // also creates records that do not match.
            if (overlayOnly)
                iobj.Settings.OverwriteMode = kCura.Relativity.DataReaderClient.OverwriteModeEnum.Overlay;
            else
                iobj.Settings.OverwriteMode = kCura.Relativity.DataReaderClient.OverwriteModeEnum.AppendOverlay;
            iobj.SourceData.SourceData = t.CreateDataReader(); // implements IDataReader


            Logger.log("Executing import to " + ObjectName + "...");

            // The flag is cleared before Execute so the wait loop below runs until a handler sets
            // it again.
            CurrentImportJobFinished = false;
            iobj.Execute();
            // The loop checks every 100 ms with no time limit; only a handler setting the flag
            // ends it.
            while (!CurrentImportJobFinished)
                System.Threading.Thread.Sleep(100);

            if (CurrentImportJobSuccessful)
            {
                Logger.log("Import job finished successfully");
            }
            else
            {
                Logger.log("Import job to " + ObjectName + " HAD ISSUES: " + CurrentImportJobMessage);
            }

            return CurrentImportJobSuccessful;
        }


        /// <summary>
        /// Marks the job failed, stores the fatal exception's message, and releases the wait loop
        /// in LoadDataTable.
        /// </summary>
        private void ImportJobOnFatalException(JobReport jobReport)
        {
            CurrentImportJobSuccessful = false;
            CurrentImportJobFinished = true;
            CurrentImportJobMessage = jobReport.FatalException.Message;
        }
        /// <summary>
        /// Logs every error row, then decides the job's outcome: any error row marks it failed.
        /// </summary>
        private void ImportJobOnComplete(JobReport jobReport)
        {

            int errorRowCount = jobReport.ErrorRowCount;

            foreach (JobReport.RowError r in jobReport.ErrorRows)
            {
                Logger.log("Error row: " + r.RowNumber + " - " + r.Message + " - " + "Identifier: " + r.Identifier);
            }

            if (errorRowCount > 0)
            {
                CurrentImportJobSuccessful = false;
                CurrentImportJobMessage = "There were errors with " + errorRowCount + " rows. See log for details";
                CurrentImportJobFinished = true;
            }
            else
            {
                // This case means a fatal exception was already recorded. Failure is kept and the
                // message is prefixed, so a fatal "Timeout" followed by a completion with zero
                // error rows reports "FATAL: Timeout".
                if (CurrentImportJobFinished && !CurrentImportJobSuccessful)
                {
                    CurrentImportJobSuccessful = false;
                    CurrentImportJobFinished = true;
                    CurrentImportJobMessage = "FATAL: " + CurrentImportJobMessage;
                }
                else
                {
                    CurrentImportJobSuccessful = true;
                    CurrentImportJobFinished = true;
                }
            }
        }
    }
    /// <summary>
    /// Settings passed to RelativityImportClass; Password_Encrypted and Entropy must be the pair
    /// produced when the password was protected, or Login fails.
    /// </summary>
    public class RelativityDetails
    {
        public string WebAPIURL { get; set; }
        public string RESTAPIURL { get; set; }
        public string Username { get; set; }

        public byte[] Password_Encrypted { get; set; }
        public byte[] Entropy { get; set; }


        public bool Remember { get; set; }

        public bool UseImportAPI { get; set; }
    }
}
