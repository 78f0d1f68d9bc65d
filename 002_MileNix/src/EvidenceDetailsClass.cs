/*
 * Carries one evidence item's custodian details, dates and offline output settings as plain
 * settable properties; the constructor sets both names to empty strings and both dates to the
 * current local time.
 */
using System;


namespace MileNix
{
    public class EvidenceDetailsClass
    {
        public string EvidenceReference { get; set; }
        public string CustodianReference { get; set; }
        public string CustodianFirstName { get; set; }
        public string CustodianSurname { get; set; }
        public DateTime DateAcquired { get; set; }
        public DateTime DataDate { get; set; }
        public string OfflineFilePassword { get; set; }
        public string OfflineInstanceName { get; set; }
        public string OfflineFileOutputPath { get; set; }

        public EvidenceDetailsClass()
        {
            CustodianFirstName = "";
            CustodianSurname = "";
            // Local time, unlike the UTC stamps Logger writes.
            DateAcquired = DateTime.Now;
            DataDate = DateTime.Now;
        }
    }
}
