/*
 * Pairs a Name with an instance's URL.
 */
using System;

namespace Relativity.Services.Security.Models
{
	public class FederatedInstance
	{
		public string Name { set; get; }
		public Uri InstanceUrl { set; get; }
	}
}
