/*
 * Immutable description of a dependent object type, set once in the constructor; a negative Count
 * marks the dependency as modification-restricted.
 */
using System;

namespace Relativity.Services.Objects.Models
{
	public class ObjectDependency
	{
		public string ObjectTypeName { get; }

		public string Action { get; }

		public string Connection { get; }

		public int Count { get; }
		
		public bool IsModificationRestricted => Count < 0;

		public ObjectDependency(string objectTypeName, string action, int count, string connection)
		{
			// A zero count throws ArgumentException, so Count is always either positive or
			// negative, never zero.
			if (count == 0) throw new ArgumentException($"Value of {nameof(count)} cannot be equal to 0", nameof(count));
			ObjectTypeName = objectTypeName;
			Action = action;
			Count = count;
			Connection = connection;
		}
	}
}
