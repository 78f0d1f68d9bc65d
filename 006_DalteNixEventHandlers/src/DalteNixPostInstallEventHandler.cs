/*
 * Seeds a workspace with six configuration records when the application is installed into it.
 * Execute passes the active workspace ID to CreateConfigSettings. That method builds an in-memory
 * list of settings, each with a name, value, description and initial value. It then creates one
 * object of the config type per setting through an API proxy running as System. Failures come back
 * as accumulated text rather than exceptions, and Execute treats any non-empty text as failure.
 */
using System;
using System.Collections.Generic;
using kCura.EventHandler;
using kCura.EventHandler.CustomAttributes;
using kCura.Relativity.Client;
using kCura.Relativity.Client.DTOs;
using System.Runtime.InteropServices;

namespace DalteNix.EventHandlers
{
    [RunOnce(true)]
    [Description("DalteNix post install event handler to create management tables")]
    [RunTarget(Helper.RunTargets.Workspace)]
    [Guid("CB422AEC-1858-4639-8F35-08E630F1E6C4")]
    public class DalteNixPostInstallEventHandler : PostInstallEventHandler
    {
        /// <summary>
        /// Type GUID that each created settings object is tagged with, so the object type is
        /// matched by GUID rather than by name.
        /// </summary>
        public const string ConfigObjectTypeGuid = "c7d3f746-e268-4018-b956-017de5837a45";


        /// <summary>
        /// Success is decided by the message. An empty message means success, so both the exception
        /// path and any per-setting error text end as a failed response.
        /// </summary>
        public override Response Execute()
        {
            var retVal = new Response();
            retVal.Message = "";
            retVal.Success = true;
            try { 
                retVal.Message += CreateConfigSettings(Helper.GetActiveCaseID());
            } catch (Exception e) { 
                retVal.Success = false;
                // Assigns rather than appends, so only the exception text is reported.
                retVal.Message = "Fatal Uncaught Exception: " + e.Message;
            }
            // Example: if two creates fail, the message holds "Error: …Error: …" and Success
            // becomes false. Only when every create succeeded is the success text set.
            if (retVal.Message == "")
            {
                retVal.Message = "Successfully created config setting entries";
            } else {
                retVal.Success = false;
            }
            return retVal;
           
        }

        /// <summary>
        /// Returns an empty string when all entries were created, else the concatenated error text.
        /// Exceptions raised in the body do not escape, because the whole body is caught.
        /// </summary>
        private string CreateConfigSettings(int workspace)
        {
            string retVal = "";
            try
            {
                // Each entry starts with Value equal to InitialValue.
                List<SettingsClass> settings = new List<SettingsClass>();
                settings.Add(new SettingsClass { SettingName = "Graph History Months", Value = "3", Description = "The number of months of history to show in the deletion graph tab. This will be the number of months shown prior to the \"Graph Pivot Date\"", InitialValue = "3" });
                settings.Add(new SettingsClass { SettingName = "Graph Pivot Date", Value = "Acquisition Date", Description = "The maximum date shown on the deletion graphs. To use the dates associated with each evidence item - enter \"Acquisition Date\" or \"Data Date\". To always use the current date, enter \"Today\". To use a specific date for all evidence items enter that date in this format: yyyy/mm/dd e.g. 2017/12/25", InitialValue = "Acquisition Date" });
                settings.Add(new SettingsClass { SettingName = "Pivot Date For Recent", Value = "Data Date", Description = "The date to use when doing any \"Recent\" analysis - i.e. \"Recently Created User Profile\" or \"Recently Installed OS\". To use the dates associated with each evidence item - enter \"Acquisition Date\" or \"Data Date\". To always use the current date, enter \"Today\". To use a specific date for all evidence items enter that date in this format: yyyy/mm/dd e.g. 2017/12/25", InitialValue = "Data Date" });
                settings.Add(new SettingsClass { SettingName = "Recent History Months", Value = "3", Description = "The number of months to consider when doing \"Recent\" analysis.", InitialValue = "3" });
                settings.Add(new SettingsClass { SettingName = "Old Threshold", Value = "36", Description = "The number of months after which something is considered suspiciously \"old\". E.g. A red flag will be thrown if a user profile was created more than X months ago.", InitialValue = "36" });
                settings.Add(new SettingsClass { SettingName = "Do Delete All", Value = "false", Description = "DEBUG - Completly clear all data from the DalteNix App in this workspace. WARNING: DATA WILL BE REMOVED FROM RELATIVITY AND WILL NOT BE RECOVERED", InitialValue = "false" });
                // Creates records under the System identity rather than the installing user's. The
                // proxy is disposed when the using block ends.
                using (var proxy = Helper.GetServicesManager().CreateProxy<IRSAPIClient>(Relativity.API.ExecutionIdentity.System))
                {
                    // Scopes every repository call made through this proxy to the target
                    // workspace.
                    proxy.APIOptions = new APIOptions(workspace);
                    foreach (SettingsClass setting in settings)
                    {
                        RDO newObject = new RDO();
                        newObject.ArtifactTypeGuids.Add(new Guid(ConfigObjectTypeGuid));
                        // The text identifier comes from the current clock ticks, not from the
                        // setting name.
                        newObject.TextIdentifier = DateTime.Now.Ticks.ToString();
                        // These field names are matched by text against the fields of the config
                        // object type.
                        newObject.Fields.Add(new FieldValue("Setting Name", setting.SettingName));
                        newObject.Fields.Add(new FieldValue("Value", setting.Value));
                        newObject.Fields.Add(new FieldValue("Description", setting.Description));
                        newObject.Fields.Add(new FieldValue("Initial Value", setting.InitialValue));
                        WriteResultSet<RDO> writeResult = proxy.Repositories.RDO.Create(newObject);
                        // A failed create is recorded and the loop moves on, so later settings are
                        // still attempted and earlier ones stay created.
                        if (!writeResult.Success)
                        {
                            retVal += "Error: " + writeResult.Message;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Replaces any per-setting errors gathered so far with the exception message.
                retVal = "Error creating setting entries: " + e.Message;
            }
            return retVal;

        }

    }

    /// <summary>
    /// Holds one setting's four text values until they are copied into the new object's fields.
    /// </summary>
    class SettingsClass
    {
        public string SettingName { get; set; }
        public string Description { get; set; }
        public string InitialValue { get; set; }
        public string Value { get; set; }
    }
}
