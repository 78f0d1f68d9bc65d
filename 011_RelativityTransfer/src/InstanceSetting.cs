namespace Relativity.Transfer
{
    /// <summary>
    /// Represents a value of instance setting.
    /// </summary>
    public class InstanceSetting
    {
        /// <summary>
        /// Creates a new instance of <see cref="T:Relativity.Transfer.InstanceSetting" />.
        /// </summary>
        public InstanceSetting()
        {
            // The parameterless constructor leaves every property at its default, so a setting
            // built here has ArtifactId 0 and null strings until the assembly fills the internal
            // setters.
            ArtifactId = 0;
            Description = null;
            InitialValue = null;
            Machine = null;
            Name = null;
            Section = null;
            // Value stays null until populated, and callers in this assembly treat a null Value as
            // not parseable rather than as an error.
            Value = null;
        }

        /// <summary>
        /// Gets the Artifact ID of the object.
        /// </summary>
        public int ArtifactId { get; internal set; }

        /// <summary>
        /// Gets the description of instance setting.
        /// </summary>
        public string Description { get; internal set; }

        /// <summary>
        /// Gets the initial value for the instance setting.
        /// </summary>
        public string InitialValue { get; internal set; }

        /// <summary>
        /// Gets the machine where instance setting is saved.
        /// </summary>
        public string Machine { get; internal set; }

        /// <summary>
        /// Gets the name of setting.
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// Gets the section of setting.
        /// </summary>
        public string Section { get; internal set; }

        /// <summary>
        /// Gets the value of setting.
        /// </summary>
        public string Value { get; internal set; }
    }
}
