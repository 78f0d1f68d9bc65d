using System.Collections.Generic;
using Newtonsoft.Json;

namespace Relativity.Transfer.Dto
{
	/// <summary>
	/// Opt-in serialization: only members marked with JsonProperty are written or read, so a new
	/// property needs the attribute to reach the JSON.
	/// </summary>
	[JsonObject(MemberSerialization = MemberSerialization.OptIn)]
	internal class ApmMetricDto
	{
		/// <summary>
		/// Starts with an empty CustomData so callers can add entries without a null check.
		/// </summary>
		public ApmMetricDto()
		{
			Initialize();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ApmMetricDto"/> class.
		/// </summary>
		/// <param name="name">The name of the event.</param>
		/// <param name="customData">The custom data.</param>
		public ApmMetricDto(string name, IDictionary<string, object> customData)
		{
			Name = name;
			// Copies the entries so later changes to the caller's dictionary do not alter this
			// metric; a null customData throws here.
			CustomData = new Dictionary<string, object>(customData);
		}

		[JsonProperty(PropertyName = "Name")]
		public string Name { get; set; }

		[JsonProperty(PropertyName = "CustomData")]
		public Dictionary<string, object> CustomData { get; set; }

		private void Initialize()
		{
			CustomData = new Dictionary<string, object>();
			Name = null;
		}
	}
}
