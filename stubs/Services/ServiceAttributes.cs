// Stands in for the platform's services framework: the attributes that publish a service interface and its routes.
using System;
using System.Net;

namespace Relativity.Kepler.Services
{
	public enum Audience
	{
		Public,
		Private,
		Internal
	}

	[AttributeUsage(AttributeTargets.Interface)]
	public sealed class WebServiceAttribute : Attribute
	{
		public WebServiceAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; }
	}

	[AttributeUsage(AttributeTargets.Interface)]
	public sealed class ServiceAudienceAttribute : Attribute
	{
		public ServiceAudienceAttribute(Audience audience)
		{
			Audience = audience;
		}

		public Audience Audience { get; }
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RouteAttribute : Attribute
	{
		public RouteAttribute(string template)
		{
			Template = template;
		}

		public string Template { get; }
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class HttpGetAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class HttpPostAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class HttpDeleteAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class HttpSuccessStatusCodeAttribute : Attribute
	{
		public HttpSuccessStatusCodeAttribute(HttpStatusCode statusCode)
		{
			StatusCode = statusCode;
		}

		public HttpStatusCode StatusCode { get; }
	}
}
