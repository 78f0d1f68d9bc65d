using System.Collections.Generic;

namespace Relativity.Transfer
{
    /// <summary>
    /// Contains instance of the <see cref="Relativity.Transfer.ApmMetric"/>.
    /// </summary>
    public class ApmMetric
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Relativity.Transfer.ApmMetric"/> class.
        /// </summary>
        public ApmMetric()
        {
            Initialize();
        }

        /// <summary>
        /// Gets or sets the name of the ApmMetric instance.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets the additional data associated with this instance.
        /// </summary>
        public IDictionary<string, object> CustomData { get; private set; }

        /// <summary>
        /// Leaves CustomData as an empty dictionary rather than null, so callers can add entries
        /// without a null check.
        /// </summary>
        private void Initialize()
        {
            CustomData = new Dictionary<string, object>();
            Name = null;
        }
    }
}
