/*
 * Implements a Relativity mass operation that deletes each selected evidence item together with
 * the records tied to it in a fixed list of related object types. The validate, pre and post hooks
 * only return success with a fixed text, so the work happens in DoBatch, which walks the batch's
 * artifact IDs and calls DeleteEverythingForEvidence for each one. For every object type, that
 * method looks up the type by GUID through the API client, queries the workspace database for
 * matching artifact IDs, and mass-deletes them with cascade. Failure text travels back to DoBatch
 * through the CurrentMessage field.
 */
using Relativity.API;

using System;
using System.Runtime.InteropServices;
using kCura.MassOperationHandlers;
using kCura.Relativity.Client;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;

namespace DalteNixMassOperationDelete
{
    [Guid("C3ED7B76-DB2A-4A03-A9A9-299B34832C7D")]
    [Description("Delete Evidence Item")]
    internal class DalteNixMassOperationDelete : MassOperationHandler
    {

        /// <summary>
        /// Shared between DeleteEverythingForEvidence and DoBatch; it is reset for each evidence
        /// item and is read by DoBatch only after a false return.
        /// </summary>
        private string CurrentMessage;

        /// <summary>
        /// No check is made on the selection; the hook always succeeds and only shows the warning
        /// text.
        /// </summary>
        public override kCura.EventHandler.Response ValidateSelection()
        {
            return new kCura.EventHandler.Response
            {
                Success = true,
                Message = "WARNING: This operation permanantly removes the selected evidence items and ALL information in ALL DalteNix tabs. Please be certain you wish to proceed."
            };
        }

        /// <summary>
        /// Like ValidateSelection, this always succeeds and only repeats the warning.
        /// </summary>
        public override kCura.EventHandler.Response ValidateLayout()
        {
            return new kCura.EventHandler.Response
            {
                Success = true,
                Message = "WARNING: This operation permanantly removes the selected evidence items and ALL information in ALL DalteNix tabs. Please be certain you wish to proceed."
            };
        }

        public override kCura.EventHandler.Response PreMassOperation()
        {
            return new kCura.EventHandler.Response
            {
                Success = true,
                Message = "Successful Pre Execute Operation method"
            };
        }

        public override kCura.EventHandler.Response DoBatch()
        {
            kCura.EventHandler.Response response = new kCura.EventHandler.Response();

            this.ChangeStatus("Batch is executing");

            // Processing stops at the first failing item, so with batch IDs 101, 102 and 103 where
            // 102 fails, 101 stays deleted and counted, 102 may be partly deleted, and 103 is
            // never attempted.
            foreach (int evidenceartifactid in this.BatchIDs)
            {
                if (!DeleteEverythingForEvidence(evidenceartifactid))
                {
                    response.Success = false;
                    response.Message = CurrentMessage;
                    this.ChangeStatus(CurrentMessage);
                    return response;
                }
                else
                {
                    this.ChangeStatus("Finished deleting for artifact id " + evidenceartifactid.ToString());
                    // The count rises only once every step for the item has succeeded.
                    this.IncrementCount(1);
                }
            }
            response.Success = true;
            return response;
        }

        /// <summary>
        /// The success text is fixed and does not depend on how the batches ended.
        /// </summary>
        public override kCura.EventHandler.Response PostMassOperation()
        {
            return new kCura.EventHandler.Response
            {
                Success = true,
                Message = "Successfully removed selected evidence items and associated data from all AFV tabs"
            };
        }

