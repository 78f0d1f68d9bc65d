using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.Serialization;

namespace Relativity.Transfer
{
	/// <summary>
	/// Represents the package configuration for moving files and folders across SR streams.
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "The name is more appropriate for its usage.")]
	[Serializable]
	public sealed class PackageConfiguration : Dictionary<string, object>
	{
		/// <summary>
		/// The default value for the package config compression field.
		/// </summary>
		public const bool DefaultCompression = false;
		/// <summary>
		/// The default value for the package config delete package files field.
		/// </summary>
		public const bool DefaultDeletePackageFiles = true;
		/// <summary>
		/// The default value for the multi file max bytes.
		/// </summary>
		public const long DefaultMultiFileMaxBytes = 1073741824;
		/// <summary>
		/// The default value for the package config file name.
		/// </summary>
		public const string DefaultFileName = "tapi-package";

		/// <summary>
		/// Initializes a new instance of the <see cref="PackageConfiguration" /> class.
		/// </summary>
		public PackageConfiguration()
		{
			// A new instance is empty, so every default key is written.
			this.Initialize(true);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PackageConfiguration" /> class.
		/// </summary>
		/// <param name="dictionary">The dictionary.</param>
		/// <exception cref="ArgumentNullException">The argument dictionary is null.</exception>
		public PackageConfiguration(IDictionary<string, object> dictionary)
			: base(dictionary)
		{
			// Passing false keeps every value the caller supplied and only adds default keys that
			// are missing.
			this.Initialize(false);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PackageConfiguration"/> class.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		private PackageConfiguration(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Gets or sets a value indicating whether compression should be used.
		/// </summary>
		public bool Compression
		{
			get => this.GetBooleanValue("compression", DefaultCompression);
			set => this["compression"] = value;
		}

		/// <summary>
		/// Gets or sets a value indicating whether the package files are deleted.
		/// </summary>
		public bool DeletePackageFiles
		{
			get => this.GetBooleanValue("delete-package-files", DefaultDeletePackageFiles);
			set => this["delete-package-files"] = value;
		}

		/// <summary>
		/// Gets or sets the file path.
		/// </summary>
		public string FileName
		{
			get => this.GetStringValue("filename", null);
			set => this["filename"] = value;
		}

		/// <summary>
		/// Gets or sets the package name.
		/// </summary>
		public string Name
		{
			get => this.GetStringValue("name", null);
			set => this["name"] = value;
		}

		/// <summary>
		/// Gets or sets maximal package size in bytes.
		/// </summary>
		public long MultiFileMaxBytes
		{
			get => this.GetInt64Value("multi-file-max-bytes", DefaultMultiFileMaxBytes);
			// The setter stores invariant-culture text, but Initialize stores a long, so this
			// entry may hold either form.
			set => this["multi-file-max-bytes"] = value.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Gets or sets the package library.
		/// </summary>
		public WellKnownPackageLibrary PackageLibrary
		{
			get => this.GetEnumValue("package-library", WellKnownPackageLibrary.Unassigned);
			// The setter stores the enum name as text, while Initialize stores the enum value
			// itself.
			set => this["package-library"] = value.ToString();
		}

		/// <summary>
		/// Gets or sets the package library identifier.
		/// </summary>
		public Guid PackageLibraryId
		{
			get => this.GetGuidValue("package-library-id", Guid.Empty);
			// The setter stores the Guid as text, while Initialize stores the Guid value.
			set => this["package-library-id"] = value.ToString();
		}

		/// <summary>
		/// Gets or sets the package library password.
		/// </summary>
		public string Password
		{
			get => this.GetStringValue("password", null);
			set => this["password"] = value;
		}

		/// <summary>
		/// Copies values from the specified properties.
		/// </summary>
		/// <param name="properties">The properties.</param>
		/// <exception cref="ArgumentNullException">The properties are null.</exception>
		public void Copy(IDictionary<string, object> properties)
		{
			// Incoming values replace existing ones.
			this.Copy(properties, true);
		}

		/// <summary>
		/// Copies values from the specified properties.
		/// </summary>
		/// <param name="properties">The properties.</param>
		/// <param name="overwrite">if set to <c>true</c> overwrite the existing value.</param>
		/// <exception cref="ArgumentNullException">The properties are null.</exception>
		public void Copy(IDictionary<string, object> properties, bool overwrite)
		{
			if (properties == null)
			{
				throw new ArgumentNullException(nameof(properties));
			}

			foreach (KeyValuePair<string, object> pair in properties)
			{
				// With overwrite false, an existing key is kept even when its value is null.
				if (overwrite || !this.ContainsKey(pair.Key))
				{
					this[pair.Key] = pair.Value;
				}
			}
		}

		private void Initialize(bool overwrite)
		{
			// "delete-package-files" has no entry here, so DeletePackageFiles reads as
			// DefaultDeletePackageFiles until it is set. "filename" starts as DefaultFileName. The
			// FileName getter falls back to null only if that key is removed.
			var defaults = new Dictionary<string, object>()
									{
										{ "compression", DefaultCompression },
										{ "filename", DefaultFileName },
										{ "name", null },
										{ "multi-file-max-bytes", DefaultMultiFileMaxBytes },
										{ "package-library", WellKnownPackageLibrary.Unassigned },
										{ "package-library-id", Guid.Empty },
										{ "password", null }
									};

			this.Copy(defaults, overwrite);
		}
	}
}
