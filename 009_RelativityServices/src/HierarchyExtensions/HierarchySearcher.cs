/*
 * Answers tree queries over a flat list using id and parent-id selectors. Both lookups are built
 * once in the constructor, so later changes to the source list are not seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Relativity.Services.HierarchyExtensions
{
	internal class HierarchySearcher<T, TProperty> : IHierarchySearcher<T>
	{
		private readonly Func<T, TProperty> _idProperty;
		private readonly Func<T, TProperty> _parentIdProperty;
		private readonly ILookup<TProperty, T> _groupedByParent;
		private readonly ILookup<TProperty, T> _groupedById;

		internal HierarchySearcher(IEnumerable<T> items, Func<T, TProperty> idProperty, Func<T, TProperty> parentIdProperty)
		{
			if (items == null)
				throw new ArgumentNullException("items", "items is null.");
			if (idProperty == null)
				throw new ArgumentNullException("idProperty", "idProperty is null.");
			if (parentIdProperty == null)
				throw new ArgumentNullException("parentIdProperty", "parentIdProperty is null.");

			_idProperty = idProperty;
			_parentIdProperty = parentIdProperty;
			_groupedByParent = items.ToLookup(parentIdProperty);
			_groupedById = items.ToLookup(idProperty);
		}

		/// <summary>
		/// Roots are items whose parent id equals default(TProperty), such as null for references
		/// or 0 for int; a missing key gives an empty sequence.
		/// </summary>
		public IEnumerable<T> GetAllRoots()
		{
			return _groupedByParent[default(TProperty)];
		}

		public IEnumerable<T> GetChildren(T parent)
		{
			if (parent == null)
				throw new ArgumentNullException("parent", "parent cannot be null");

			TProperty parentId = _idProperty(parent);
			return _groupedByParent[parentId];
		}

		/// <summary>
		/// Throws if more than one item carries the parent id, and returns default(T) if none does.
		/// </summary>
		public T GetItemsParent(T item)
		{
			if (item == null)
				throw new ArgumentNullException("item", "item cannot be null");

			TProperty parentId = _parentIdProperty(item);
			return _groupedById[parentId].SingleOrDefault();
		}
	}
}
