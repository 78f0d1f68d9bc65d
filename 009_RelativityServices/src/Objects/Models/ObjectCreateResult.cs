using System.Collections.Generic;

namespace Relativity.Services.Objects.Models
{
	/// <summary>
	/// Result of a create request, holding the new object and the handler outcomes.
	/// </summary>
	public class ObjectCreateResult
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectCreateResult"/> class.
		/// </summary>
		public ObjectCreateResult()
		{
			// Starts as an empty list so callers can enumerate statuses without a null check when
			// no handler ran.
			EventHandlerStatuses = new List<EventHandlerStatus>();
		}

		/// <summary>
		/// Gets or sets the relativity object after it has been created.
		/// </summary>
		public RelativityObject RelativityObject
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a collection of descriptors that identify the nature of status from event handlers in response to the object create.
		/// </summary>
		public IEnumerable<EventHandlerStatus> EventHandlerStatuses
		{
			get;
			set;
		}
	}
}
