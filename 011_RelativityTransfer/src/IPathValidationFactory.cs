namespace Relativity.Transfer
{
	/// <summary>
	/// Defines the contract for creating instances of <see cref="IPathValidationProvider"/>.
	/// </summary>
	public interface IPathValidationFactory
	{
		/// <summary>
		/// Creates an instance of <see cref="IPathValidationProvider"/>.
		/// </summary>
		/// <returns>Defines a new instance of <see cref="IPathValidationProvider"/>.</returns>
		IPathValidationProvider CreatePathValidationProvider();
	}
}
