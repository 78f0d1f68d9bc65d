using System.Collections.Generic;

namespace Relativity.Services.Objects.Models
{
	/// <summary>
	/// Result of an update request, carrying only the event handler outcomes.
	/// </summary>
	public class ObjectUpdateResult
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectUpdateResult"/> class.
		/// </summary>
		public ObjectUpdateResult()
		{
			// Starts empty so enumeration is valid even when no handler reported a status.
			EventHandlerStatuses = new List<EventHandlerStatus>();
		}

		/// <summary>
		/// Gets or sets a collection of descriptors that identify the nature of status from event handlers in response to the object update.
		/// </summary>
		public IEnumerable<EventHandlerStatus> EventHandlerStatuses
		{
			get;
			set;
		}
	}
}
