/*
 * The unique values of one field, plus a flag telling whether a maximum number of values was
 * reached.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Relativity.Services.DataContracts.DTOs.Results
{
	public class UniqueFieldValuesResult
	{
		public string FieldName { get; set; }

		public bool MaxNumberOfValuesReached { get; set; }

		public List<string> UniqueValues { get; set; }
	}
}
