using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Relativity.Transfer
{
	/// <summary>
	/// A dictionary collection for managing diagnostic test settings.
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "The name is more appropriate for its usage.")]
	[Serializable]
	public sealed class DiagnosticConfiguration
		: Dictionary<string, object>
	{
		/// <summary>
		/// The default value of the <see cref="DeleteUploadTestFiles"/> property.
		/// </summary>
		public const bool DefaultDeleteUploadTestFiles = false;

		/// <summary>
		/// The default value of the <see cref="DirectFileExistCheck"/> property.
		/// </summary>
		public const bool DefaultDirectFileExistCheck = false;

		/// <summary>
		/// The default value of the <see cref="UploadValidation"/> property.
		/// </summary>
		public const bool DefaultUploadValidation = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="DiagnosticConfiguration"/> class.
		/// </summary>
		public DiagnosticConfiguration()
		{
			// The instance is empty here, so every default key is added.
			this.Initialize(overwrite: true);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DiagnosticConfiguration"/> class that is empty, has the default initial capacity,
		/// and uses the default equality comparer for the key type.
		/// </summary>
		/// <param name="dictionary">
		/// A dictionary to copy into the new instance.
		/// </param>
		public DiagnosticConfiguration(IDictionary<string, object> dictionary) : base(dictionary)
		{
			// Passing false keeps the caller's values; only keys missing from the copied
			// dictionary get defaults. For example, an input with upload-validation set to false
			// stays false.
			this.Initialize(overwrite: false);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DiagnosticConfiguration"/> class with serialized data.
		/// </summary>
		/// <param name="info"/>
		/// <param name="context"/>
		private DiagnosticConfiguration(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Gets or sets a value indicating whether or not test files are to be deleted if they exist.
		/// </summary>
		public bool DeleteUploadTestFiles
		{
			// The key must match the one used in Initialize and the setter, or the stored value
			// and the default would drift apart.
			get { return this.GetBooleanValue("delete-upload-test-files", DefaultDeleteUploadTestFiles); }

			// The indexer stores the value under the key, adding or replacing it. Copy can still
			// place a non-boolean value under this key.
			set { this["delete-upload-test-files"] = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether or not diagnostic test files are to be uploaded to the direct file transfer paths
		/// and verified as existing at the completion of a transfer.
		/// </summary>
		public bool DirectFileExistCheck
		{
			get { return this.GetBooleanValue("direct-file-exist-check", DefaultDirectFileExistCheck); }

			set { this["direct-file-exist-check"] = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether or not diagnostic test files are to be uploaded and verified for completeness.
		/// </summary>
		public bool UploadValidation
		{
			get { return this.GetBooleanValue("upload-validation", DefaultUploadValidation); }

			set { this["upload-validation"] = value; }
		}

		/// <summary>
		/// Copies keys and values from the specified collections to this instance.
		/// If the properties have overlapping keys, then the value is overwritten if it already
		/// exists in this instance.
		/// </summary>
		/// <param name="properties">
		/// The sequence of key/value pairs to copy.
		/// </param>
		public void Copy(IDictionary<string, object> properties)
		{
			this.Copy(properties: properties, overwrite: true);
		}

		/// <summary>
		/// Copies keys and values from the specified collections to this instance.
		/// </summary>
		/// <param name="properties">
		/// The sequence of key/value pairs to copy.
		/// </param>
		/// <param name="overwrite">
		/// Indicates if this instance is to overwrite the value of existing entries.
		/// </param>
		public void Copy(IDictionary<string, object> properties, bool overwrite)
		{
			// Rejected before enumeration, so a null argument leaves this instance unchanged.
			if (properties == null)
			{
				throw new ArgumentNullException("properties");
			}

			foreach (KeyValuePair<string, object> kvp in properties)
			{
				// When overwrite is true, incoming values replace existing ones. When it is false,
				// existing keys keep their value and only absent keys are added.
				if (overwrite || !this.ContainsKey(kvp.Key))
				{
					// The indexer is used instead of Add, so a key already present never throws.
					this[kvp.Key] = kvp.Value;
				}
			}
		}

		/// <summary>
		/// Reset the client settings to their default values.
		/// </summary>
		/// <param name="overwrite">
		/// Indicates if this instance is to overwrite the value of existing entries.
		/// </param>
		private void Initialize(bool overwrite)
		{
			// This is the full set of known settings; a new property needs its key and default
			// constant added here to be seeded.
			Dictionary<string, object> defaults = new Dictionary<string, object>
			{
				{ "delete-upload-test-files", DefaultDeleteUploadTestFiles },
				{ "upload-validation", DefaultUploadValidation },
				{ "direct-file-exist-check", DefaultDirectFileExistCheck }
			};

			this.Copy(properties: defaults, overwrite: overwrite);
		}
	}
}
