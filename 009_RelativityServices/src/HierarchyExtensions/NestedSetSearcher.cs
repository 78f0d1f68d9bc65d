/*
 * Derives tree shape from the items' stored Left/Right values by scanning in Left order and
 * skipping past each found subtree. Every query re-reads the stored sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Relativity.Services.HierarchyExtensions
{
	internal class NestedSetSearcher<T> : IHierarchySearcher<T>
		where T : INestedSet
	{
		private readonly T _nullValue;
		private readonly IEnumerable<T> _items;

		public NestedSetSearcher(IEnumerable<T> items)
		{
			if (items == null)
				throw new ArgumentNullException("items", "items is null.");

			_nullValue = default(T);
			_items = items;
		}

		/// <summary>
		/// Example: items (1,6),(2,3),(4,5),(7,8) yield root (1,6), then the first item with Left
		/// above 6, which is (7,8).
		/// </summary>
		public IEnumerable<T> GetAllRoots()
		{
			var orderedByLeft = _items.OrderBy(entry => entry.Left);
			T current = orderedByLeft.FirstOrDefault();

			while (!IsNull(current))
			{
				yield return current;
				current = orderedByLeft.FirstOrDefault(entry => entry.Left > current.Right);
			}
		}

		/// <summary>
		/// The same skip, applied to strict descendants only, passes over grandchildren inside a
		/// child's range.
		/// </summary>
		public IEnumerable<T> GetChildren(T parent)
		{
			var descendants = _items
				.Where(entry => entry.Left > parent.Left && entry.Right < parent.Right)
				.OrderBy(entry => entry.Left);
			T current = descendants.FirstOrDefault();

			while (!IsNull(current))
			{
				yield return current;
				current = descendants.FirstOrDefault(entry => entry.Left > current.Right);
			}
		}

		public T GetItemsParent(T item)
		{
			return _items.FirstOrDefault(entry => entry.Left == item.Left - 1);
		}

		private bool IsNull(T item)
		{
			return Equals(item, _nullValue);
		}
	}
}
