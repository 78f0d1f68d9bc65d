/*
 * List of named instance destinations, each flagged as home or not. The list starts empty, so
 * entries can be added directly.
 */
using System.Collections.Generic;

namespace Relativity.Services.Security.Models
{
	public class HomeMenuModel
	{
		public HomeMenuModel()
		{
			Instances = new List<InstanceDestination>();
		}

		public List<InstanceDestination> Instances { get; set; }
	}

	public class InstanceDestination
	{
		public string Name { get; set; }
		public bool IsHome { get; set; }
		public System.Uri InstanceUri { get; set; }
	}
}
