/*
 * Converts a Query to and from the loosely typed shape used by Kepler serialization. Serializing
 * emits an anonymous object with only condition and sorts. Deserializing reads an ExpandoObject,
 * looks up each property under one of two spellings, checks its type, and fills a new Query. Sort
 * items go one by one to SortSerializer, while the relational field and sample parameters go to
 * helper classes. A value of the wrong type raises ServiceSerializationException naming the key as
 * it was found.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using Relativity.Kepler.Serialization;
using Relativity.Services.DataContracts.DTOs.Support;
using Relativity.Services.Exceptions;
using Relativity.Services.Field;
using Relativity.Services.Search;
using Relativity.Services.SearchIndex;
using Relativity.Services.Serialization;

namespace Relativity.Services.Serialization
{
	/// <summary>
	/// Serialization logic for the Query DTO.
	/// </summary>
	public class QuerySerializer : IModelSerializer<Query>
	{
		#region Serialize

		/// <inheritdoc />
		public object TransformForSerialize(Query model)
		{
			// Only Condition and Sorts are written, so RelationalField, SampleParameters,
			// SearchProviderCondition, RowCondition and ExecutingSavedSearchId do not survive a
			// round trip through this serializer.
			return new
			{
				condition = model.Condition,
				sorts = model.Sorts
			};
		}

		#endregion

		#region Deserialize

		/// <inheritdoc />
		public Query TransformForDeserialize(object data)
		{
			// Get access to a dynamic object.
			dynamic dynamicData = data;

			// Create an empty query.
			var query = new Query();

			#region Condition

			// Get the condition.
			dynamic condition = null;
			// The matched key is recorded so that the error message quotes the spelling the caller
			// actually sent.
			string conditionPropertyName = string.Empty;

			// data must be an ExpandoObject, since any other type makes this cast throw
			// InvalidCastException. When both spellings are present, the lowercase key wins.
			if (TransformHelpers.ExpandoContainsKey((ExpandoObject)data, "condition"))
			{
				condition = dynamicData.condition;
				conditionPropertyName = "condition";
			}
			else if (TransformHelpers.ExpandoContainsKey((ExpandoObject)data, "Condition"))
			{
				condition = dynamicData.Condition;
				conditionPropertyName = "Condition";
			}

			// Serialize the condition.
			if (condition is string)
			{
				// A missing or null condition leaves Query.Condition unset, while a non-string
				// such as the number 5 falls through to the exception below.
				query.Condition = condition.ToString();
			}
			else if (condition != null)
			{
				throw new ServiceSerializationException(string.Format("Parameter '{0}' has an invalid value.  Expecting a string.", conditionPropertyName));
			}
			#endregion

			#region Sorts

			// Get the sorts.
			dynamic sorts = null;
			string sortsPropertyName = string.Empty;

			if (TransformHelpers.ExpandoContainsKey((ExpandoObject)data, "sorts"))
			{
				sorts = dynamicData.sorts;
				sortsPropertyName = "sorts";
			}
			else if (TransformHelpers.ExpandoContainsKey((ExpandoObject)data, "Sorts"))
			{
				sorts = dynamicData.Sorts;
				sortsPropertyName = "Sorts";
			}

			// Serialize the sorts.
			if (sorts is List<dynamic> && ((List<dynamic>)sorts).Any())
			{
				foreach (dynamic sortInfo in (List<dynamic>)sorts)
				{
					// Serialize the sort item.
					var sortSerializer = new SortSerializer();
					// Each element is validated by SortSerializer, so a malformed item fails the
					// whole deserialization.
					Sort sort = sortSerializer.TransformForDeserialize(sortInfo);

					query.Sorts.Add(sort);
				}
			}
			else if (sorts != null && !(sorts is List<dynamic>))
			{
				throw new ServiceSerializationException(string.Format("Parameter '{0}' has an invalid value.  Expecting a collection of Sort objects.", sortsPropertyName));
			}

			#endregion

			#region RelationalField

			dynamic relationalField = null;

			if (TransformHelpers.ExpandoContainsKey((ExpandoObject)data, "relationalField"))
			{
				relationalField = dynamicData.relationalField;
			}
			else if (TransformHelpers.ExpandoContainsKey((ExpandoObject)data, "RelationalField"))
			{
				relationalField = dynamicData.RelationalField;
			}

			// Serialize the relational field.
			if (relationalField != null)
			{
				// The Query's own RelationalField instance is passed together with the label used
				// in error messages.
				FieldRefHelper.SetFieldRef(relationalField, query.RelationalField, "RelationalField");
			}

			#endregion

			#region SampleParameters

			dynamic sampleParameters = null;
			// A fresh SampleParameters is assigned even when the key is absent, so the Query
			// always carries one and the helper below has a target to fill.
			query.SampleParameters = new SampleParameters();

			if (TransformHelpers.ExpandoContainsKey((ExpandoObject)data, "sampleParameters"))
			{
				sampleParameters = dynamicData.sampleParameters;
			}
			else if (TransformHelpers.ExpandoContainsKey((ExpandoObject)data, "SampleParameters"))
			{
				sampleParameters = dynamicData.SampleParameters;
			}

			// Serialize the sample parameters.
			if (sampleParameters != null)
			{
				SampleParamsHelper.SetSampleParams(sampleParameters, query.SampleParameters, "SampleParameters");
			}

			#endregion

			#region SearchProviderCondition

			dynamic searchProviderCondition = null;

			if (TransformHelpers.ExpandoContainsKey((ExpandoObject)data, "searchProviderCondition"))
			{
				searchProviderCondition = dynamicData.searchProviderCondition;
			}
			else if (TransformHelpers.ExpandoContainsKey((ExpandoObject)data, "SearchProviderCondition"))
			{
				searchProviderCondition = dynamicData.SearchProviderCondition;
			}

			// Serialize the search provider condition.
			if (searchProviderCondition != null)
			{
				// Unlike the outer properties, the inner keys are read only in lowercase. A
				// non-string input becomes null through the as operator, and a missing artifactId
				// fails at runtime binding.
				query.SearchProviderCondition = new SearchProviderCondition
				{
					Input = searchProviderCondition.input as string,
					SearchIndex = new SearchIndexRef((int)searchProviderCondition.artifactId)
				};
			}

			#endregion

			#region RowCondition

			// Get the row condition.
			dynamic rowCondition = null;
			string rowConditionPropertyName = string.Empty;

			if (TransformHelpers.ExpandoContainsKey((ExpandoObject)data, "rowCondition"))
			{
				rowCondition = dynamicData.rowCondition;
				rowConditionPropertyName = "rowCondition";
			}
			else if (TransformHelpers.ExpandoContainsKey((ExpandoObject)data, "RowCondition"))
			{
				rowCondition = dynamicData.RowCondition;
				rowConditionPropertyName = "RowCondition";
			}

			// Serialize the row condition.
			if (rowCondition is string)
			{
				query.RowCondition = rowCondition.ToString();
			}
			else if (rowCondition != null)
			{
				throw new ServiceSerializationException(string.Format("Parameter '{0}' has an invalid value.  Expecting a string.", rowConditionPropertyName));
			}
			#endregion

			#region ExecutingSavedSearchId

			dynamic executingSavedSearchId = null;
			string executingSavedSearchIdPropertyName = string.Empty;

			// The lookup order here is reversed: the capitalized key is checked before the
			// lowercase one.
			if (TransformHelpers.ExpandoContainsKey((ExpandoObject)data, "ExecutingSavedSearchId"))
			{
				executingSavedSearchId = dynamicData.ExecutingSavedSearchId;
				executingSavedSearchIdPropertyName = "ExecutingSavedSearchId";
			}
			else if (TransformHelpers.ExpandoContainsKey((ExpandoObject)data, "executingSavedSearchId"))
			{
				executingSavedSearchId = dynamicData.executingSavedSearchId;
				executingSavedSearchIdPropertyName = "executingSavedSearchId";
			}

			// Serialize the id.
			if (executingSavedSearchId != null)
			{
				try
				{
					// Convert.ToInt32 accepts numeric values and numeric strings, so "42" and 42L
					// both give 42. A value like "abc" raises FormatException, which is translated
					// below.
					query.ExecutingSavedSearchId = Convert.ToInt32(executingSavedSearchId);
				}
				catch (Exception ex)
				{
					if (ex is FormatException || ex is InvalidCastException)
					{
						throw new ServiceSerializationException(string.Format("Parameter '{0}' has an invalid value.  Expecting an integer.", executingSavedSearchIdPropertyName));
					}
					// Other failures, such as OverflowException for a value like 3000000000, are
					// rethrown unchanged with their original stack.
					throw;
				}
			}
			#endregion

			// Return the serialized query.
			return query;
		}

		#endregion
	}
}