        private bool DeleteEverythingForEvidence(int EvidenceArtifactID)
        {
            // Each key has two uses: with spaces removed it becomes the table name, so "Forensic
            // View Red Flag" is queried as eddsdbo.ForensicViewRedFlag, and it is also the label
            // in status messages. The value is the object type GUID.
            Dictionary<string, string> deletionSteps = new Dictionary<string, string>();

            CurrentMessage = "";

            deletionSteps.Add("Forensic View Red Flag", "7B8E5814-A4E9-4E14-833E-0F05C7D75F4D");
            deletionSteps.Add("Forensic View At Risk", "81662FE2-CFA4-44D9-B724-320853693F34");
            deletionSteps.Add("Forensic View Wiping", "1DE38303-6A6A-42C2-90A2-A9541212B803");
            deletionSteps.Add("Forensic View Opened", "A2FB0030-CDFE-4A4E-AF0C-64F18B8252F9");
            deletionSteps.Add("Forensic View User Activity", "B67B3963-C285-450F-A0EA-F5B3D52BD08F");
            deletionSteps.Add("Forensic View File List", "326B58C6-8383-43B1-B2DF-C0F004E69309");
            deletionSteps.Add("CFDevicesDisksVolumes", "91D36FAA-656F-43E1-BC12-9EF3D84030A1");
            deletionSteps.Add("CFRecycleBins", "81A782B1-9999-4ECB-A4D1-4826DE6A04C2");
            deletionSteps.Add("CFUserProfiles", "9EFAF15D-355B-4CA9-8ED9-F8D11DDBC81B");
            deletionSteps.Add("CFSids", "F0E25896-B566-40E8-9131-DC583232B57F");
            deletionSteps.Add("CFLinkFiles", "8456A943-5883-4539-8760-BDCF5FD51963");
            deletionSteps.Add("CFWipingTraces", "BEE31BAA-8A61-42E8-A434-EFE13089C9BA");
            deletionSteps.Add("CFED", "612A84BF-A836-4467-B40B-765CE2426E59");
            deletionSteps.Add("CFRegistryFiles", "4122F9E3-007B-48CF-AD8A-3D6D522281A3");
            deletionSteps.Add("CFRegistryArtefacts", "5403EA51-B842-4363-AA8C-7AA25EA7EE70");
            deletionSteps.Add("CFMountedDevices", "809A6D5D-99B0-422B-837B-9B1D0AB6B78A");
            deletionSteps.Add("Forensic View Structural Integrity", "1F602ED0-A4D1-498F-8E3B-A03E02C19052");
            deletionSteps.Add("Forensic View At Risk Devices", "64405401-BC88-4F4D-B8FB-DADC00879E3D");
            deletionSteps.Add("Forensic View Tree", "1C758B42-27C0-4B94-99AB-C13E8DBA3719");
            deletionSteps.Add("Forensic View Summary", "E2572FC8-68B2-4559-BFD5-3F403B332635");

            // The proxy runs as the System identity and is disposed once every step has finished
            // or one has failed.
            using (IRSAPIClient rsapiClient = this.Helper.GetServicesManager().CreateProxy<IRSAPIClient>(ExecutionIdentity.System))
            {
                // Scopes the later MassDelete calls to the active workspace.
                rsapiClient.APIOptions = new APIOptions(this.Helper.GetActiveCaseID());
                string sqlcommand = "";
                // Raw SQL runs against the active workspace's database, not through the API.
                IDBContext caseContext = this.Helper.GetDBContext(this.Helper.GetActiveCaseID());

                try
                {
                    foreach (KeyValuePair<string, string> kvp in deletionSteps)
                    {
                        //get objecttype ID
                        int? descid = rsapiClient.Repositories.ObjectType.ReadSingle(new Guid(kvp.Value)).DescriptorArtifactTypeID;

                        // If the object type has no descriptor artifact type ID, typeid becomes -1
                        // and is passed unchanged to MassDeleteOptions.
                        int typeid = 0;
                        if (descid.HasValue)
                        {
                            typeid = (int)descid;
                        }
                        else
                        {
                            typeid = -1;
                        }

                        // Most tables are matched on their EvidenceReference column. For evidence
                        // 1234, the summary step instead runs "select artifactid from
                        // eddsdbo.ForensicViewSummary where artifactid = 1234".
                        if (kvp.Key != "Forensic View Summary")
                        {
                            sqlcommand = "select artifactid from eddsdbo." + kvp.Key.Replace(" ", "") + " where [EvidenceReference] = " + EvidenceArtifactID.ToString();
                        }
                        else //Special case for object with the Evidence field being the object's own Artifact ID
                        {
                            sqlcommand = "select artifactid from eddsdbo." + kvp.Key.Replace(" ", "") + " where artifactid = " + EvidenceArtifactID.ToString();
                        }

                        DataTable ExecuteResultsDataTable = caseContext.ExecuteSqlStatementAsDataTable(sqlcommand);

                        List<int> objectstodelete = new List<int>();
                        foreach (DataRow SingleRow in ExecuteResultsDataTable.Rows)
                        {
                            // Field<int> expects the artifactid column to hold a non-null integer.
                            objectstodelete.Add(SingleRow.Field<int>("artifactid"));
                        }
                        // Clearing the text here means the catch block adds SQL only when the
                        // exception came from running the query or reading its rows.
                        sqlcommand = "";

                        MassDeleteOptions deleteOptions = new MassDeleteOptions(typeid);

                        // cascade delete the children
                        deleteOptions.CascadeDelete = true;

                        // submit a mass operation job
                        ResultSet result = rsapiClient.MassDelete(rsapiClient.APIOptions, deleteOptions, objectstodelete);

                        // Object types deleted earlier for this evidence item stay deleted when a
                        // later type fails.
                        if (!result.Success)
                        {
                            CurrentMessage = "Deletion for evidence artifactid " + EvidenceArtifactID.ToString() + " FAILED: " + result.Message;
                            return false;
                        }

                        this.ChangeStatus("Deleted " + kvp.Key + " records for Artifact ID " + EvidenceArtifactID.ToString());
                        // On success this text is built up but never shown by DoBatch.
                        CurrentMessage += "Deletion for object " + kvp.Key + " for evidence artifactid " + EvidenceArtifactID.ToString() + " completed";
                    }
                }
                catch (Exception ex)
                {
                    // The exception text is followed by the SQL that was running, if any.
                    CurrentMessage = "Mass delete failed: " + ex.Message + " ";
                    CurrentMessage += sqlcommand;
                    return false;
                }
            }

            // True only after every object type in the list was deleted without error.
            return true;
        }
    }
}
