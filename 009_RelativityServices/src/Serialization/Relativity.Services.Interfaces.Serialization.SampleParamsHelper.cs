/*
 * Fills a SampleParameters object from a dynamically parsed ExpandoObject, accepting each of five
 * settings under a camel-case or Pascal-case key. Numeric settings go through
 * TransformHelpers.ObjectAsLongToInt with a label built from fieldName, and the token is parsed as
 * a Guid.
 */
#pragma warning disable 1591

namespace Relativity.Services.Serialization {
    using System;
    using System.Collections.Generic;
    using System.Dynamic;
    using Relativity.Kepler;
    using Relativity.Kepler.Serialization;
    using Relativity.Services.DataContracts.DTOs.Support;
    using Relativity.Services.DataContracts.DTOs.UnitOfMeasure;
    using Relativity.Services.DataContracts.DTOs;

	using global::System.CodeDom.Compiler;


    
	internal class SampleParamsHelper
	{
		/// <summary>
		/// Settings whose keys are missing leave the matching property of sample as it was, except
		/// ExistingToken, which is always assigned.
		/// </summary>
		internal static void SetSampleParams(ExpandoObject expando, SampleParameters sample, string fieldName)
		{
			// Viewing the expando as dynamic lets o.confidenceLevel and similar members bind at
			// run time to the expando's keys.
			dynamic o = expando;
			// Passes all ten accepted spellings to DoesOneOfTheseKeysExist before any value is
			// read.
			TransformHelpers.DoesOneOfTheseKeysExist(expando, new List<string>
			{
				"confidenceLevel",
				"ConfidenceLevel",
				"marginOfError",
				"MarginOfError",
				"fixedSampleSize",
				"FixedSampleSize",
				"samplingPercentage",
				"SamplingPercentage",
				"existingToken",
				"ExistingToken"
			}, true);
			// The camel-case key is checked first, so when both spellings exist its value wins and
			// the Pascal-case one is ignored.
			if (TransformHelpers.ExpandoContainsKey(expando, "confidenceLevel"))
			{
				sample.ConfidenceLevel = TransformHelpers.ObjectAsLongToInt(o.confidenceLevel, string.Format("{0}.CofidenceLevel", fieldName));
			}
			else
			{
				if (TransformHelpers.ExpandoContainsKey(expando, "ConfidenceLevel"))
				{
					sample.ConfidenceLevel = TransformHelpers.ObjectAsLongToInt(o.ConfidenceLevel, string.Format("{0}.CofidenceLevel", fieldName));
				}
			}
			if (TransformHelpers.ExpandoContainsKey(expando, "marginOfError"))
			{
				// The label joins fieldName and the property name, so a fieldName of "sample"
				// gives "sample.MarginOfError".
				sample.MarginOfError = TransformHelpers.ObjectAsLongToInt(o.marginOfError, string.Format("{0}.MarginOfError", fieldName));
			}
			else
			{
				if (TransformHelpers.ExpandoContainsKey(expando, "MarginOfError"))
				{
					sample.MarginOfError = TransformHelpers.ObjectAsLongToInt(o.MarginOfError, string.Format("{0}.MarginOfError", fieldName));
				}
			}
			if (TransformHelpers.ExpandoContainsKey(expando, "fixedSampleSize"))
			{
				sample.FixedSampleSize = TransformHelpers.ObjectAsLongToInt(o.fixedSampleSize, string.Format("{0}.FixedSampleSize", fieldName));
			}
			else
			{
				if (TransformHelpers.ExpandoContainsKey(expando, "FixedSampleSize"))
				{
					sample.FixedSampleSize = TransformHelpers.ObjectAsLongToInt(o.FixedSampleSize, string.Format("{0}.FixedSampleSize", fieldName));
				}
			}
			if (TransformHelpers.ExpandoContainsKey(expando, "samplingPercentage"))
			{
				sample.SamplingPercentage = TransformHelpers.ObjectAsLongToInt(o.samplingPercentage, string.Format("{0}.SamplingPercentage", fieldName));
			}
			else
			{
				if (TransformHelpers.ExpandoContainsKey(expando, "SamplingPercentage"))
				{
					sample.SamplingPercentage = TransformHelpers.ObjectAsLongToInt(o.SamplingPercentage, string.Format("{0}.SamplingPercentage", fieldName));
				}
			}
			// Starting at Guid.Empty means a missing token key also yields Guid.Empty.
			Guid existingToken = Guid.Empty;
			if (TransformHelpers.ExpandoContainsKey(expando, "existingToken"))
			{
				// TryParse sets existingToken to Guid.Empty on failure, so a malformed token gives no error.
				Guid.TryParse(o.existingToken, out existingToken);
			}
			else
			{
				if (TransformHelpers.ExpandoContainsKey(expando, "ExistingToken"))
				{
					Guid.TryParse(o.ExistingToken, out existingToken);
				}
			}
			// Assigned unconditionally, so an earlier ExistingToken on sample is replaced even
			// when neither key is present.
			sample.ExistingToken = existingToken;
		}
	}
}

#pragma warning restore 1591
