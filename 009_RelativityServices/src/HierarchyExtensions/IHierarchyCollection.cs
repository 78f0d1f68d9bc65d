using System.Collections.Generic;

namespace Relativity.Services.HierarchyExtensions
{
	/// <summary>
	/// Read-only set of root nodes with the whole hierarchy flattened in pre-order.
	/// </summary>
	public interface IHierarchyCollection<T> : IReadOnlyList<HierarchyNode<T>>
	{
		IReadOnlyList<HierarchyNode<T>> GetFlatChildren();

		IReadOnlyList<T> GetAllItems();
	}
}
