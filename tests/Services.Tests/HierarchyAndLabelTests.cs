/*
 * Tests the hierarchy extensions that turn flat items into trees numbered in pre-order, built
 * either from parent ids or from stored nested-set bounds. Also tests the lookups from permission
 * ids, names and descriptions to their types. Item implements both interfaces, so one list can
 * feed either way of building the tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Relativity.Services.HierarchyExtensions;
using Relativity.Services.Permission;
using Relativity.Services.Search;
using Relativity.Services.Security.Models;
using Xunit;

namespace Services.Tests
{
	public class HierarchyAndLabelTests
	{
		private class Item : IHierarchical<int>, INestedSet
		{
			public Item(int id, int parent, long left = 0, long right = 0) { ItemId = id; ParentId = parent; Left = left; Right = right; }
			public int ItemId { get; }
			public int ParentId { get; }
			public long Left { get; }
			public long Right { get; }
		}

		/// <summary>
		/// Child 4 is listed before its parent 1 so the tree cannot rely on input order. Parent 0
		/// marks a root.
		/// </summary>
		private static readonly Item[] Items = { new Item(4, 1), new Item(1, 0), new Item(2, 1), new Item(3, 2), new Item(5, 0) };

		private static string Shape(IEnumerable<HierarchyNode<Item>> nodes) => string.Join(" ", nodes.Select(n => $"{n.Node.ItemId}:{n.Depth}:{n.Left}-{n.Right}"));

		[Fact]
		public void HierarchyNumbersItsNodesInPreOrder()
		{
			HierarchyCollection<Item> tree = Items.AsHierarchy(i => i.ItemId, i => i.ParentId);
			// Each entry reads as id:depth:left-right. Item 1 gets 1 and 8 because its subtree 4,
			// 2, 3 takes 2 to 7. Siblings keep input order, so 4 comes before 2. The next root, 5,
			// gets 9-10.
			Assert.Equal("1:0:1-8 4:1:2-3 2:1:4-7 3:2:5-6 5:0:9-10", Shape(tree.GetFlatChildren()));
			Assert.Equal(new[] { 1, 4, 2, 3, 5 }, tree.GetAllItems().Select(i => i.ItemId));
			HierarchyNode<Item> three = tree.GetFlatChildren().Single(n => n.Node.ItemId == 3);
			// GetParents starts at the node itself and climbs to the root, while
			// GetParentsDescending lists the root first.
			Assert.Equal(new[] { 3, 2, 1 }, three.GetParents().Select(n => n.Node.ItemId));
			Assert.Equal(new[] { 1, 2, 3 }, three.GetParentsDescending().Select(n => (int)((Item)n).ItemId));
		}

		[Fact]
		public void NestedSetsAndParentsGiveTheSameNesting()
		{
			// Rebuilds the same items from Left and Right alone (parent 0) in reversed order,
			// which must give the identical shape.
			var sets = Items.AsHierarchy(i => i.ItemId, i => i.ParentId).GetFlatChildren().Select(n => new Item(n.Node.ItemId, 0, n.Left, n.Right)).Reverse().ToList();
			Assert.Equal("1:0:1-8 4:1:2-3 2:1:4-7 3:2:5-6 5:0:9-10", Shape(sets.AsHierarchy().GetFlatChildren()));
			// With item 2 as the root, its subtree is numbered again from 1 at depth 0.
			Assert.Equal("2:0:1-4 3:1:2-3", Shape(Items.AsHierarchy<Item, int>(Items[2]).GetFlatChildren()));
		}

		[Fact]
		public void PermissionTypesAreSortedIntoSingleAndMultiple()
		{
			Assert.Equal(new[] { "Edit", "Mass Operations", "Unknown" }, new[] { 2, 8, 5 }.Select(id => PermissionType.GetTypeFromID(id).Name));
			Assert.Equal(5, PermissionType.GetTypeFromID(5).ID);
			Assert.Same(PermissionType.Browser, PermissionType.GetTypeFromString("browsers"));
			Assert.Equal(new[] { true, false, false }, new[] { PermissionType.Secure, PermissionType.Custom, PermissionType.Unknown }.Select(t => t.IsSinglePermissionType()));
			Assert.Equal(new[] { false, true, false }, new[] { PermissionType.Secure, PermissionType.Custom, PermissionType.Unknown }.Select(t => t.IsMultiplePermissionType()));
			// Equality ignores the name: any type with ID 9 equals Browser.
			Assert.True(new PermissionType { ID = 9, Name = "x" }.Equals(PermissionType.Browser));
		}

		[Fact]
		public void LabelsMapToTheirValues()
		{
			Assert.Equal(ProviderType.SAML2, ProviderTypeHelper.GetProviderTypeByDescription("SAML2"));
			// Provider lookup by description is case-sensitive and falls back to None, whereas an
			// unknown OAuth2 flow throws.
			Assert.Equal(ProviderType.None, ProviderTypeHelper.GetProviderTypeByDescription("saml2"));
			Assert.Equal(OAuth2Flow.ResourceOwner, OAuth2FlowHelper.GetOAuth2FlowByDescription("Resource Owner"));
			Assert.Throws<Exception>(() => OAuth2FlowHelper.GetOAuth2FlowByDescription("code"));
			Assert.Equal(typeof(dtSearch), new SavedSearchRef { SearchType = "dtSearch" }.GetSearchType());
			// A search type name with no matching type gives null.
			Assert.Null(new SavedSearchRef { SearchType = "keywordsearch" }.GetSearchType());
		}
	}
}
