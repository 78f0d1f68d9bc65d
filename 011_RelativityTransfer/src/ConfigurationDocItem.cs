/*
 * Holds the key, description, default value and choices of a documented configuration entry,
 * copied either from a ConfigurationDocAttribute or from explicit strings.
 */
namespace Relativity.Transfer
{
	using System;

	/// <summary>
	/// Documented configuration item.
	/// </summary>
	public sealed class ConfigurationDocItem
	{
		public ConfigurationDocItem(ConfigurationDocAttribute attribute)
		{
			if (attribute == null)
			{
				throw new ArgumentNullException("attribute");
			}

			this.Choices = attribute.Choices;
			// The attribute's default, whatever its type, is stored as its ToString text.
			this.DefaultValue = attribute.DefaultValue.ToString();
			this.Description = attribute.Description;
			this.Key = attribute.Key;
		}

		public ConfigurationDocItem(string key, string description, string defaultValue, string choices)
		{
			// Key, description and default value must be non-empty, while choices may be null or
			// empty.
			if (string.IsNullOrEmpty(key))
			{
				throw new ArgumentNullException("key");
			}

			if (string.IsNullOrEmpty(description))
			{
				throw new ArgumentNullException("description");
			}

			if (string.IsNullOrEmpty(defaultValue))
			{
				throw new ArgumentNullException("defaultValue");
			}

			this.Choices = choices;
			this.Key = key;
			this.Description = description;
			this.DefaultValue = defaultValue;
		}

		public string Choices { get; }

		public string DefaultValue { get; }

		public string Description { get; }

		public string Key { get; }
	}
}
