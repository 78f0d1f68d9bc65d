namespace Relativity.Services.User
{
    /// <summary>
    /// Define class for User DTO
    /// </summary>
    public class User : UserRef
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="User"/> class.
        /// </summary>
        public User()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="User"/> class.
        /// </summary>
        public User(int artifactID)
            : base(artifactID)
        {
        }

        /// <summary>
        /// Gets or sets the user's First Name
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the user's Last Name
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets the user's item list page length
        /// </summary>
        public int ItemListPageLength { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show filters
        /// </summary>
        public bool ShowFilters { get; set; }
    }
}
