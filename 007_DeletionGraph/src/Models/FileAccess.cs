/*
 * Holds one custodian's and evidence item's file counts grouped three ways, by drive, user ID and
 * extension, with their names, colour lists and one flag per grouping.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace DeletionGraph.Models
{
    public class FileAccess
    {
        public string Custodian { get; set; }
        public string Evidence { get; set; }
        /// <summary>
        /// No constructor sets the list properties, so each stays null until a caller assigns it.
        /// </summary>
        public List<int> Per_Drive_FileCount { get; set; }
        public List<int> Per_User_FileCount { get; set; }
        public List<int> ExtensionCount { get; set; }
        public List<string> DriveNames { get; set; }
        public List<string> UserIDs { get; set; }
        public List<string> Extensions { get; set; }
        public Boolean usergraph { get; set; }
        public Boolean drivegraph { get; set; }
        public Boolean extensiongraph { get; set; }
        public string Custodian_name { get; set; }
        public List<string> Per_Drive_Colours { get; set; } //Colors for each drive name
        public List<string> Per_User_Colours { get; set; } //Colors for each user ID
        public List<string> Extension_Colours { get; set; } //Colors for each extension
        public Int32 id { get; set; }
    }
}
