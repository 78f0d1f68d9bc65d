/*
 * Immutable tree node wrapping one item with its children, depth and nested-set Left/Right
 * numbers. Nodes are built bottom-up, because the constructor sets each child's parent link, so
 * children must exist before their parent. Enumerating a node yields it and all descendants in
 * pre-order, cached after first use. Equality and hashing go only by the wrapped item, while
 * ordering goes by Left.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Relativity.Services.HierarchyExtensions
{
	public class HierarchyNode<T> : INestedSet, IEnumerable<HierarchyNode<T>>, IEquatable<HierarchyNode<T>>, IEquatable<T>, IComparable<HierarchyNode<T>>
	{
		private readonly T _node;
		private readonly List<HierarchyNode<T>> _childNodes;
		private readonly int _depth;
		private readonly Lazy<IReadOnlyList<HierarchyNode<T>>> _flattened;
		private readonly long _left;
		private readonly long _right;
		private HierarchyNode<T> _parent;

		/// <summary>
		/// A null child list becomes empty; a child passed to two constructors keeps the later one
		/// as parent.
		/// </summary>
		public HierarchyNode(T node, IEnumerable<HierarchyNode<T>> childNodes, int depth, long left, long right)
		{
			if (node == null)
				throw new ArgumentNullException("node", "node cannot be null");
			if (depth < 0)
				throw new ArgumentException("depth cannot be less than zero", "depth");

			_node = node;
			_childNodes = (childNodes ?? Enumerable.Empty<HierarchyNode<T>>()).ToList();
			_depth = depth;
			_flattened = new Lazy<IReadOnlyList<HierarchyNode<T>>>(() => FlattenHierarchy().ToList(), true);
			_left = left;
			_right = right;

			foreach (var child in _childNodes)
				child._parent = this;
		}

		public T Node
		{
			get { return _node; }
		}

		public HierarchyNode<T> Parent
		{
			get { return _parent; }
		}

		public IReadOnlyList<HierarchyNode<T>> ChildNodes
		{
			get { return _childNodes; }
		}

		public int Depth
		{
			get { return _depth; }
		}

		public bool IsRoot
		{
			get { return _parent == null; }
		}

		public bool HasChildren
		{
			get { return ChildNodes != null && ChildNodes.Any(); }
		}

		public long Left
		{
			get { return _left; }
		}

		public long Right
		{
			get { return _right; }
		}

		public IEnumerator<HierarchyNode<T>> GetEnumerator()
		{
			return GetFlatChildren().GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetFlatChildren().GetEnumerator();
		}

		public IReadOnlyList<HierarchyNode<T>> GetFlatChildren()
		{
			return _flattened.Value;
		}

		/// <summary>
		/// Yields this node first, then each ancestor; the root's null Parent ends the loop.
		/// </summary>
		public IEnumerable<HierarchyNode<T>> GetParents()
		{
			var current = this;
			while (current != null)
			{
				yield return current;
				current = current.Parent;
			}
		}

		/// <summary>
		/// Root first, ending with this node.
		/// </summary>
		public IEnumerable<HierarchyNode<T>> GetParentsDescending()
		{
			return GetParents().Reverse();
		}

		/// <summary>
		/// Pre-order: the node, then each child's whole subtree in child order.
		/// </summary>
		private IEnumerable<HierarchyNode<T>> FlattenHierarchy()
		{
			yield return this;

			if (!HasChildren)
				yield break;

			foreach (var child in ChildNodes)
			{
				foreach (var descendant in child.FlattenHierarchy())
					yield return descendant;
			}
		}

		/// <summary>
		/// A null node converts to default(T) rather than throwing.
		/// </summary>
		public static implicit operator T(HierarchyNode<T> item)
		{
			return item != null ? item.Node : default(T);
		}

		public override int GetHashCode()
		{
			return Node.GetHashCode();
		}

		/// <summary>
		/// A node equals another node, or a bare item, when the wrapped items are equal, so a node
		/// compares equal to its own item.
		/// </summary>
		public override bool Equals(object obj)
		{
			bool result = false;

			if (obj != null)
			{
				var otherNode = obj as HierarchyNode<T>;
				if (otherNode != null)
					result = Equals(otherNode);

				if (obj is T)
					result = Equals((T)obj);
			}

			return result;
		}

		public bool Equals(HierarchyNode<T> other)
		{
			return other != null && Equals(other.Node);
		}

		public bool Equals(T other)
		{
			return Node.Equals(other);
		}

		public override string ToString()
		{
			return Node.ToString();
		}

		/// <summary>
		/// A null other sorts first; otherwise Left decides, which under the builder's numbering is
		/// pre-order.
		/// </summary>
		public int CompareTo(HierarchyNode<T> other)
		{
			return other == null ? 1 : Left.CompareTo(other.Left);
		}
	}
}
