/*
 * Describes a matter: beyond MatterRef's ID and name, it holds a number, client, status choice,
 * creator, modifier, their timestamps, keywords and notes. Each property carries one or more
 * DataLocation attributes. Properties of a reference type carry several of them, with a last
 * argument such as "ArtifactID", "Name" or "Guids".
 */
using Relativity.Kepler.Services;
using Relativity.Services.Choice;
using Relativity.Services.Client;
using Relativity.Services.User;
using System;

namespace Relativity.Services.Matter
{
    [PDVMagic]
    public class Matter : MatterRef
    {
        /// <summary>
        /// Client and Status are created empty here, so they start non-null. SystemCreatedBy and
        /// SystemLastModifiedBy are not created, so they stay null until assigned.
        /// </summary>
        public Matter() : base()
        {
            Client = new ClientRef();
            Status = new ChoiceRef();
        }

        [DataLocation("ExtendedMatter", "Number", "Number", FieldType.FixedLengthText, (int)ArtifactType.Matter)]
        public string Number { get; set; }

        /// <summary>
        /// The client has two entries, one for its ID ("ClientArtifactID") and one for its name
        /// ("ClientName").
        /// </summary>
        [DataLocation("ExtendedMatter", "ClientArtifactID", "Client", FieldType.WholeNumber, (int)ArtifactType.Matter, "ArtifactID")]
        [DataLocation("ExtendedMatter", "ClientName", "ClientName", FieldType.FixedLengthText, (int)ArtifactType.Matter, "Name")]
        public ClientRef Client { get; set; }

        /// <summary>
        /// Status has three entries: an ArtifactID one that also sets FieldCodeTypeID, a Name one,
        /// and one with a different argument list. That last entry ends in "Guids", then lists
        /// "ArtifactID", "ExtendedMatter" and "StatusCodeArtifactID".
        /// </summary>
        [DataLocation("ExtendedMatter", "StatusCodeArtifactID", "Status", FieldType.WholeNumber, (int)ArtifactType.Matter, "ArtifactID",
            FieldCodeTypeID = 6)]
        [DataLocation("ExtendedMatter", "StatusName", "StatusName", FieldType.FixedLengthText, (int)ArtifactType.Matter, "Name")]
        [DataLocation("ArtifactGuid", "ArtifactGuid", "StatusGuids", (int)ArtifactType.Matter, "Guids", "ArtifactID", "ExtendedMatter", "StatusCodeArtifactID")]
        public ChoiceRef Status { get; set; }

        [DataLocation("ExtendedMatter", "CreatedBy", "SystemCreatedBy", FieldType.WholeNumber, (int)ArtifactType.Matter, "ArtifactID")]
        [DataLocation("ExtendedMatter", "CreatedByName", "SystemCreatedByName", FieldType.FixedLengthText, (int)ArtifactType.Matter, "Name")]
        public UserRef SystemCreatedBy { get; set; }

        [DataLocation("ExtendedMatter", "CreatedOn", "SystemCreatedOn", FieldType.Date, (int)ArtifactType.Matter)]
        public DateTime SystemCreatedOn { get; set; }

        [DataLocation("ExtendedMatter", "LastModifiedBy", "SystemLastModifiedBy", FieldType.WholeNumber, (int)ArtifactType.Matter, "ArtifactID")]
        [DataLocation("ExtendedMatter", "LastModifiedByName", "SystemLastModifiedByName", FieldType.FixedLengthText, (int)ArtifactType.Matter, "Name")]
        public UserRef SystemLastModifiedBy { get; set; }

        [DataLocation("ExtendedMatter", "LastModifiedOn", "SystemLastModifiedOn", FieldType.Date, (int)ArtifactType.Matter)]
        public DateTime SystemLastModifiedOn { get; set; }

        [DataLocation("ExtendedMatter", "Keywords", "Keywords", FieldType.FixedLengthText, (int)ArtifactType.Matter)]
        public string Keywords { get; set; }

        /// <summary>
        /// Notes is tagged LongText, while the other string properties here use FixedLengthText.
        /// </summary>
        [DataLocation("ExtendedMatter", "Notes", "Notes", FieldType.LongText, (int)ArtifactType.Matter)]
        public string Notes { get; set; }
    }
}
