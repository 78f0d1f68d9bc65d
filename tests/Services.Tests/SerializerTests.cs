/*
 * Tests the Kepler serializers that turn request JSON into service models. Read parses relaxed
 * JSON (unquoted names, single quotes) into an ExpandoObject, the shape TransformForDeserialize
 * takes. Each test then checks the typed model, or for bad input the ServiceSerializationException
 * message. The inputs mix the letter case of property names and field types, so the serializers
 * match them regardless of case.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Relativity.Kepler.Serialization;
using Relativity.Services;
using Relativity.Services.Choice;
using Relativity.Services.Exceptions;
using Relativity.Services.Field;
using Relativity.Services.Objects.Models;
using Relativity.Services.Objects.Serialization;
using Relativity.Services.Search;
using Relativity.Services.Search.Serialization;
using Relativity.Services.Serialization;
using Xunit;

namespace Services.Tests
{
	public class SerializerTests
	{
		/// <summary>
		/// ExpandoObjectConverter makes nested objects into ExpandoObjects too, and arrays into
		/// lists.
		/// </summary>
		internal static ExpandoObject Read(string json) => JsonConvert.DeserializeObject<ExpandoObject>(json, new ExpandoObjectConverter());

		[Fact]
		public void QueryIsReadFromRequestData()
		{
			var q = new QuerySerializer().TransformForDeserialize(Read(@"{ condition: ""'A' IsSet"", sorts: [ { FieldIdentifier: { artifactID: 5 }, Direction: 1, Order: 2 } ],
				RelationalField: { Guids: ['11111111-2222-3333-4444-555555555555'] }, SampleParameters: { confidenceLevel: 95, MarginOfError: 3, samplingPercentage: 12 },
				searchProviderCondition: { input: 'x', artifactId: 9 }, RowCondition: 'r', ExecutingSavedSearchId: 42 }"));
			Assert.Equal("'A' IsSet", q.Condition);
			Assert.Equal(new[] { 5, 2 }, new[] { q.Sorts.Single().FieldIdentifier.ArtifactID, q.Sorts[0].Order });
			// Direction 1 is read as Descending.
			Assert.Equal(SortEnum.Descending, q.Sorts[0].Direction);
			Assert.Equal(new Guid("11111111-2222-3333-4444-555555555555"), q.RelationalField.Guids.Single());
			// Integer inputs come back as decimals.
			Assert.Equal(new[] { 95m, 3m, 12m }, new[] { q.SampleParameters.ConfidenceLevel, q.SampleParameters.MarginOfError, q.SampleParameters.SamplingPercentage });
			// The searchProviderCondition artifactId becomes the id of its SearchIndex.
			Assert.Equal(9, q.SearchProviderCondition.SearchIndex.ArtifactID);
			Assert.Equal("r", q.RowCondition);
			Assert.Equal(42, q.ExecutingSavedSearchId);
		}

		[Fact]
		public void FieldValuesAreTypedByTheirFieldType()
		{
			var s = new FieldValuePairSerializer();
			var choice = (ChoiceRef)s.TransformForDeserialize(Read("{ Field: { Name: 'S', FieldType: 'singlechoice' }, Value: { ArtifactID: 40, Name: 'Open' } }")).Value;
			Assert.Equal("40 Open", choice.ArtifactID + " " + choice.Name);
			var objects = (IEnumerable<RelativityObjectRef>)s.TransformForDeserialize(Read("{ Field: { Name: 'M', FieldType: 'MultipleObject' }, Value: [ { ArtifactID: 7 }, { Guids: ['11111111-2222-3333-4444-555555555555'] } ] }")).Value;
			// A ref given only by Guid keeps ArtifactID 0.
			Assert.Equal(new[] { 7, 0 }, objects.Select(o => o.ArtifactID));
			// For MultipleObject, an object value (rather than an array) is read as an update with
			// a behavior, and 'merge' maps to Merge.
			var update = (MultipleObjectFieldUpdateValue)s.TransformForDeserialize(Read("{ Field: { Name: 'M', FieldType: 'MultipleObject' }, Value: { Behavior: 'merge', Objects: [ { ArtifactID: 8 } ] } }")).Value;
			Assert.Equal(FieldUpdateBehavior.Merge, update.Behavior);
			Assert.Equal(8, update.Objects.Single().ArtifactID);
			// A field named Security with no FieldType is still typed as SecurityFieldRef with a
			// SecurityFieldValue.
			var security = s.TransformForDeserialize(Read("{ Field: { Name: 'Security' }, Value: { OverwriteInheritedSecurity: true } }"));
			Assert.IsType<SecurityFieldRef>(security.Field);
			Assert.True(((SecurityFieldValue)security.Value).OverwriteInheritedSecurity);
			Assert.Equal(3, new RelativityObjectRefSerializer().TransformForDeserialize(Read("{ ArtifactID: 3, ObjectTypeRef: { Name: 'Item' } }")).ArtifactID);
		}

		[Fact]
		public void CriteriaNestAndKeepTheirOperators()
		{
			var c = new CriteriaCollectionSerializer().TransformForDeserialize(Read(@"{ BooleanOperator: 'or', Conditions: [
				{ Condition: { ConditionType: 'Criteria', FieldIdentifier: { Name: 'Ext' }, Operator: 2, Value: ['pdf', 'doc'], NotOperator: true }, BooleanOperator: 'And' },
				{ Conditions: [ { Condition: { ConditionType: 'CriteriaDate', FieldIdentifier: { ArtifactID: 4 }, Operator: 'IsEqualTo', Value: ['2024-01-02T00:00:00'], Month: 'March' } } ] } ] }"));
			Assert.Equal(BooleanOperatorEnum.Or, c.BooleanOperator);
			var first = (CriteriaCondition)((Criteria)c.Conditions[0]).Condition;
			// The numeric operator 2 maps to AnyOfThese, while the date condition takes the named
			// operator 'IsEqualTo' and reads it as Is.
			Assert.Equal(CriteriaConditionEnum.AnyOfThese, first.Operator);
			Assert.True(first.NotOperator);
			Assert.Equal(new List<string> { "pdf", "doc" }, first.Value);
			var date = (CriteriaDateCondition)((Criteria)((CriteriaCollection)c.Conditions[1]).Conditions.Single()).Condition;
			Assert.Equal(CriteriaDateConditionEnum.Is, date.Operator);
			Assert.Equal(new List<DateTime> { new DateTime(2024, 1, 2) }, date.Value);
			Assert.Equal(Month.March, date.Month);
			// The cast reaches the single-condition transform. For the 'In' operator, the value 5
			// is read as the date range Last7Days rather than as dates.
			Assert.Equal(DateTimeRange.Last7Days, ((CriteriaDateCondition)((IModelSerializer<CriteriaConditionBase>)new CriteriaCollectionSerializer()).TransformForDeserialize(
				Read("{ ConditionType: 'CriteriaDate', FieldIdentifier: { Name: 'D' }, Operator: 'In', Value: 5 }"))).Value);
		}

		/// <summary>
		/// Each case is a serializer key, a JSON input and the expected message. A null message
		/// means only the exception type is checked.
		/// </summary>
		public static IEnumerable<object[]> BadValues() => new[]
		{
			new object[] { "Q", "{ condition: 5 }", "Parameter 'condition' has an invalid value.  Expecting a string." },
			new object[] { "Q", "{ Sorts: {} }", "Parameter 'Sorts' has an invalid value.  Expecting a collection of Sort objects." },
			new object[] { "Q", "{ SampleParameters: { SamplingPercentage: 'ten' } }", "Parameter 'SampleParameters.SamplingPercentage' has an invalid value.  Expecting an integer." },
			new object[] { "Q", "{ SampleParameters: { Size: 1 } }", null },
			new object[] { "Q", "{ RelationalField: { Guids: ['no'] } }", "Parameter 'RelationalField.Guids' has an invalid value.  Expecting a collection of Guids." },
			new object[] { "S", "{ FieldIdentifier: { Name: 'N' }, Direction: 9 }", "Invalid Sort Direction value: '9'" },
			new object[] { "F", "{ Field: { FieldType: 'SingleChoice' }, Value: { Name: 'Open' } }", "Could not deserialize ChoiceRef" },
			new object[] { "F", "{ Field: { FieldType: 'SingleObject' }, Value: { DisplayText: 'x' } }", "Could not deserialize RelativityObjectRef" },
			new object[] { "F", "{ Field: { FieldType: 'MultipleObject' }, Value: { Behavior: 'Drop' } }", "Invalid Behavior value: 'Drop'" },
			new object[] { "C", "{ Conditions: [ { Condition: { ConditionType: 'Criteria', FieldIdentifier: { Name: 'N' }, Operator: 2 } } ] }", "'Value' is missing." },
			new object[] { "C", "{ Conditions: [ { Condition: { ConditionType: 'Other', FieldIdentifier: { Name: 'N' }, Operator: 2, Value: 1 } } ] }", "Invalid ConditionType: 'Other'" },
			new object[] { "C", "{ Conditions: [ { Condition: { ConditionType: 'Criteria', FieldIdentifier: { Id: 1 }, Operator: 2, Value: 1 } } ] }", null },
			new object[] { "C", "{ Conditions: [ { Condition: { ConditionType: 'Criteria', FieldIdentifier: { Name: 'N' }, Operator: 2, Value: [1, 'a'] } } ] }", "Parameter 'Value' has an invalid value.  Expecting a collection of values of one type." },
			new object[] { "C", "{ Conditions: [ { Condition: { ConditionType: 'CriteriaDate', FieldIdentifier: { Name: 'N' }, Operator: 'In', Value: 'Someday' } } ] }", "Invalid CriteriaDateCondition DateTimeRange value: 'Someday'" },
		};

		[Theory]
		[MemberData(nameof(BadValues))]
		public void BadValuesRaiseServiceSerializationException(string serializer, string json, string message)
		{
			// Parsed outside the lambda, so that only the serializer call sits inside
			// Assert.Throws.
			var data = Read(json);
			Action run = () =>
			{
				switch (serializer)
				{
					case "Q": new QuerySerializer().TransformForDeserialize(data); break;
					case "S": new SortSerializer().TransformForDeserialize(data); break;
					case "F": new FieldValuePairSerializer().TransformForDeserialize(data); break;
					// "C" falls to the default, the criteria collection serializer.
					default: new CriteriaCollectionSerializer().TransformForDeserialize(data); break;
				}
			};
			// Assert.Throws needs this exact type, not a derived one.
			var ex = Assert.Throws<ServiceSerializationException>(run);
			// When the expected message is null, the actual message is compared with itself, so
			// only the type counts.
			Assert.Equal(message ?? ex.Message, ex.Message);
		}
	}
}
