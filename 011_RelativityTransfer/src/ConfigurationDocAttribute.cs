namespace Relativity.Transfer
{
	using System;

	/// <summary>
	/// Provides a way to document instance properties.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class ConfigurationDocAttribute : Attribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigurationDocAttribute"/> class.
		/// </summary>
		/// <param name="key">The name of this property.</param>
		/// <param name="description">The description of this property.</param>
		public ConfigurationDocAttribute(string key, string description) : this(key, description, null, string.Empty) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigurationDocAttribute"/> class.
		/// </summary>
		/// <param name="key">The name of this property.</param>
		/// <param name="description">The description of this property.</param>
		/// <param name="defaultValue">The default value of this property.</param>
		public ConfigurationDocAttribute(string key, string description, object defaultValue) : this(key, description, defaultValue, string.Empty) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigurationDocAttribute"/> class.
		/// </summary>
		/// <param name="key">The name of this property.</param>
		/// <param name="description">The description of this property.</param>
		/// <param name="defaultValue">The default value of this property.</param>
		/// <param name="choices">The available choices of this property in a pipe delimited list.</param>
		public ConfigurationDocAttribute(string key, string description, object defaultValue, string choices)
		{
			// Key and description are required; an empty string fails just like null.
			if (string.IsNullOrEmpty(key))
			{
				throw new ArgumentNullException(nameof(key));
			}

			if (string.IsNullOrEmpty(description))
			{
				throw new ArgumentNullException(nameof(description));
			}

			// Choices are stored as given, so null passes through here, while the two shorter
			// constructors pass an empty string.
			Choices = choices;
			// A null default is stored as an empty string, never null; other values are kept as
			// their ToString text, e.g. 30 becomes "30".
			DefaultValue = defaultValue?.ToString() ?? string.Empty;
			Description = description;
			Key = key;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigurationDocAttribute"/> class.
		/// </summary>
		/// <param name="key">The name of this property.</param>
		/// <param name="description">The description of this property.</param>
		/// <param name="defaultValue">The default value of this property.</param>
		/// <param name="choices">The <see cref="Type"/> that represents the available choices of this property.</param>
		public ConfigurationDocAttribute(string key, string description, object defaultValue, Type choices)
		{
			if (string.IsNullOrEmpty(key))
			{
				throw new ArgumentNullException(nameof(key));
			}

			if (string.IsNullOrEmpty(description))
			{
				throw new ArgumentNullException(nameof(description));
			}

			// Only enum types produce choices. A null or non-enum type leaves Choices null rather
			// than empty.
			if (choices != null && choices.IsEnum)
			{
				// Enum names are joined with pipes, e.g. an enum with members Fast and Safe gives
				// "Fast|Safe".
				Choices = string.Join("|", Enum.GetNames(choices));
			}

			DefaultValue = defaultValue?.ToString() ?? string.Empty;
			Description = description;
			Key = key;
		}

		/// <summary>
		/// Gets the available choices of this property in a pipe delimited list.
		/// </summary>
		public string Choices { get; }

		/// <summary>
		/// Gets the default value of this property.
		/// </summary>
		public object DefaultValue { get; }

		/// <summary>
		/// Gets the description of this property.
		/// </summary>
		public string Description { get; }

		/// <summary>
		/// Gets the name of this property.
		/// </summary>
		public string Key { get; }
	}
}
