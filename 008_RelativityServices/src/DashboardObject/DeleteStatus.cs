namespace Relativity.Services.DashboardObject
{
	using System.Collections.Generic;
	using System.Linq;
	using Relativity.Services.Objects.Models;

	/// <summary>
	/// Used as a response for retrieval of the object delete status.
	/// </summary>
	public class DeleteStatus
	{
		/// <summary>
		///  Indicates that the Dashboard object can be deleted.
		/// </summary>
		public bool CanDelete { get; }

		/// <summary>
		///  Indicates that any non-modification-restricting dependencies of the Dashboard object can be deleted.
		/// </summary>
		public bool CanDeleteObjectDependencies { get; }

		/// <summary>
		///  Gets a collection of <see cref="ObjectDependency"/> regardless of whether or not deleting those is restricted by the type.
		/// </summary>
		public IEnumerable<ObjectDependency> LinkedObjects { get; }

		/// <summary>
		/// Indicates whether the object has linked objects that are blocking it from beind deleted.
		/// </summary>
		public bool HasRestrictedLinkedObjects => LinkedObjects != null && LinkedObjects.Any(o => o.IsModificationRestricted);

		/// <summary>
		/// Indicates whether the object has linked objects that block it from beind deleted.
		/// </summary>
		public bool HasLinkedObjects => LinkedObjects != null && LinkedObjects.Any();

		/// <summary>
		/// Initializes a new instance of the <see cref="DeleteStatus"/> class.
		/// </summary>
		/// <param name="canDelete">Indicates that the object in argument can be deleted.</param>
		/// <param name="canDeleteObjectDependencies">Indicates that any non-modification-restricting dependencies of the object in argument can be deleted.</param>
		/// <param name="linkedObjects">Collection of <see cref="ObjectDependency"/> regardless of whether or not deleting those is restricted by the type.</param>
		public DeleteStatus(bool canDelete, bool canDeleteObjectDependencies, IEnumerable<ObjectDependency> linkedObjects)
		{
			// Taken from the caller as passed; nothing here checks these flags against
			// LinkedObjects.
			this.CanDelete = canDelete;
			// Only covers dependencies without the restriction flag. Restricted ones are reported
			// through HasRestrictedLinkedObjects instead.
			this.CanDeleteObjectDependencies = canDeleteObjectDependencies;
		    // May be null. Both Has properties then return false instead of throwing.
		    this.LinkedObjects = linkedObjects;
		}
	}
}
