/*
 * Query result page of RelativityObject items that adds an ID window, a rank window, the current
 * start index, the result count and the queried object type.
 */
using System.Collections.Generic;
using System.Linq;

namespace Relativity.Services.Objects.Models
{
	public class ObjectQueryResultSet : QueryResultSet<RelativityObject>
	{
		public ObjectQueryResultSet()
		{
			// IDWindow starts as an empty sequence, so readers need no null check unless a caller
			// later assigns null.
			IDWindow = Enumerable.Empty<int>();
		}

		public IEnumerable<int> IDWindow { get; set; }
		public int CurrentStartIndex { get; set; }
		public int ResultCount { get; set; }
		public Services.ObjectTypeReference.ObjectTypeRef ObjectType { get; set; }
		public Services.DataContracts.DTOs.Results.ObjectQuery.SampleDetails Sample { get; set; }
		public double?[] RankWindow { get; set; }
		public Services.Field.FieldRef Includes { get; set; }
	}
}
