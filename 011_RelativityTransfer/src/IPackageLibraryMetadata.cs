namespace Relativity.Transfer
{
	/// <summary>
	/// The i package library metadata.
	/// </summary>
	public interface IPackageLibraryMetadata
	{
		/// <summary>
		/// Gets a description of the package library blueprint.
		/// </summary>
		string Description { get; }

		/// <summary>
		/// Gets the human friendly display name of the package library blueprint.
		/// </summary>
		string DisplayName { get; }

		/// <summary>
		/// Gets the Id of the package library blueprint.
		/// </summary>
		string Id { get; }

		/// <summary>
		/// Gets the user friendly name of the package library blueprint.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Defines the kind of package library.
		/// </summary>
		WellKnownPackageLibrary PackageLibrary { get; }

		/// <summary>
		/// Gets the version of the package library blueprint.
		/// </summary>
		string Version { get; }
	}
}
