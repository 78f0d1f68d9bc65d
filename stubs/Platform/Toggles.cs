// Stands in for the platform's feature toggles (Relativity.Toggles): a toggle is on or off as its DefaultValue says.
using System;

namespace Relativity.Toggles
{
	/// <summary>Marks a class as a feature toggle.</summary>
	public interface IToggle
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class DefaultValueAttribute : Attribute
	{
		public DefaultValueAttribute(bool value) { Value = value; }
		public bool Value { get; }
	}

	public interface IToggleProvider
	{
		bool IsEnabled<T>() where T : IToggle;
	}

	/// <summary>Answers from the toggle's DefaultValue attribute (off when it has none).</summary>
	public class DefaultValueToggleProvider : IToggleProvider
	{
		public bool IsEnabled<T>() where T : IToggle
		{
			var attribute = (DefaultValueAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(DefaultValueAttribute));
			return attribute != null && attribute.Value;
		}
	}

	public static class ToggleProvider
	{
		private static IToggleProvider _current = new DefaultValueToggleProvider();

		/// <summary>Never null.</summary>
		public static IToggleProvider Current
		{
			get { return _current; }
			set { _current = value ?? new DefaultValueToggleProvider(); }
		}
	}
}
