namespace Relativity.Transfer
{
	using System.Collections.Concurrent;

	/// <summary>
	/// The path search storage.
	/// </summary>
	internal interface IPathSearchStorage
	{
		/// <summary>
		/// Gets path errors.
		/// </summary>
		ConcurrentBag<ErrorPath> PathErrors { get; }

		/// <summary>
		/// Gets paths.
		/// </summary>
		ConcurrentBag<TransferPath> Paths { get; }

		/// <summary>
		/// Adds the target <paramref name="path"/> to the collection.
		/// </summary>
		/// <param name="path">The path.</param>
		void Add(TransferPath path);

		/// <summary>
		/// Adds the target <paramref name="path"/> to the collection.
		/// </summary>
		/// <param name="path">The target path.</param>
		/// <param name="validationStatus">The validation result of the path.</param>
		void Add(TransferPath path, PathValidationResult validationStatus);
	}
}
