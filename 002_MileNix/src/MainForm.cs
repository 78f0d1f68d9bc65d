/*
 * Builds the loader's window and drives Loader from it. Sign in passes the typed details to
 * Loader.SignIn and fills the workspace list. Picking a workspace asks Loader.SelectWorkspace
 * whether the application is installed, and Upload passes the evidence details and folder to
 * Loader.Load. Each of these runs through RunInBackground, which uses the busy flag to let only
 * one step run at a time and hands results back to the UI thread with Invoke or BeginInvoke. A 250
 * ms timer copies log text and Loader's table counters into the window, so progress shows while
 * the worker runs.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace MileNix
{
    /// <summary>
    /// The loader's one window: connection and sign-in, workspace, evidence details, export folder,
    /// Upload, and the log with progress. Sign-in, workspace checks and uploads run on a worker thread.
    /// </summary>
    class MainForm : Form
    {
        /// <summary>
        /// Remembered sign-in details are kept per Windows user under the roaming application-data
        /// folder, and the password in them stays DPAPI-protected, as Details makes it.
        /// </summary>
        static readonly string DetailsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MileNix", "details.json");

        readonly Loader loader = new Loader();
        readonly TextBox webApiUrl = new TextBox(), restUrl = new TextBox(), username = new TextBox(), password = new TextBox { UseSystemPasswordChar = true };
        readonly CheckBox remember = new CheckBox { Text = "Remember", AutoSize = true }, useImportApi = new CheckBox { Text = "Use Import API (else REST)", AutoSize = true };
        readonly Button signIn = new Button { Text = "Sign in" }, browse = new Button { Text = "Browse..." }, upload = new Button { Text = "Upload", Enabled = false };
        readonly ComboBox workspaces = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        readonly Label installed = new Label { AutoSize = true }, progressText = new Label { AutoSize = true };
        readonly TextBox evidenceReference = new TextBox(), custodianReference = new TextBox(), custodianFirstName = new TextBox(), custodianSurname = new TextBox(), exportFolder = new TextBox();
        readonly DateTimePicker dateAcquired = new DateTimePicker(), dataDate = new DateTimePicker();
        readonly ProgressBar progress = new ProgressBar();
        readonly TextBox log = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 250 };
        /// <summary>
        /// The UI thread sets and tests this flag but the worker thread clears it, so it is
        /// volatile and the UI thread sees the cleared value.
        /// </summary>
        volatile bool busy;

        public MainForm()
        {
            Text = "MileNix";
            ClientSize = new Size(760, 640);
            TableLayoutPanel grid = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 3, AutoSize = true, Padding = new Padding(6) };
            grid.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150));
            grid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            grid.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200));
            // Each call adds exactly three controls, which fills one row of the three-column grid.
            // The blank Label stands in for a missing third cell so that the next call still
            // starts at the first column.
            void Row(string label, Control c, Control extra = null)
            {
                c.Dock = DockStyle.Fill;
                grid.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
                grid.Controls.Add(c);
                grid.Controls.Add(extra ?? new Label());
            }
            Row("Web API URL", webApiUrl, useImportApi);
            Row("REST API URL", restUrl, remember);
            Row("User", username);
            Row("Password", password, signIn);
            Row("Workspace", workspaces, installed);
            Row("Evidence reference", evidenceReference);
            Row("Custodian reference", custodianReference);
            Row("Custodian first name", custodianFirstName);
            Row("Custodian surname", custodianSurname);
            Row("Date acquired", dateAcquired);
            Row("Data date", dataDate);
            Row("Export folder", exportFolder, browse);
            Row("", progress, upload);
            Row("", progressText);
            log.Dock = DockStyle.Fill;
            // The fill-docked log is added before the top-docked grid because docking lays
            // controls out in reverse order of addition. The grid takes its height at the top
            // first, and the log fills what is left.
            Controls.Add(log);
            Controls.Add(grid);

            LoadDetails();
            signIn.Click += (s, e) => SignIn();
            workspaces.SelectedIndexChanged += (s, e) => SelectWorkspace();
            browse.Click += (s, e) =>
            {
                using (FolderBrowserDialog d = new FolderBrowserDialog { SelectedPath = exportFolder.Text })
                    if (d.ShowDialog(this) == DialogResult.OK) exportFolder.Text = d.SelectedPath;
            };
            upload.Click += (s, e) => Upload();
            timer.Tick += (s, e) => ShowProgress();
            timer.Start();
        }

        /// <summary>Fills the sign-in boxes from the remembered details, else from the config file.</summary>
        void LoadDetails()
        {
            // The config values go in first and stay unless the remembered file exists and reads.
            // A file that fails part way leaves the boxes filled up to the point of failure.
            webApiUrl.Text = ConfigurationManager.AppSettings["WebAPIURL"];
            restUrl.Text = ConfigurationManager.AppSettings["RESTAPIURL"];
            if (!File.Exists(DetailsFile)) return;
            try
            {
                RelativityDetails d = JsonConvert.DeserializeObject<RelativityDetails>(File.ReadAllText(DetailsFile));
                webApiUrl.Text = d.WebAPIURL;
                restUrl.Text = d.RESTAPIURL;
                username.Text = d.Username;
                // Unprotect succeeds only for the same Windows user and with the entropy stored
                // beside the ciphertext. Otherwise it throws, and the catch below logs the
                // failure.
                password.Text = Encoding.UTF8.GetString(ProtectedData.Unprotect(d.Password_Encrypted, d.Entropy, DataProtectionScope.CurrentUser));
                remember.Checked = d.Remember;
                useImportApi.Checked = d.UseImportAPI;
            }
            catch (Exception ex)
            {
                Logger.log("Could not read the remembered details: " + ex.Message);
            }
        }

        /// <summary>The password is only held protected, with fresh entropy for each sign-in.</summary>
        RelativityDetails Details()
        {
            // Each call draws 16 new random bytes, so every sign-in protects the password afresh.
            // Loader.SignIn unprotects it with this same entropy, which the details object
            // carries.
            byte[] entropy = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) rng.GetBytes(entropy);
            return new RelativityDetails
            {
                WebAPIURL = webApiUrl.Text.Trim(),
                RESTAPIURL = restUrl.Text.Trim(),
                Username = username.Text.Trim(),
                Entropy = entropy,
                Password_Encrypted = ProtectedData.Protect(Encoding.UTF8.GetBytes(password.Text), entropy, DataProtectionScope.CurrentUser),
                Remember = remember.Checked,
                UseImportAPI = useImportApi.Checked
            };
        }

        void SignIn()
        {
            RelativityDetails details = Details();
            // The file is written or deleted before sign-in is tried, so the details are
            // remembered even when sign-in then fails.
            if (details.Remember)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(DetailsFile));
                File.WriteAllText(DetailsFile, JsonConvert.SerializeObject(details));
            }
            else if (File.Exists(DetailsFile))
                File.Delete(DetailsFile);

            RunInBackground(() =>
            {
                Dictionary<int, string> names = loader.SignIn(details);
                // Invoke runs on the UI thread and waits, so the list is rebuilt before the
                // worker's finally block turns the buttons back on.
                Invoke((Action)(() =>
                {
                    workspaces.Items.Clear();
                    installed.Text = "";
                    if (names == null)
                    {
                        Logger.log("Sign-in failed");
                        return;
                    }
                    Logger.log("Signed in; " + names.Count + " workspaces");
                    // Workspaces are listed by name, and WorkspaceItem.ToString adds the artifact
                    // id. Two workspaces that share a name therefore stay apart, e.g. 'Case A
                    // (1017)'.
                    foreach (KeyValuePair<int, string> w in names.OrderBy(w => w.Value))
                        workspaces.Items.Add(new WorkspaceItem { ArtifactID = w.Key, Name = w.Value });
                }));
            });
        }

        void SelectWorkspace()
        {
            WorkspaceItem w = workspaces.SelectedItem as WorkspaceItem;
            // No check starts when nothing is selected or while another step runs. Upload stays
            // off until the check answers.
            if (w == null || busy) return;
            upload.Enabled = false;
            installed.Text = "checking...";
            RunInBackground(() =>
            {
                bool ok = loader.SelectWorkspace(w.ArtifactID);
                Invoke((Action)(() =>
                {
                    installed.Text = ok ? "application installed" : "application NOT installed";
                    upload.Enabled = ok;
                }));
            });
        }

        void Upload()
        {
            // The details and folder are read from the controls here on the UI thread, because the
            // worker thread must not touch controls.
            EvidenceDetailsClass ev = new EvidenceDetailsClass
            {
                EvidenceReference = evidenceReference.Text.Trim(),
                CustodianReference = custodianReference.Text.Trim(),
                CustodianFirstName = custodianFirstName.Text.Trim(),
                CustodianSurname = custodianSurname.Text.Trim(),
                DateAcquired = dateAcquired.Value,
                DataDate = dataDate.Value
            };
            string folder = exportFolder.Text.Trim();
            if (!Directory.Exists(folder))
            {
                Logger.log("Export folder " + folder + " does not exist");
                return;
            }
            RunInBackground(() => Logger.log(loader.Load(folder, ev) ? "Upload finished" : "Upload did not finish"));
        }

        /// <summary>Runs one step on a worker thread, with the buttons off while it runs.</summary>
        void RunInBackground(Action step)
        {
            // All callers are UI event handlers, so busy is tested and set on one thread and two
            // steps never overlap.
            if (busy) return;
            busy = true;
            signIn.Enabled = upload.Enabled = false;
            new Thread(() =>
            {
                // Any exception from the step is logged here rather than left to end the process.
                try { step(); }
                catch (Exception ex) { Logger.log("Error: " + ex.Message); }
                finally
                {
                    busy = false;
                    // Upload's state is rebuilt from the install label, so this text must match
                    // the one SelectWorkspace writes when a check passes.
                    BeginInvoke((Action)(() => { signIn.Enabled = true; upload.Enabled = workspaces.SelectedItem != null && installed.Text == "application installed"; }));
                }
            }) { IsBackground = true }.Start();
        }

        void ShowProgress()
        {
            string messages = Logger.GetMessages();
            // Runs every 250 ms on the UI thread. Any text that Logger.GetMessages returns is
            // appended with a line break.
            if (messages != "") log.AppendText(messages + Environment.NewLine);
            if (loader.TablesTotal > 0)
            {
                // Maximum is set before Value, and Value is capped at the total, because a
                // ProgressBar throws when Value exceeds Maximum. For example, 6 of 6 tables shows
                // a full bar.
                progress.Maximum = loader.TablesTotal;
                progress.Value = Math.Min(loader.TablesDone, loader.TablesTotal);
                RelativityRESTAPI rest = loader.Rest;
                // Row counts are shown only when the REST client does the loading, e.g. 'Forensic
                // View Summary 120/500 rows - table 1 of 6'.
                progressText.Text = loader.CurrentTable + (loader.Import == null && rest != null ? " " + rest.CurrentDoneRows + "/" + rest.CurrentTotalRows + " rows" : "")
                    + " - table " + loader.TablesDone + " of " + loader.TablesTotal;
            }
        }

        class WorkspaceItem
        {
            public int ArtifactID;
            public string Name;
            public override string ToString() { return Name + " (" + ArtifactID + ")"; }
        }
    }
}
