namespace Relativity.Services.View
{
    using System;
    using System.Collections.Generic;

    using Relativity.Kepler.Services;

    /// <summary>
    /// Class that identifies a view
    /// </summary>
    public class ViewRef
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ViewRef"/> class.
        /// </summary>
        public ViewRef()
        {
            // Guids is created here, and the int constructor chains through this one, so both
            // constructors give a non-null list.
            this.Guids = new List<Guid>();
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="ViewRef"/> class.
		/// </summary>
		public ViewRef(int artifactID) : this()
		{
			this.ArtifactID = artifactID;
		}

        /// <summary>
        /// Gets or sets  the artifact identifier of the view.
        /// </summary>
        [DataLocation("ExtendedView", "ArtifactID", "ArtifactID", FieldType.WholeNumber, (int)ArtifactType.View, "", "", "", "ArtifactID")]
        public int ArtifactID { get; set; }

        /// <summary>
        /// Gets or sets the name of the view
        /// </summary>
        [DataLocation("ExtendedView", "Name", "Name", FieldType.FixedLengthText, (int)ArtifactType.View, "", "", "", "Name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the guid of the view
        /// </summary>
        [DataLocation("ArtifactGuid", "ArtifactGuid", "ArtifactGuid", FieldType.MultipleObject, (int)ArtifactType.View, "", "", "", "Guids", MultipleObjectDataSourceJoinOn = "ArtifactID", MultipleObjectParentDataSource = "ExtendedView", MultipleObjectParentDataSourceJoinTo = "ArtifactID")]
        public List<Guid> Guids { get; set; }
    }
}
