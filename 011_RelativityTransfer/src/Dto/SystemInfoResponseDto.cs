namespace Relativity.Transfer.Dto
{
	using System;
	using System.Collections.Generic;
	using Newtonsoft.Json;

	/// <summary>
	///     Http System Info Dto.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	internal class SystemInfoResponseDto
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="SystemInfoResponseDto" /> class.
		/// </summary>
		public SystemInfoResponseDto()
		{
			Initialize();
		}

		/// <summary>
		///     Gets or sets the application.
		/// </summary>
		[JsonProperty(PropertyName = "application")]
		public string Application { get; set; }

		/// <summary>
		///     Gets or sets the value indicating whether asynchronous reporting is enabled.
		/// </summary>
		[JsonProperty(PropertyName = "async_reporting")]
		public string AsyncReportingString { get; set; }

		/// <summary>
		///     Gets a value indicating whether the endpoint is asynchronous.
		/// </summary>
		public bool AsyncReporting =>
			string.Compare(AsyncReportingString, "yes", StringComparison.OrdinalIgnoreCase) == 0;

		/// <summary>
		///     Gets or sets the capabilities.
		/// </summary>
		[JsonProperty(PropertyName = "capabilities")]
		public List<NameValuePairDto> Capabilities { get; set; }

		/// <summary>
		///     Gets or sets the cluster id.
		/// </summary>
		[JsonProperty(PropertyName = "cluster_id")]
		public Guid ClusterId { get; set; }

		/// <summary>
		///     Gets or sets the current time string.
		/// </summary>
		[JsonProperty(PropertyName = "current_time")]
		public string CurrentTimeStr { get; set; }

		/// <summary>
		///     Gets the current time.
		/// </summary>
		public DateTime? CurrentTime => SerializationHelper.DeserializeFromDateTime(CurrentTimeStr);

		/// <summary>
		///     Gets or sets the docroot.
		/// </summary>
		[JsonProperty(PropertyName = "docroot")]
		public string DocRoot { get; set; }

		/// <summary>
		///     Gets or sets the error code and description in case of failure.
		/// </summary>
		[JsonProperty(PropertyName = "error", NullValueHandling = NullValueHandling.Ignore)]
		public AsperaErrorDto Error { get; set; }

		/// <summary>
		///     Gets or sets the license expiration date.
		/// </summary>
		[JsonProperty(PropertyName = "license_expiration_date")]
		public string LicenseExpirationDateStr { get; set; }

		/// <summary>
		///     Gets the license expiration date.
		/// </summary>
		public DateTime? LicenseExpirationDate =>
			SerializationHelper.DeserializeFromDateTime(LicenseExpirationDateStr);

		/// <summary>
		///     Gets or sets the license max transfer rate.
		/// </summary>
		[JsonProperty(PropertyName = "license_max_rate")]
		public string LicenseMaxTransferRate { get; set; }

		/// <summary>
		///     Gets or sets the node id.
		/// </summary>
		[JsonProperty(PropertyName = "node_id")]
		public Guid NodeId { get; set; }

		/// <summary>
		///     Gets or sets the operating system. Windows, Linux, or Other.
		/// </summary>
		[JsonProperty(PropertyName = "os")]
		public string OperatingSystem { get; set; }

		/// <summary>
		///     Gets or sets the name the name value pair list for settings.
		/// </summary>
		[JsonProperty(PropertyName = "settings")]
		public List<NameValuePairDto> Settings { get; set; }

		/// <summary>
		///     Gets or sets transfer activity reporting.
		/// </summary>
		[JsonProperty(PropertyName = "transfer_activity_reporting")]
		public string TransferActivityReportingString { get; set; }

		/// <summary>
		///     Gets a value indicating whether transfer activity is being reported.
		/// </summary>
		public bool TransferActivityReporting =>
			string.Compare(TransferActivityReportingString, "yes", StringComparison.OrdinalIgnoreCase) == 0;

		/// <summary>
		///     Gets or sets the transfer user.
		/// </summary>
		[JsonProperty(PropertyName = "transfer_user")]
		public string TransferUser { get; set; }

		/// <summary>
		///     Gets or sets the version.
		/// </summary>
		[JsonProperty(PropertyName = "version")]
		public string Version { get; set; }

		/// <summary>
		/// Capabilities and Settings are not set here, so they stay null when the reply omits them.
		/// </summary>
		private void Initialize()
		{
			this.Application = null;
			// string.Compare with a null string returns nonzero, so AsyncReporting reads false
			// until the server sends "yes" in any letter case. Any other value also reads false.
			this.AsyncReportingString = null;
			// ClusterId and NodeId stay Guid.Empty when the reply leaves them out, which callers
			// can test for.
			this.ClusterId = Guid.Empty;
			this.CurrentTimeStr = null;
			this.DocRoot = null;
			this.Error = null;
			// CurrentTime and LicenseExpirationDate are parsed from these strings on every read.
			// Those computed properties have no JsonProperty, so under OptIn they are never
			// serialized.
			this.LicenseExpirationDateStr = null;
			this.LicenseMaxTransferRate = null;
			this.NodeId = Guid.Empty;
			this.OperatingSystem = null;
			// TransferActivityReporting follows the same rule: only a "yes" in any letter case
			// reads true, and null reads false.
			this.TransferActivityReportingString = null;
			this.TransferUser = null;
			this.Version = null;
		}
	}
}
