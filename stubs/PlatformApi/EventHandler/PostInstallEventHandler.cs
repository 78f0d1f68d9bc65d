// Stands in for the platform's post-install event handler base class.

namespace kCura.EventHandler
{
    public abstract class PostInstallEventHandler
    {
        /// <summary>Set by the platform before Execute runs.</summary>
        public Helper Helper { get; set; }

        public abstract Response Execute();
    }
}
