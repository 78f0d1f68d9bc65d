/*
 * Exercises the services library offline, with no server. It builds conditions and prints their
 * query text. It passes JSON, parsed into ExpandoObjects, through each serializer's
 * TransformForDeserialize to get models. It also builds a folder tree from id and parent pairs,
 * and looks up permission types, provider types, OAuth2 flows and a search type by id or label.
 * Read is the only JSON entry point, so every serializer gets the dynamic form rather than text.
 * Main catches only the expected sort serialization failure, so any other exception ends the
 * program.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Relativity.Services;
using Relativity.Services.Exceptions;
using Relativity.Services.Field;
using Relativity.Services.HierarchyExtensions;
using Relativity.Services.Objects.Models;
using Relativity.Services.Objects.Serialization;
using Relativity.Services.Permission;
using Relativity.Services.Search;
using Relativity.Services.Search.Serialization;
using Relativity.Services.Security.Models;
using Relativity.Services.Serialization;

namespace ServicesExample
{
	/// <summary>
	/// Runs each job of the services library on values made here and prints the results.
	/// </summary>
	internal static class Program
	{
		/// <summary>
		/// A minimal tree row; the sample data below uses ParentId 0 for its two top rows, 'Case'
		/// and 'Archive'.
		/// </summary>
		private class Folder
		{
			public int Id { get; set; }
			public int ParentId { get; set; }
			public string Name { get; set; }
		}

		private static int Main()
		{
			Console.WriteLine("== Conditions as query text");
			// The text condition is joined under AND with a nested condition that itself ORs the
			// size and processed conditions, so the inner pair is built as its own group.
			Condition condition = CompositeCondition.Combine(
				new TextCondition("Name", TextConditionEnum.StartsWith, "Evidence"),
				CompositeConditionEnum.And,
				new CompositeCondition(
					new WholeNumberCondition("Size", NumericConditionEnum.In, new[] { 1, 2, 3 }),
					CompositeConditionEnum.Or,
					new BooleanCondition("Processed", BooleanConditionEnum.EqualTo, true)));
			Console.WriteLine(condition.ToQueryString());
			// Negate wraps the 2024 date range in its negated form; the three lines after it show
			// the multi-choice, objects and view conditions.
			Console.WriteLine(new DateTimeCondition("Added", DateTimeConditionEnum.Between, new[] { new DateTime(2024, 1, 1), new DateTime(2024, 12, 31) }).Negate().ToQueryString());
			Console.WriteLine(new MultiChoiceCondition("Tags", MultiChoiceConditionEnum.AnyOfThese, new[] { 7, 8 }).ToQueryString());
			Console.WriteLine(new ObjectsCondition("Custodians", ObjectsConditionEnum.AnyOfThese, new[] { 1038, 1039 }).ToQueryString());
			Console.WriteLine(new ViewCondition(1003).ToQueryString());

			Console.WriteLine("== Request data to models");
			// Json.NET accepts the loose JSON used throughout this method, with unquoted keys and
			// single-quoted strings; the id 42 is passed as a string.
			Relativity.Services.Query query = new QuerySerializer().TransformForDeserialize(Read(
				"{ condition: \"'Name' LIKE 'A%'\", sorts: [ { FieldIdentifier: { Name: 'Name' }, Direction: 'descending', Order: 1 } ]," +
				" sampleParameters: { ConfidenceLevel: 95, MarginOfError: 2, SamplingPercentage: 10 }, executingSavedSearchId: '42' }"));
			Console.WriteLine("Query: {0}; sort {1} {2}; sample {3}%/{4}/{5}%; saved search {6}", query.Condition, query.Sorts[0].FieldIdentifier.Name, query.Sorts[0].Direction,
				query.SampleParameters.ConfidenceLevel, query.SampleParameters.MarginOfError, query.SampleParameters.SamplingPercentage, query.ExecutingSavedSearchId);

			var pairSerializer = new FieldValuePairSerializer();
			// The same serializer yields a different Value type per FieldType: this SingleChoice
			// value is printed through Describe, and the MultipleObject value below is cast.
			FieldValuePair choicePair = pairSerializer.TransformForDeserialize(Read("{ Field: { Name: 'Status', FieldType: 'SingleChoice' }, Value: { ArtifactID: 1040, Name: 'Open' } }"));
			Console.WriteLine("Choice field {0} = {1}", choicePair.Field.Name, Describe(choicePair.Value));
			FieldValuePair objectsPair = pairSerializer.TransformForDeserialize(Read("{ Field: { Name: 'Custodians', FieldType: 'MultipleObject' }, Value: { Behavior: 'Merge', Objects: [ { ArtifactID: 1038 }, { ArtifactID: 1039 } ] } }"));
			// This is a direct cast, so if the serializer returned another type for a
			// MultipleObject field, this line throws InvalidCastException.
			var update = (MultipleObjectFieldUpdateValue)objectsPair.Value;
			Console.WriteLine("Objects field {0}: {1} {2}", objectsPair.Field.Name, update.Behavior, string.Join(",", update.Objects.Select(o => o.ArtifactID)));
			FieldRef security = new FieldRefSerializer().TransformForDeserialize(Read("{ Name: 'Security' }"));
			// The runtime type name is printed to show which FieldRef type a name-only reference
			// deserializes to.
			Console.WriteLine("Field ref 'Security' reads as {0}", security.GetType().Name);
			RelativityObjectRef objectRef = new RelativityObjectRefSerializer().TransformForDeserialize(Read("{ ArtifactID: 1050, ObjectTypeRef: { Name: 'Evidence Item' } }"));
			Console.WriteLine("Object ref {0} of type {1}", objectRef.ArtifactID, objectRef.ObjectTypeRef.Name);

			// The JSON ORs a Criteria holding a plain condition with a CriteriaCollection holding
			// a date condition whose NotOperator is set; the casts below walk exactly that shape.
			CriteriaCollection criteria = new CriteriaCollectionSerializer().TransformForDeserialize(Read(
				"{ BooleanOperator: 'Or', Conditions: [" +
				" { Condition: { ConditionType: 'Criteria', FieldIdentifier: { Name: 'Extension' }, Operator: 'AnyOfThese', Value: ['pdf', 'doc'] } }," +
				" { Conditions: [ { Condition: { ConditionType: 'CriteriaDate', FieldIdentifier: { ArtifactID: 1041 }, Operator: 'In', Value: 'Last7Days', NotOperator: true } } ] } ] }"));
			// Conditions[0] must be a Criteria and Conditions[1] a CriteriaCollection; any other
			// shape throws InvalidCastException.
			var first = (CriteriaCondition)((Criteria)criteria.Conditions[0]).Condition;
			var nested = (CriteriaDateCondition)((Criteria)((CriteriaCollection)criteria.Conditions[1]).Conditions[0]).Condition;
			// first.Value is cast to List<string>, so the serializer must turn the ['pdf', 'doc']
			// array into that list type, not the List<object> Read produces.
			Console.WriteLine("Criteria {0}: {1} {2} [{3}]; nested field {4} {5}{6} {7}", criteria.BooleanOperator, first.FieldIdentifier.Name, first.Operator,
				string.Join(",", (List<string>)first.Value), nested.FieldIdentifier.ArtifactID, nested.NotOperator ? "NOT " : "", nested.Operator, nested.Value);

			try
			{
				// 'sideways' is not a sort direction, so a ServiceSerializationException is
				// expected; any other exception type is not caught and ends Main, and the returned
				// Sort is unused.
				new SortSerializer().TransformForDeserialize(Read("{ FieldIdentifier: { Name: 'Name' }, Direction: 'sideways' }"));
			}
			catch (ServiceSerializationException ex)
			{
				Console.WriteLine("Bad sort rejected: {0}", ex.Message);
			}

			Console.WriteLine("== Hierarchy");
			// There are five folders under two roots: Case holds Mail, which holds Inbox, and
			// Disk, while Archive stands alone.
			var folders = new List<Folder>
			{
				new Folder { Id = 1, ParentId = 0, Name = "Case" },
				new Folder { Id = 2, ParentId = 1, Name = "Mail" },
				new Folder { Id = 3, ParentId = 2, Name = "Inbox" },
				new Folder { Id = 4, ParentId = 1, Name = "Disk" },
				new Folder { Id = 5, ParentId = 0, Name = "Archive" },
			};
			// The tree is built from the id and parent-id selectors; GetFlatChildren then yields
			// its nodes as one flat sequence.
			HierarchyCollection<Folder> tree = folders.AsHierarchy(f => f.Id, f => f.ParentId);
			foreach (HierarchyNode<Folder> node in tree.GetFlatChildren())
			{
				// The indentation is two spaces per Depth level, followed by the node's Left and
				// Right values.
				Console.WriteLine("{0}{1} [{2}..{3}]", new string(' ', node.Depth * 2), node.Node.Name, node.Left, node.Right);
			}

			// First throws if no node is named Inbox; the names GetParentsDescending yields are
			// joined with " / ".
			HierarchyNode<Folder> inbox = tree.GetFlatChildren().First(n => n.Node.Name == "Inbox");
			Console.WriteLine("Inbox path: {0}", string.Join(" / ", inbox.GetParentsDescending().Select(n => n.Node.Name)));

			Console.WriteLine("== Permission types");
			// Four permission ids are looked up, and each is printed with whether it counts as a
			// single or a multiple permission type.
			foreach (int id in new[] { 1, 6, 8, 5 })
			{
				PermissionType type = PermissionType.GetTypeFromID(id);
				Console.WriteLine("{0} {1}: single {2}, multiple {3}", type.ID, type.Name, type.IsSinglePermissionType(), type.IsMultiplePermissionType());
			}

			// The lookup uses a lower-case label with a space, and the result is compared with
			// Equals against the MassAction instance.
			PermissionType named = PermissionType.GetTypeFromString("mass operations");
			Console.WriteLine("'mass operations' names {0} {1}, equal to MassAction: {2}", named.ID, named.Name, named.Equals(PermissionType.MassAction));

			Console.WriteLine("== Labels to values");
			Console.WriteLine("Provider 'OpenID Connect' -> {0}, 'Kerberos' -> {1}", ProviderTypeHelper.GetProviderTypeByDescription("OpenID Connect"), ProviderTypeHelper.GetProviderTypeByDescription("Kerberos"));
			Console.WriteLine("OAuth2 flow 'Client Credentials' -> {0}", OAuth2FlowHelper.GetOAuth2FlowByDescription("Client Credentials"));
			// SearchType is set to the KEYWORD constant, and the name of the type object
			// GetSearchType maps it to is printed.
			Console.WriteLine("Saved search type 'KeywordSearch' -> {0}", new SavedSearchRef { SearchType = SearchTypes.KEYWORD }.GetSearchType().Name);
			return 0;
		}

		private static ExpandoObject Read(string json)
		{
			// ExpandoObjectConverter turns nested objects into ExpandoObjects and arrays into
			// lists, the dynamic shape every TransformForDeserialize call in Main receives.
			return JsonConvert.DeserializeObject<ExpandoObject>(json, new ExpandoObjectConverter());
		}

		private static string Describe(object value)
		{
			// A ChoiceRef prints as its id and name; any other value falls back to
			// Convert.ToString, which gives an empty string for null.
			return value is Relativity.Services.Choice.ChoiceRef choice ? string.Format("choice {0} '{1}'", choice.ArtifactID, choice.Name) : Convert.ToString(value);
		}
	}
}
