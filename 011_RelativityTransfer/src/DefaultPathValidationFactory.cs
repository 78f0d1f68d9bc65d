namespace Relativity.Transfer
{
    /// <summary>
    /// Creates an instance of the <see cref="IPathValidationProvider"/>.
    /// </summary>
    internal class DefaultPathValidationFactory : IPathValidationFactory
    {
        /// <inheritdoc />
        public IPathValidationProvider CreatePathValidationProvider()
        {
            // Returns a new provider on every call; none is shared between callers.
            return new PathValidationProvider();
        }
    }
}
