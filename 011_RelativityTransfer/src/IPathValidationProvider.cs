namespace Relativity.Transfer
{
	/// <summary>
	/// Defines the contract for managing all <see cref="IPathValidator"/> instances implemented for the purpose of
	/// validating that the static files being transferred to a given destination can legally exist at that destination.
	/// </summary>
	public interface IPathValidationProvider : IPathValidator
	{
		/// <summary>
		/// Registers a new <see cref="IPathValidator"/> implementation, designed to support the transfer of files to a target location.
		/// </summary>
		/// <param name="pathValidator">
		/// The Path Validator implementation to be registered.
		/// </param>
		void Register(IPathValidator pathValidator);
	}
}
