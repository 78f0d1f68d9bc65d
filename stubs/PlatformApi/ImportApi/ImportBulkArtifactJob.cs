// Stands in for the platform Import API's object import job: writes rows of a data reader into a workspace table.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using kCura.Relativity.ImportAPI;
using PlatformApi;

namespace kCura.Relativity.DataReaderClient
{
    public enum OverwriteModeEnum { Append, Overlay, AppendOverlay }

    public class ImportSettings
    {
        public string SelectedIdentifierFieldName { get; set; }
        public int IdentityFieldId { get; set; }
        public int CaseArtifactId { get; set; }
        public OverwriteModeEnum OverwriteMode { get; set; }
    }

    public class ImportDataSource
    {
        public IDataReader SourceData { get; set; }
    }

    public class JobReport
    {
        public class RowError
        {
            public long RowNumber { get; set; }
            public string Message { get; set; }
            public string Identifier { get; set; }
        }

        public Exception FatalException { get; set; }
        public IList<RowError> ErrorRows { get; } = new List<RowError>();
        public int ErrorRowCount => ErrorRows.Count;
    }

    public delegate void OnCompleteEventHandler(JobReport jobReport);
    public delegate void OnFatalExceptionEventHandler(JobReport jobReport);

    public class ImportBulkArtifactJob
    {
        readonly int artifactTypeId;

        public ImportSettings Settings { get; } = new ImportSettings();
        public ImportDataSource SourceData { get; } = new ImportDataSource();
        public event OnCompleteEventHandler OnComplete;
        public event OnFatalExceptionEventHandler OnFatalException;

        internal ImportBulkArtifactJob(int artifactTypeId)
        {
            this.artifactTypeId = artifactTypeId;
        }

        /// <summary>
        /// Imports every row in-line, then raises OnComplete; a failure of the whole job raises
        /// OnFatalException. Rows are matched on the identity field: Overlay only updates, Append only
        /// creates, AppendOverlay does either. A row that cannot be written becomes a row error.
        /// </summary>
        public void Execute()
        {
            JobReport report = new JobReport();
            try
            {
                // This stub imports in-line and commits each row in its own transaction. It raises
                // only OnFatalException and OnComplete, while the real job also has OnMessage,
                // OnProgress and OnError events, the last raised for each row error.
                using (var store = new WorkspaceStore(Settings.CaseArtifactId))
                {
                    var type = store.ObjectType(artifactTypeId) ?? throw new ArgumentException("No object type " + artifactTypeId);
                    var identity = type.Fields.FirstOrDefault(f => f.ArtifactID == Settings.IdentityFieldId) ?? throw new ArgumentException("No field " + Settings.IdentityFieldId + " on " + type.Name);
                    IDataReader reader = SourceData.SourceData;
                    long rowNumber = 0;
                    while (reader.Read())
                    {
                        rowNumber++;
                        string identifier = "";
                        try
                        {
                            var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                            for (int i = 0; i < reader.FieldCount; i++)
                                values[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                            identifier = values.TryGetValue(identity.Name, out object id) && id != null ? id.ToString() : "";
                            if (identifier == "")
                                throw new Exception("The identifier " + identity.Name + " is empty");
                            using (var tx = store.Connection.BeginTransaction())
                            {
                                ImportStore.ImportRow(store, type, identity, identifier, values, Settings.OverwriteMode);
                                tx.Commit();
                            }
                        }
                        catch (Exception ex)
                        {
                            report.ErrorRows.Add(new JobReport.RowError { RowNumber = rowNumber, Message = ex.Message, Identifier = identifier });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                report.FatalException = ex;
                OnFatalException?.Invoke(report);
            }
            OnComplete?.Invoke(report);
        }
    }
}
