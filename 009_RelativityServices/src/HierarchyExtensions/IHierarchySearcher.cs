using System.Collections.Generic;

namespace Relativity.Services.HierarchyExtensions
{
	/// <summary>
	/// Lets generic code walk a tree without knowing how nodes are stored.
	/// </summary>
	public interface IHierarchySearcher<T>
	{
		/// <summary>
		/// Given all the nodes of a hierarchy this function should provide the root nodes.
		///
		/// Example:
		///                     +------+
		///            +------- | Root | ---------+  <- Function should return this
		///            |        +------+          |
		///            |                          |
		///            V                          V
		///        +------+                   +------+
		///        | Node |                   | Node |
		///        +------+                   +------+
		///
		/// </summary>
		/// <returns>A collection containing the root nodes.</returns>
		IEnumerable<T> GetAllRoots();

		/// <summary>
		/// Given a single node this function should return all the immediate children.
		///
		/// Example:
		///                     +------+
		///            +------- | Node | ---------+
		///            |        +------+          |  &lt;- &lt;- &lt;- &lt;-
		///            |                          |  This doesn't cross more than one 'level'.
		///            V                          V
		///        +------+                   +------+
		///        | Node | &lt;--- Child      | Node |
		///        +------+                   +------+
		///
		/// </summary>
		/// <param name="parent">The node to find the children from.</param>
		/// <returns>A collection containing the child nodes for the given node.</returns>
		IEnumerable<T> GetChildren(T parent);


		/// <summary>
		/// Given a node this function should find its actual parent, outside the given node.
		///
		/// </summary>
		/// <param name="item">The node to find the parent of.</param>
		/// <returns>The parent of the given node.</returns>
		T GetItemsParent(T item);
	}

	/// <summary>
	/// Used for classes that will implement a nested set type of a hierarchy.
	/// </summary>
	public interface INestedSet
	{
		/// <summary>
		/// Nested set bounds; a node's descendants have Left and Right strictly inside its own,
		/// e.g. 2..3 inside 1..6.
		/// </summary>
		long Left { get; }
		long Right { get; }
	}

	/// <summary>
	/// Adjacency-list form; each item names its own ID and its parent's.
	/// </summary>
	public interface IHierarchical<TProperty>
	{
		/// <summary>
		/// Roots hold whatever parent value the implementation chooses to mean "none".
		/// </summary>
		TProperty ParentId { get; }

		TProperty ItemId { get; }
	}
}
