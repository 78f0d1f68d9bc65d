/*
 * Copies identifying properties from a dynamic ExpandoObject onto an existing FieldRef, accepting
 * each key in PascalCase or camelCase. PascalCase wins when both spellings are present, and
 * properties whose keys are absent are left unchanged.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;

using Relativity.Kepler.Serialization;
using Relativity.Services.Field;

namespace Relativity.Services.Serialization
{
	internal class FieldRefHelper
	{
		internal static void SetFieldRef(ExpandoObject expando, FieldRef fieldRef, string fieldName)
		{
			dynamic o = expando;
			// The list holds both spellings of all four keys, so either casing satisfies this
			// check.
			TransformHelpers.DoesOneOfTheseKeysExist(expando, new List<String> { "ArtifactID", "Guids", "ViewFieldID", "Name", "artifactID", "guids", "viewFieldID", "name" }, true);

			if (TransformHelpers.ExpandoContainsKey(expando, "ArtifactID"))
			{
				// The label passed for messages always uses the PascalCase member name, such as
				// "Field.ArtifactID" for fieldName "Field", whichever key casing matched.
				fieldRef.ArtifactID = TransformHelpers.ObjectAsLongToInt(o.ArtifactID, String.Format("{0}.ArtifactID", fieldName));
			}
			else if (TransformHelpers.ExpandoContainsKey(expando, "artifactID"))
			{
				fieldRef.ArtifactID = TransformHelpers.ObjectAsLongToInt(o.artifactID, String.Format("{0}.ArtifactID", fieldName));
			}

			if (TransformHelpers.ExpandoContainsKey(expando, "ViewFieldID"))
			{
				fieldRef.ViewFieldID = TransformHelpers.ObjectAsLongToInt(o.ViewFieldID, String.Format("{0}.ViewFieldID", fieldName));
			}
			else if (TransformHelpers.ExpandoContainsKey(expando, "viewFieldID"))
			{
				fieldRef.ViewFieldID = TransformHelpers.ObjectAsLongToInt(o.viewFieldID, String.Format("{0}.ViewFieldID", fieldName));
			}

			if (TransformHelpers.ExpandoContainsKey(expando, "Guids"))
			{
				fieldRef.Guids = TransformHelpers.ObjectAsListObjectToListGuid(o.Guids, String.Format("{0}.Guids", fieldName));
			}
			else if (TransformHelpers.ExpandoContainsKey(expando, "guids"))
			{
				fieldRef.Guids = TransformHelpers.ObjectAsListObjectToListGuid(o.guids, String.Format("{0}.Guids", fieldName));
			}

			if (TransformHelpers.ExpandoContainsKey(expando, "Name"))
			{
				// Name is assigned directly through dynamic binding, so a value that cannot be
				// converted to string fails at runtime rather than through a TransformHelpers
				// conversion.
				fieldRef.Name = o.Name;
			}
			else if (TransformHelpers.ExpandoContainsKey(expando, "name"))
			{
				fieldRef.Name = o.name;
			}
		}
	}
}
