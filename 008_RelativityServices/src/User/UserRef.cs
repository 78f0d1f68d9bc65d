namespace Relativity.Services.User
{
    /// <summary>
    /// Define class for User Ref DTO
    /// </summary>
    public class UserRef
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserRef"/> class.
        /// </summary>
        public UserRef()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserRef"/> class.
        /// </summary>
        public UserRef(int artifactID)
        {
            // ArtifactID defaults to 0 when the parameterless constructor is used, and Name stays
            // null.
            this.ArtifactID = artifactID;
        }

        /// <summary>
        /// Gets or sets the user's artifact id
        /// </summary>
        public int ArtifactID { get; set; }

        /// <summary>
        /// Gets or sets the user's full name
        /// </summary>
        public string Name { get; set; }
    }
}
