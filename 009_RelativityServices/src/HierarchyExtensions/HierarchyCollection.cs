/*
 * Read-only list of root nodes that also offers every node of every tree as one flat list. On
 * first request it concatenates each root's pre-order flattening and caches the result
 * thread-safely. GetAllItems maps that list back to the wrapped items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Relativity.Services.HierarchyExtensions
{
	public class HierarchyCollection<T> : ReadOnlyCollection<HierarchyNode<T>>, IHierarchyCollection<T>
	{
		private readonly Lazy<IReadOnlyList<HierarchyNode<T>>> _flattened;

		public HierarchyCollection(IEnumerable<HierarchyNode<T>> hierarchy)
			: base(hierarchy.ToList())
		{
			_flattened = new Lazy<IReadOnlyList<HierarchyNode<T>>>(
				() => this.SelectMany(root => root.GetFlatChildren()).ToList(),
				true);
		}

		public IReadOnlyList<HierarchyNode<T>> GetFlatChildren()
		{
			return _flattened.Value;
		}

		public IReadOnlyList<T> GetAllItems()
		{
			return GetFlatChildren().Select(entry => entry.Node).ToList();
		}
	}
}
