/*
 * Builds HierarchyNode trees from flat item lists, either by id and parent-id selectors or by
 * existing nested-set Left/Right values. Each route wraps the items in a searcher that answers
 * roots and children. One recursive builder walks that searcher depth-first, assigning depths from
 * zero and fresh Left/Right numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Relativity.Services.HierarchyExtensions
{
	public static class HierarchyExtensions
	{
		public static HierarchyCollection<T> AsHierarchy<T, TProperty>(this IEnumerable<T> allItems, Func<T, TProperty> idProperty, Func<T, TProperty> parentIdProperty)
		{
			var searcher = new HierarchySearcher<T, TProperty>(allItems, idProperty, parentIdProperty);
			return new HierarchyCollection<T>(CreateHierarchy<T>(searcher));
		}

		public static IEnumerable<T> ToNestedList<T, TProperty>(this IEnumerable<T> allItems, Func<T, TProperty> idProperty, Func<T, TProperty> parentIdProperty, Func<T, TProperty> childProperty)
			where T : IEnumerable<TProperty>
		{
			return new List<T>();
		}

		public static HierarchyNode<T> AsHierarchy<T, TProperty>(this IEnumerable<T> allItems, T parent)
			where T : IHierarchical<TProperty>
		{
			Func<T, TProperty> idSelector = item => item.ItemId;
			Func<T, TProperty> parentIdSelector = item => item.ParentId;
			return AsHierarchy<T, TProperty>(allItems, parent, idSelector, parentIdSelector);
		}

		/// <summary>
		/// Builds only the subtree under the given item and treats it as a root, so its depth is 0
		/// and its Left is 1 wherever it sits among the items.
		/// </summary>
		public static HierarchyNode<T> AsHierarchy<T, TProperty>(this IEnumerable<T> allItems, T parent, Func<T, TProperty> idProperty, Func<T, TProperty> parentIdProperty)
		{
			var searcher = new HierarchySearcher<T, TProperty>(allItems, idProperty, parentIdProperty);
			long left = 0;
			long right = 0;
			return CreateHierarchy<T>(searcher, parent, -1, ref left, ref right);
		}

		/// <summary>
		/// The items' own Left/Right values only decide the shape; the builder numbers the nodes
		/// afresh.
		/// </summary>
		public static HierarchyCollection<T> AsHierarchy<T>(this IEnumerable<T> allItems)
			where T : INestedSet
		{
			return CreateHierarchy<T>(new NestedSetSearcher<T>(allItems));
		}

		private static HierarchyCollection<T> CreateHierarchy<T>(IHierarchySearcher<T> searcher)
		{
			var roots = new List<HierarchyNode<T>>();
			long left = 0;

			foreach (T root in searcher.GetAllRoots())
			{
				long right = left;
				roots.Add(CreateHierarchy<T>(searcher, root, -1, ref left, ref right));
				// Each next root continues numbering after the previous tree's Right, so after a
				// lone root (1,2) the next root starts at 3.
				left = right;
			}

			return new HierarchyCollection<T>(roots);
		}

		/// <summary>
		/// Entering a node takes the next Left, each child continues from the previous child's
		/// Right, and leaving a node that has children adds one. Example: a root with two leaves
		/// gives (2,3), (4,5) and root (1,6).
		/// </summary>
		private static HierarchyNode<T> CreateHierarchy<T>(IHierarchySearcher<T> searcher, T parent, int depth, ref long left, ref long right)
		{
			depth++;
			left++;
			right = left + 1;

			var children = new List<HierarchyNode<T>>();
			long nodeLeft = left;

			foreach (T child in searcher.GetChildren(parent))
			{
				children.Add(CreateHierarchy<T>(searcher, child, depth, ref left, ref right));
				left = right;
			}

			if (children.Any())
				right++;

			return new HierarchyNode<T>(parent, children, depth, nodeLeft, right);
		}
	}
}
