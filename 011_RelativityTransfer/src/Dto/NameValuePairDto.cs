/*
 * Name-value pair written with lowercase "name" and "value" keys; both start null.
 */
using Newtonsoft.Json;

namespace Relativity.Transfer.Dto
{
	[JsonObject(MemberSerialization = MemberSerialization.OptIn)]
	internal class NameValuePairDto
	{
		public NameValuePairDto()
		{
			Initialize();
		}

		[JsonProperty(PropertyName = "name")]
		public string Name { get; set; }

		/// <summary>
		/// As object, Value accepts any JSON token when deserialized.
		/// </summary>
		[JsonProperty(PropertyName = "value")]
		public object Value { get; set; }

		private void Initialize()
		{
			Name = null;
			Value = null;
		}
	}
}
